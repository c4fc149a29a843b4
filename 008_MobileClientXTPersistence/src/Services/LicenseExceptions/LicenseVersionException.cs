/*
 * Internal exception whose settable Message hides Exception.Message; code that reads it through an
 * Exception reference sees the base message instead.
 */
using System;

namespace MobileClientXT.Persistence.Services.LicenseExceptions
{
    internal class LicenseVersionException : Exception
    {
        public LicenseVersionException(string message = "")
        {
            Message = message;
        }

        public new string Message { get; set; }
        
    }
}
