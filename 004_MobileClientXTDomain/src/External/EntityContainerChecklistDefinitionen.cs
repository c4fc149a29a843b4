/*
 * An entity container whose checklisteDefinition list is written as repeated elements after meta,
 * with no wrapping element, because a List marked XmlElement is written flat.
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
    public class EntityContainerChecklistDefinitionen : EntityContainerBase
    {
        [XmlElement(Order = 1)]
        public List<checklisteDefinitionType> checklisteDefinition { get; set; }
    }
}
