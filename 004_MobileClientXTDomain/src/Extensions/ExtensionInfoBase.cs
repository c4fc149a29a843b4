using System.Xml.Serialization;

namespace MobileClientXT.Domain.Extensions
{
    public class ExtensionInfoBase
    {
        public string Identifier { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        [XmlIgnore]
        public System.Version Version { get; set; }

        public string SerializableVersion
        {
            get => Version != null ? Version.ToString() : @"0.0.0.0";
            set
            {
                if (value != null)
                {
                    // A string that is not in version format throws during deserialization.
                    Version = new System.Version(value);
                }
            }
        }

        public AttachedDocumentClass DocumentClass { get; set; }
 
     }
}
