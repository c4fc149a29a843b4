using System;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{

    /// <summary>
    /// Kontrollpunkt
    /// </summary>
    public class KontrollPunktBase : DomainType
    {

        #region Private Fields
        private KontrollPunkteCatalogEntry kontrollPunkteCatalogEntry;
        #endregion // Private Fields

        #region Konstruktoren
        /// <summary>
        /// Standardkonstruktor
        /// isKontrolliert = false
        /// isVerstoss = false
        /// </summary>
        public KontrollPunktBase()
        {
            // The deadline object is created here so BehebungsZeitraum is never null on a new
            // instance; callers may set it to null later.
            BehebungsZeitraum = new DeadLine();

            // default pos sort values
            Pos = 0;
            // Sort starts at Int32.MaxValue so a point with no explicit sort value orders after
            // every point that has one; Pos starts at 0.
            Sort = Int32.MaxValue;
        }

        #endregion // Konstruktoren

        #region Eigenschaften
        /// <summary>
        /// Kontrollpunktkatalogeintrag
        /// </summary>
        public KontrollPunkteCatalogEntry KontrollPunkteCatalogEntry
        {
            get
            {
                return kontrollPunkteCatalogEntry;
            }
            set
            {
                // The entry is stored even when null, but the name is copied only for a non-null
                // entry with a non-null Name, so clearing the entry keeps the last
                // KontrollPunktBezeichnung.
                kontrollPunkteCatalogEntry = value;
                if (value != null && value.Name != null)
                {
                    KontrollPunktBezeichnung = value.Name;
                }
            }
        }
        /// <summary>
        /// Bezeichnung des Kontrollpunktes
        /// </summary>
        public string KontrollPunktBezeichnung { get; set; }
        /// <summary>
        /// Bezeichnung des Hauptkontrollpunktes
        /// </summary>
        public string HauptKontrollPunktBezeichnung { get; set; }
        /// <summary>
        /// Code des Hauptkontrollpunktes
        /// </summary>
        public string HauptKontrollPunktCode { get; set; }
        /// <summary>
        /// Text des Kontrollpunktes
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Text der Abstellmassnahme
        /// </summary>
        public string Behebungstext { get; set; }
        /// <summary>
        /// Ist dieser Kontrollbereich tatsächlich Kontrolliert worden?
        /// </summary>
        public bool IsKontrolliert { get; set; }
        /// <summary>
        /// Verstoss? (trifft zu)
        /// </summary>
        public bool IsVerstoss { get; set; }
        /// <summary>
        /// Mangelbehebung
        /// </summary>
        public KontrollPunktBehebung KontrollPunktBehebung { get; set; }
        /// <summary>
        /// Ist unverzügliche Behebung verlangt?
        /// </summary>
        public bool IsBehebungUnverz { get { return KontrollPunktBehebung == KontrollPunktBehebung.kpbUnverz; } }
        /// <summary>
        /// Ist Fristsetzung gewählt?
        ///  * Fristsetzung heisst auch ab-/nachweisbare Behebung 
        /// </summary>
        public bool IsBehebungFristSet { get { return KontrollPunktBehebung != KontrollPunktBehebung.kpbNone; } }
        /// <summary>
        /// Behebungszeitpunkt
        /// </summary>
        public DeadLine BehebungsZeitraum { get; set; }

        public DateTime? BehebungsDatum { get; set; }

        /// <summary>
        /// Sortierkriterium für den Belegdruck
        /// </summary>
        public int Pos { get; set; }

        public int Sort { get; set; }

        public string GroupName { get; set; }

        public string KpaNode { get; set; }

        /// <summary>
        /// A point created from a checklist entry takes the id of that entry's result, so the
        /// point's id names the checklist result entry it belongs to.
        /// </summary>
        public string ChecklistEntryId { get { return Id; } }
        #endregion // Eigenschaften
    }
}
