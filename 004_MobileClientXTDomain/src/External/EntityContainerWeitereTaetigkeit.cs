/*
 * An entity container with a single weitereTaetigkeitType payload, serialized after meta as
 * weitereTaetigkeitInstance; the element name comes from the property.
 */
using System;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerWeitereTaetigkeit : EntityContainerBase
    {
        [XmlElement(Order = 1)]
        public weitereTaetigkeitType weitereTaetigkeitInstance { get; set; }
    }
}
