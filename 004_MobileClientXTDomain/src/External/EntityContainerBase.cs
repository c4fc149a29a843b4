/*
 * Serializes as the entityContainer root element, with the meta element first at order 0, ahead of
 * any payload a subclass adds.
 */
using System;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerBase
    {
        [XmlElement(Order = 0)]
        public metaType meta { get; set; }
    }
}
