/*
 * Stores a message's sender and recipients and splits its text into pages whose EUC-KR byte size
 * fits a given limit.
 */
using System.Collections.Generic;
using System.Text;

namespace SolvaVo.App.FreeSMS
{
    class SMS
    {
        public string MyNumber;
        public string[] Recipients;
        public string[] Pages;

        public SMS(string myNumber, string[] recipients, string message, int bytesPerPage)
        {
            MyNumber = myNumber;
            Recipients = recipients;
            Encoding KoreanEncoding = Encoding.GetEncoding("EUC-KR");
            List<string> Result = new List<string>();
            int BeginIdx = 0;
            // Grows the candidate page one character at a time; when it overflows, the page ends
            // before the last character, which starts the next page. With limit 4 and "abc가" (가 is
            // two bytes), "abc가" is 5 bytes, giving pages "abc" and "가".
            for (int EndIdx = 1; EndIdx <= message.Length; EndIdx++)
            {
                if (KoreanEncoding.GetByteCount(message.Substring(BeginIdx, EndIdx - BeginIdx)) > bytesPerPage)
                {
                    Result.Add(message.Substring(BeginIdx, EndIdx - 1 - BeginIdx));
                    BeginIdx = EndIdx - 1;
                }
            }
            // Adds the remainder as the last page, so an empty message yields one empty page.
            Result.Add(message.Substring(BeginIdx));
            Pages = Result.ToArray();
        }
    }
}
