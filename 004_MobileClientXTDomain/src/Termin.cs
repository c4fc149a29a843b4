/*
 * An appointment or due date tied to a company and optionally to an activity. It can be sorted by
 * its due date through IComparable.
 */
using System;

namespace MobileClientXT.Domain
{
    public class Termin : ExternalAssociatedDomainType, IComparable
    {
       
        /// <summary>
        /// Values are numbered in order from Sonstige = 0, so inserting a member shifts the number
        /// of every member after it.
        /// </summary>
        public enum TerminArtType
        {
            Sonstige = 0,
            Plankontrolle,
            Wiedervorlage,
            LetzteKontrolle,
            LetzteProbenahme,
            MindestTermin,
            NachKontrolle,
            KEK,
            MobileBegehung,
            MobileTierTransport
        }

        /// <summary>
        /// The type is held twice, as free text in TerminArt and as the enum in Terminart, and the
        /// code does not keep the two in step.
        /// </summary>
        public String TerminArt { get; set; }
        public TerminArtType Terminart { get; set; }
        public DateTime FaelligBis { get; set; }   
        public String Bemerkung { get; set; }
        public String Ueberwacher { get; set; }
        public String ErgabSichAus { get; set; }
        public Boolean IsErledigt { get; set; }
        public TaetigkeitBase Taetigkeit { get; set; }
        public Betrieb Betrieb { get; set; }

        /// <summary>
        /// Orders by FaelligBis alone. A null argument or any non-Termin object compares as equal
        /// (0) instead of throwing.
        /// </summary>
        public int CompareTo(Object obj)
        {
            var t2 = obj as Termin;
            if (t2 != null)
            {
                return FaelligBis.CompareTo(t2.FaelligBis);
            }
            else
            {
                return 0;
            }
        }
    }
}
