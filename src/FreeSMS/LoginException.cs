/*
 * Signals rejected credentials with a fixed message, which the program prints.
 */
using System;

namespace SolvaVo.App.FreeSMS
{
    class LoginException : Exception
    {
        public LoginException() : base("Wrong ID or password")
        {
        }
    }
}
