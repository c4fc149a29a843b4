/*
 * Holds one risk assessment result as the payload of an entityContainer XML root; the class is
 * named EntityContainerRiskAssessmentResult.
 */
namespace MobileClientXT.Domain.External
{
    using System.Xml.Serialization;
    using System;
    using MobileClientXT.Domain.External.Generated;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable=false)]
    public class EntityContainerRiskAssessmentResult : EntityContainerBase
    {
        private risikobeurteilungType instanceField;

        /// <summary>
        /// The element name is given explicitly, so renaming the property leaves the XML unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("risikobeurteilungInstance", Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public risikobeurteilungType risikobeurteilungInstance
        {
            get
            {
                return this.instanceField;
            }
            set
            {
                this.instanceField = value;
            }
        }

    }
}
