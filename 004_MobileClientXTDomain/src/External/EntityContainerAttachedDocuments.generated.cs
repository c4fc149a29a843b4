/*
 * Wraps a single attached-document record as the payload of an entityContainer XML root, adding
 * one element to what EntityContainerBase carries.
 */
namespace MobileClientXT.Domain.External
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("entityContainer", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    public class EntityContainerAttachedDocuments : EntityContainerBase
    {
        private MobileClientXT.Domain.External.Generated.dokumentType attachedDocumentsInstanceField;

        /// <summary>
        /// Order = 1 fixes the element's place in the sequence; a null value makes XmlSerializer
        /// write no element for it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MobileClientXT.Domain.External.Generated.dokumentType attachedDocumentsInstance
        {
            get
            {
                return this.attachedDocumentsInstanceField; 
            }
            set
            {
                this.attachedDocumentsInstanceField = value; 
            }
        }
    }
}
