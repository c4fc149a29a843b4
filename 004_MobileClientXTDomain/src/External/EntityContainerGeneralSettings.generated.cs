// GeneralSettings
namespace MobileClientXT.Domain.External
{
    using System.Xml.Serialization;

    /// <summary>
    /// Serializes to the same entityContainer root as the other containers, so the serializer's
    /// target type, not the XML, decides that the payload is read as general settings.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("entityContainer", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class EntityContainerGeneralSettings : EntityContainerBase
    {
        private MobileClientXT.Domain.External.Generated.generalSettingsType generalSettingsInstanceField;

        /// <summary>
        /// The element name comes from the property name; Order = 1 fixes its position in the
        /// sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MobileClientXT.Domain.External.Generated.generalSettingsType generalSettingsInstance
        {
            get
            {
                return this.generalSettingsInstanceField; 
            }
            set
            {
                this.generalSettingsInstanceField = value; 
            }
        }

    }

}
