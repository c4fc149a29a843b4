/*
 * Maps the entityContainer root onto a container carrying one kontrolleType and one
 * kontrolleFMType instance through plain backing-field properties, so either may be null or both
 * may be set.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    /// <summary>
    /// Other containers use the same root name and namespace, so the caller must pick the
    /// serializer for this concrete type, because the root element cannot tell the containers
    /// apart.
    /// </summary>
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    public class EntityContainerKontrolle : EntityContainerBase
    {
        private kontrolleType instanceField;

        private kontrolleFMType instanceFmField;

        /// <summary>
        /// Kontrolle, die im Export enthalten ist.
        /// </summary>
        [XmlElement("kontrolleInstance", Order = 1)]
        [DataMember]
        public kontrolleType kontrolleInstance
        {
            get { return this.instanceField; }
            // No check is made, so a null value is stored and XmlSerializer then leaves the
            // element out when writing.
            set { this.instanceField = value;}
        }

        /// <summary>
        /// Fleischmängelkontrolle, die im Export enthalten ist.
        /// </summary>
        [DataMember]
        [XmlElement("kontrolleFmInstance", Order = 2)]
        public kontrolleFMType kontrolleFmInstance
        {
            get { return this.instanceFmField; }
            set { this.instanceFmField = value; }
        }
    }

}
