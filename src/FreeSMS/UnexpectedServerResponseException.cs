/*
 * Reports a server reply that did not match what was expected, naming the URL and optionally a
 * detail message.
 */
using System;

namespace SolvaVo.App.FreeSMS
{
    class UnexpectedServerResponseException : Exception
    {
        public UnexpectedServerResponseException(string url) : base("Unexpected response from " + url)
        {
        }

        public UnexpectedServerResponseException(string message, string url) : base("Unexpected response from " + url + ": " + message)
        {
        }
    }
}
