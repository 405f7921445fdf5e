/*
 * Builds an application/x-www-form-urlencoded body by appending name=value pairs joined with '&'.
 */
using System.Text;
using System.Web;

namespace SolvaVo.Library.Web
{
    public class StringPost
    {
        private Encoding TheEncoding;
        private StringBuilder TheItems = new StringBuilder();

        public StringPost(Encoding encoding)
        {
            TheEncoding = encoding;
        }

        public void AddItem(string name, object value)
        {
            if (TheItems.Length > 0) TheItems.Append('&');
            // Only the value is URL-encoded, using the chosen encoding; the name is appended as
            // given. The value must be non-null, because ToString is called on it.
            TheItems.Append(name).Append('=').Append(HttpUtility.UrlEncode(value.ToString(), TheEncoding));
        }

        public override string ToString()
        {
            return TheItems.ToString();
        }
    }
}
