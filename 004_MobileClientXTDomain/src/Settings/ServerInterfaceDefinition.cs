/*
 * Describes one server interface by identifier, version and description, optionally with a base
 * element name and local and source-schema types. CentralConfigItem holds a named configuration
 * value in string, long-string, integer, double and date-time fields.
 */
using System;

namespace MobileClientXT.Domain.Settings
{
    public class ServerInterfaceDefinition
    {
        public ServerInterfaceDefinition(string baseElementName, string identifier, Type localType, Type sourceSchemaType, string description, string version)
        {
            BaseElementName = baseElementName;
            InterfaceIdentifier = identifier;
            LocalType = localType;
            Description = description;
            Version = version;
            SourceSchemaType = sourceSchemaType;
        }

        /// <summary>
        /// The short form leaves both types null and sets the element name to "unused". It suits
        /// callers that read only the identifier and version, such as the Id/Version log in
        /// FachbereichSettings.PrintFachbereichInfo.
        /// </summary>
        public ServerInterfaceDefinition(string identifier, string version, string description)
        {
            BaseElementName = "unused";
            InterfaceIdentifier = identifier;
            Version = version;
            Description = description;
        }

        public string BaseElementName { get; set; }

        public string InterfaceIdentifier { get; set; }

        public Type LocalType { get; set; }

        public Type SourceSchemaType { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }
    }

    public class CentralConfigItem : DomainType
    {
        public string Ident { get; set; }
        public string Value { get; set; }
        public long ValueInt { get; set; }
        public double ValueDouble { get; set; }
        public DateTime ValueDateTime { get; set; }
        public string ValueLongString { get; set; }
    }
}
