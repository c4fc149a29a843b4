/*
 * An entity container that carries one betriebsbesuchInstance element after meta. It repeats the
 * base's XML root so it serializes under the same entityContainer element, and it also marks the
 * payload with DataMember.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerBetriebsBesuch : EntityContainerBase
    {
        /// <remarks />
        [DataMember]
        [XmlElement("betriebsbesuchInstance", Order = 1)]
        public betriebsbesuchType betriebsbesuchInstance { get; set; }
    }
}
