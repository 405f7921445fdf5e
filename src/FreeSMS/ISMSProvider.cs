/*
 * Defines what a text-message service offers the command-line program: login, sending paged
 * messages and status queries. It also covers about and settings dialogs and optional history and
 * address-book access, each with a flag saying whether it is supported.
 */
using System.Net;

namespace SolvaVo.App.FreeSMS
{
    interface ISMSProvider
    {
        WebProxy TheProxy { get; set; }
        void ShowAboutDialog();
        void ShowSettingsDialog();
        bool SupportsHistory { get; }
        int BytesPerPage { get; }
        bool SupportsAddressBook { get; }
        string Name { get; }
        Contact[] GetAddressBook();
        SentHistory[] GetHistories();
        void Login(string id, string password);
        AccountStatistics GetStatus();
        void Send(SMS package);
    }
}
