/*
 * An entity container whose list of textbausteinXTType entries is written flat, as repeated
 * textBausteineInstance elements after meta, under the shared root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerTextbausteine : EntityContainerBase
    {
        [XmlElement(Order = 1)]
        public List<textbausteinXTType> textBausteineInstance { get; set; }
    }
}
