/*
 * Carries one client statistics record as the payload of an entityContainer XML root, alongside
 * whatever EntityContainerBase serializes.
 */
namespace MobileClientXT.Domain.External
{
    using System.Xml.Serialization;
    using System;
    using MobileClientXT.Domain.External.Generated;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galsania.de/schemas")]
    [System.Xml.Serialization.XmlRootAttribute("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerClientStatistics : EntityContainerBase
    {
        private clientStatisticsType clientStatisticsInstanceField;

        /// <summary>
        /// The element takes the property name clientStatisticsInstance and sits at Order 1; a null
        /// value is simply not written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public clientStatisticsType clientStatisticsInstance
        {
            get
            {
                return this.clientStatisticsInstanceField;
            }
            set
            {
                this.clientStatisticsInstanceField = value;
            }
        }
    }
}
