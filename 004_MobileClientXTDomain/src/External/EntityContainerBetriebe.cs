// Betrieb
namespace MobileClientXT.Domain.External
{
    using System.Xml.Serialization;
    using System;
    using MobileClientXT.Domain.External.Generated;

    /// <summary>
    /// Every container here shares the same entityContainer root name and namespace, so the
    /// serializer must be built for this concrete type to read such a document as a list of Betrieb
    /// records.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerBetriebe : EntityContainerBase
    {
        private System.Collections.Generic.List<betriebType> dataField;

        /// <summary>
        /// Written as a data wrapper element holding one betrieb element per list entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("betrieb", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(Order = 1)]
        public System.Collections.Generic.List<betriebType> data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
    }
}
