using System;

namespace MobileClientXT.Applications.Services.PortableDevices
{
    /// <summary>
    /// Exception wrapper during device sync
    /// </summary>
    public class PortableDeviceException : Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception is kept.
        /// </summary>
        public PortableDeviceException(string message) : base(message) { }      
    }
}
