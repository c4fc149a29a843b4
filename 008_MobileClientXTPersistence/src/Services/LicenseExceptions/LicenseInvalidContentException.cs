/*
 * Exception for license content found invalid, carrying no extra data.
 */
using System;

namespace MobileClientXT.Persistence.Services.LicenseExceptions
{
    public class LicenseInvalidContentException : Exception
    {
        public LicenseInvalidContentException()
        {
        }
    }
}
