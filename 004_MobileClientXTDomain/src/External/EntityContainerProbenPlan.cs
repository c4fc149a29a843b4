/*
 * Carries four kinds of sample plan as lists under the entityContainer root. No list is created
 * here, so all four are null on a new instance and callers must assign a list before adding items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Domain.External
{
    /// <summary>
    /// The four lists are written in Order 1 to 4, so all food plan elements precede meat plan
    /// elements, which precede NRKP plan elements, which precede hygiene plan elements.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas")]
    [XmlRoot("entityContainer", Namespace = "http://www.galsania.de/schemas", IsNullable = false)]
    public class EntityContainerProbenPlan : EntityContainerBase
    {
        /// <summary>
        /// Backing list for probenplanLm, held by reference, so the caller's list and the
        /// container's list are the same object.
        /// </summary>
        private List<probenplanLmType> instanceFieldLm;

        private List<probenplanFmType> instanceFieldFm;

        private List<probenplanNrkpType> instanceFieldNrkp;

        private List<probenplanHygType> instanceFieldHyg;

        /// <summary>
        /// XmlElement on a List writes each item as its own probenplanLm element directly under the
        /// root, with no wrapping element; two plans give two consecutive probenplanLm elements.
        /// </summary>
        [XmlElement(Order = 1)]
        public List<probenplanLmType> probenplanLm
        {
            get { return this.instanceFieldLm; }
            set { this.instanceFieldLm = value; }
        }
                
        [XmlElement(Order = 2)]
        public List<probenplanFmType> probenplanFm
        {
            get { return this.instanceFieldFm; }
            set { this.instanceFieldFm = value; }
        }
        
        [XmlElement(Order = 3)]
        public List<probenplanNrkpType> probenplanNrkp
        {
            get { return this.instanceFieldNrkp; }
            set { this.instanceFieldNrkp = value; }
        }

        /// <summary>
        /// Order = 4 puts these elements last, after all three other groups.
        /// </summary>
        [XmlElement(Order = 4)]
        public List<probenplanHygType> probenplanHyg
        {
            get { return this.instanceFieldHyg; }
            set { this.instanceFieldHyg = value; }
        }
    }

}
