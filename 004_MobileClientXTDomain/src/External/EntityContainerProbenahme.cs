/*
 * Bundles sampling requests of four kinds into one entityContainer XML document, one list per
 * kind. Each list is written unwrapped: every entry becomes its own element directly under the
 * root, named after the property, and the Order values put all Lm entries first, then Fm, Hyg and
 * Nrkp. No list is created here, so each stays null until assigned.
 */
using System;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    [Serializable()]
    [XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    [XmlRootAttribute("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerProbenahme : EntityContainerBase
    {
        /// <summary>
        /// Backs probenahmeLmInstance despite its name; the other three fields back the property
        /// whose kind they name.
        /// </summary>
        private System.Collections.Generic.List<importDataRequestType> probenahmeInstanceField;
        private System.Collections.Generic.List<importFMDataRequestType> probenahmeFmInstanceField;
        private System.Collections.Generic.List<importHYGDataRequestType> probenahmeHygInstanceField;
        private System.Collections.Generic.List<importNRKPDataRequestType> probenahmeNrkpInstanceField;

        /// <summary>
        /// With XmlElement on a list, three requests produce three sibling probenahmeLmInstance
        /// elements and no wrapper; a null list produces none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("probenahmeLmInstance", Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<importDataRequestType> probenahmeLmInstance
        {
            get
            {
                return this.probenahmeInstanceField;
            }
            set
            {
                this.probenahmeInstanceField = value;
            }
        }

        /// <summary>
        /// Order = 2 places these after all Lm elements and before the Hyg ones.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("probenahmeFmInstance", Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<importFMDataRequestType> probenahmeFmInstance
        {
            get
            {
                return this.probenahmeFmInstanceField;
            }
            set
            {
                this.probenahmeFmInstanceField = value;
            }
        }


        [System.Xml.Serialization.XmlElementAttribute("probenahmeHygInstance", Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<importHYGDataRequestType> probenahmeHygInstance
        {
            get
            {
                return this.probenahmeHygInstanceField;
            }
            set
            {
                this.probenahmeHygInstanceField = value;
            }
        }


        /// <summary>
        /// Order = 4 makes these the last payload elements of the container.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("probenahmeNrkpInstance", Order = 4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<importNRKPDataRequestType> probenahmeNrkpInstance
        {
            get
            {
                return this.probenahmeNrkpInstanceField;
            }
            set
            {
                this.probenahmeNrkpInstanceField = value;
            }
        }
    }
}
