/*
 * Exception for an extension id already loaded in another assembly version; it keeps the id and
 * both versions as properties for handlers.
 */
using System;

namespace MobileClientXT.Applications.Services.Extensions
{
    public class ExtensionAssemblyVersionMismatchException : Exception
    {
        public string Id { get; set; }
        public string NewAssemblyVersion { get; set; }
        public string AlreadyLoadedAssemblyVersion { get; set; }

        /// <summary>
        /// The message names the loaded version first: ("x", "2.0", "1.0") reads "...Version 1.0.
        /// Can not load new Version 2.0".
        /// </summary>
        public ExtensionAssemblyVersionMismatchException(string id, string newAssemblyVersion, string alreadyLoadedAssemblyVersion)
            : base(String.Format("The extension with id: '{0}' is already loaded in Version {1}. Can not load new Version {2}", id, alreadyLoadedAssemblyVersion, newAssemblyVersion))
        {
            Id = id;
            NewAssemblyVersion = newAssemblyVersion;
            AlreadyLoadedAssemblyVersion = alreadyLoadedAssemblyVersion;
        }
    }
}
