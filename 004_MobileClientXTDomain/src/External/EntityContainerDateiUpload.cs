/*
 * An entity container holding one uploadDateiType payload, written as dateiUploadInstance after
 * meta under the shared entityContainer root.
 */
using System;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerDateiUpload : EntityContainerBase
    {
        [XmlElement("dateiUploadInstance", Order = 1)]
        public uploadDateiType dateiUploadInstance { get; set; }
    }
}
