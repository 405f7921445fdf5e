/*
 * Sends HTTP requests to one URL at a time and keeps cookies across requests, so a session set up
 * by one call carries into later ones. Callers set the target with GoToNext, optionally assign
 * ThePostHandler afterwards to turn the request into a form POST, then send. They then either read
 * the body as text or just close the response.
 */
using System.IO;
using System.Net;
using System.Text;

namespace SolvaVo.Library.Web
{
    public class SWebAgent
    {
        public WebProxy TheProxy;
        public StringPost ThePostHandler;
        /// <summary>
        /// Holds the last response received and stays set after its stream is read or closed.
        /// </summary>
        public HttpWebResponse Res;
        private Encoding TheEncoding;
        private CookieContainer TheCookies = new CookieContainer();
        private string TheUrl;

        public SWebAgent(Encoding encoding)
        {
            TheEncoding = encoding;
        }

        public void ClearCookies()
        {
            TheCookies = new CookieContainer();
        }

        public void GoToNext(string url)
        {
            TheUrl = url;
            // Resets the request to a GET, so a post handler must be assigned after this call.
            ThePostHandler = null;
        }

        public string SendRequestAndReadAllHtml()
        {
            using (StreamReader Reader = new StreamReader(SendRequest().GetResponseStream(), TheEncoding))
            {
                return Reader.ReadToEnd();
            }
        }

        public void SendRequestAndClose()
        {
            SendRequest().Close();
        }

        private HttpWebResponse SendRequest()
        {
            HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(TheUrl);
            // Sharing one container is what carries cookies from earlier responses into this
            // request.
            Request.CookieContainer = TheCookies;
            Request.Proxy = TheProxy;
            if (ThePostHandler != null)
            {
                byte[] Data = Encoding.ASCII.GetBytes(ThePostHandler.ToString());
                Request.Method = "POST";
                Request.ContentType = "application/x-www-form-urlencoded";
                using (Stream Body = Request.GetRequestStream())
                {
                    Body.Write(Data, 0, Data.Length);
                }
            }
            return Res = (HttpWebResponse)Request.GetResponse();
        }
    }
}
