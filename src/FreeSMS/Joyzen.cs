/*
 * Logs in to an SMS web site through SWebAgent, reads the remaining daily message allowance and
 * sends messages as EUC-KR form posts. Login must be called first: it checks the login reply,
 * scrapes the user name from the member page and then stores the id and password. Send reuses
 * those stored credentials to log in again when the message page links back to the promotion page.
 * GetStatus and Send both read the message page through the same agent.
 */
using System;
using System.Text;
using SolvaVo.Library.Web;
using System.Diagnostics;
using System.Net;

namespace SolvaVo.App.FreeSMS
{
    class Joyzen : ISMSProvider
    {
        private SWebAgent TheWebAgent;
        /// <summary>
        /// Shared by the agent and every form post, so the msglen field in Send is measured in this
        /// same encoding.
        /// </summary>
        private Encoding TheKoreanEncoding;
        /// <summary>
        /// ID and Password stay null until a Login call completes, and Send passes them back to
        /// Login.
        /// </summary>
        private string ID;
        private string Password;
        private string UserName;

        public Joyzen()
        {
            // On .NET Core and later this lookup throws unless a code-page encoding provider has
            // been registered.
            TheKoreanEncoding = Encoding.GetEncoding("EUC-KR");
            TheWebAgent = new SWebAgent(TheKoreanEncoding);
        }

        #region ISMSProvider Members

        public WebProxy TheProxy
        {
            get
            {
                return TheWebAgent.TheProxy;
            }
            set
            {
                TheWebAgent.TheProxy = value;
            }
        }

        public void ShowAboutDialog()
        {
            Process.Start(new ProcessStartInfo("http://joyzen.co.kr") { UseShellExecute = true });
        }

        public void ShowSettingsDialog()
        {
            
        }

        public bool SupportsHistory
        {
            get { return false; }
        }

        public int BytesPerPage
        {
            get { return 80; }
        }

        public bool SupportsAddressBook
        {
            get { return false; }
        }

        public string Name
        {
            get { return "조이젠"; }
        }

        public Contact[] GetAddressBook()
        {
            return null;
        }

        public SentHistory[] GetHistories()
        {
            return null;
        }

        public void Login(string id, string password)
        {
            int BeginIdx = 0, EndIdx = 0;

            TheWebAgent.GoToNext("http://www.joyzen.co.kr/member/process.html");

            StringPost p = new StringPost(TheKoreanEncoding);
            p.AddItem("shop_action", "member_login");
            p.AddItem("login_url", "http://www.joyzen.co.kr/");
            p.AddItem("member_id", id);
            p.AddItem("member_pw", password);
            p.AddItem("x", 46);
            p.AddItem("y", 27);

            TheWebAgent.ThePostHandler = p;
            string Result = TheWebAgent.SendRequestAndReadAllHtml();

            // Only this exact failure text counts as bad credentials; any other reply goes on to
            // the member page.
            if (Result.Contains("아이디나 패스워드가 맞지않습니다."))
            {
                throw new LoginException();
            }

            TheWebAgent.GoToNext("http://www.joyzen.co.kr/mypage/mem_modify.html");
            Result = TheWebAgent.SendRequestAndReadAllHtml();
            // The user name is the text after this fixed table-cell marker, up to the next "<",
            // trimmed.
            BeginIdx = Result.IndexOf("<td width=\"241\" style='padding-left:16'> ");
            if (BeginIdx < 0) throw new UnexpectedServerResponseException("http://www.joyzen.co.kr/mypage/mem_modify.html");
            BeginIdx += "<td width=\"241\" style='padding-left:16'> ".Length;
            EndIdx = Result.IndexOf("<", BeginIdx);
            UserName = Result.Substring(BeginIdx, EndIdx - BeginIdx).Trim();

            // This page is requested only for its side effect; its reply is closed unread.
            TheWebAgent.GoToNext("http://www.joyzen.co.kr/planShop/0814/plan_080417_sms.html");
            TheWebAgent.SendRequestAndClose();

            // Credentials are kept only after every earlier step has succeeded, so a failed login
            // leaves the previous values in place.
            this.ID = id;
            this.Password = password;
        }

        public AccountStatistics GetStatus()
        {
            TheWebAgent.GoToNext("http://www.joyzen.co.kr/community/message/pop_message.html");
            string Result = TheWebAgent.SendRequestAndReadAllHtml();

            // The server's Date header, not the local clock, decides which daily limit applies.
            DateTime d = DateTime.Parse(TheWebAgent.Res.Headers["Date"]);

            int BeginIdx = 0, EndIdx = 0;
            BeginIdx = Result.IndexOf("사용가능 문자 : <font color=\"#FF6600\"><strong>");
            if (BeginIdx < 0) throw new UnexpectedServerResponseException("http://www.joyzen.co.kr/community/message/pop_message.html");
            BeginIdx += "사용가능 문자 : <font color=\"#FF6600\"><strong>".Length;
            EndIdx = Result.IndexOf("<", BeginIdx);

            AccountStatistics Stat = new AccountStatistics();
            Stat.ServerType = AccountStatisticsType.Bytes;

            // The limit is 40 on the first day of the month and 10 otherwise. For example, on day
            // 5 with 7 messages left, Used is 10 - 7 = 3.
            if (d.Day == 1)
                Stat.Max = 40;
            else
                Stat.Max = 10;

            try
            {
                Stat.Used = Stat.Max - int.Parse(Result.Substring(BeginIdx, EndIdx - BeginIdx));
            }
            catch (FormatException e)
            {
                throw new UnexpectedServerResponseException(e.Message, "http://www.joyzen.co.kr/community/message/pop_message.html");
            }

            Stat.UserName = UserName;

            return Stat;
        }

        public void Send(SMS package)
        {
            // The cookies are cleared first. If the message page then links to the promotion page,
            // a fresh Login runs with the stored credentials.
            TheWebAgent.ClearCookies();
            TheWebAgent.GoToNext("http://www.joyzen.co.kr/community/message/pop_message.html");

            string Result = TheWebAgent.SendRequestAndReadAllHtml();
            if (Result.Contains("http://www.joyzen.co.kr/planShop/0814/plan_080417_sms.html"))
            {
                Login(ID, Password);
            }

            StringPost p;

            // Each recipient gets every page as a separate post, so 2 recipients with 3 pages make
            // 6 requests, and no reply is checked.
            foreach (string Recipient in package.Recipients)
            foreach (string Page in package.Pages)
            {
                TheWebAgent.GoToNext("http://www.joyzen.co.kr/community/message/pop_message.html");

                p = new StringPost(TheKoreanEncoding);

                p.AddItem("reg", "ok");
                p.AddItem("sendType", 1);
                p.AddItem("to_message", Page);
                // This is a byte count, not a character count. For example, two Hangul syllables
                // plus one ASCII letter give 5.
                p.AddItem("msglen", TheKoreanEncoding.GetByteCount(Page));
                p.AddItem("group_name1", Recipient);
                p.AddItem("phone", package.MyNumber);

                TheWebAgent.ThePostHandler = p;
                TheWebAgent.SendRequestAndReadAllHtml();
            }
        }

        #endregion
    }
}
