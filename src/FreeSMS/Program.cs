/*
 * Parses command-line arguments, logs in to a text-message provider, optionally sends a message
 * split into pages, then prints account usage. An optional leading "-proxy URL" pair is removed
 * first, so the positions checked later count from after it. Login runs before Send and GetStatus,
 * and the provider's page size drives how the message is split.
 */
using System;
using System.Net;
using System.Text;

namespace SolvaVo.App.FreeSMS
{
    class Program
    {
        static int Main(string[] args)
        {
            // Makes code-page encodings such as EUC-KR, which SMS needs, available on .NET Core,
            // where GetEncoding would otherwise throw.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            ISMSProvider Provider = new Joyzen();
            if (args.Length > 1 && args[0] == "-proxy")
            {
                Provider.TheProxy = new WebProxy(args[1]);
                args = args[2..];
            }
            if (args.Length == 1 && args[0] == "about")
            {
                Provider.ShowAboutDialog();
                return 0;
            }
            // Two arguments mean login and status only; five add the sender, comma-separated
            // recipients and message.
            if (args.Length != 2 && args.Length != 5)
            {
                Console.WriteLine("usage: FreeSMS [-proxy URL] ID PASSWORD [MYNUMBER RECIPIENT,... MESSAGE] | about");
                return 1;
            }
            try
            {
                Provider.Login(args[0], args[1]);
                if (args.Length == 5)
                {
                    SMS Package = new SMS(args[2], args[3].Split(','), args[4], Provider.BytesPerPage);
                    Provider.Send(Package);
                    Console.WriteLine(Package.Pages.Length + " pages sent");
                }
                AccountStatistics Stat = Provider.GetStatus();
                Console.WriteLine(Provider.Name + ": " + Stat.UserName + ", " + Stat.Used + " of " + Stat.Max + " used");
                return 0;
            }
            catch (Exception e) when (e is LoginException || e is UnexpectedServerResponseException)
            {
                // Only these two exception types are turned into a printed message and exit code
                // 1; any other exception propagates.
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
