/*
 * Maps an entityContainer XML root onto a container whose only own element is a
 * katalogAustauschType payload for XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerCatalog : EntityContainerBase
    {
        /// <summary>
        /// Order = 1 puts katalog first among this class's own elements, both when writing and when
        /// reading.
        /// </summary>
        [XmlElement(Order = 1)]
        public Generated.katalogAustauschType katalog { get; set; }
    }

}
