using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Massnahme
    /// </summary>
    public class Massnahme
        : TaetigkeitBase
    {

        #region Fields
        private MassnahmeStatusCatalogEntry statusMassnahme;
        private BetriebsPersonal personal;
        private MassnahmenCatalogEntry massnahmenCatalogEntry;
        #endregion // Fields

        #region Konstruktor
        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public Massnahme()
        {
            // KontrollPunkte starts as an empty list, and a new measure starts OPEN and is shown
            // in reports unless IsAnzeigeReport is cleared.
            KontrollPunkte = new List<KontrollPunktBase>();
            State = MutableState.OPEN;
            IsAnzeigeReport = true;
        }
        #endregion // Konstruktor

        #region Properties

        /// <summary>
        ///     Datum der Taetigkeit
        /// </summary>
        [Obsolete("Property StartTime benutzen")]
        public DateTime Datum
        {
            // Forwards to StartTime, so both names always read and write the same value.
            get { return StartTime; }
            set { StartTime = value; }
        }

        /// <summary>
        ///     Taetigkeit-Bezeichnung
        /// </summary>
        public string TaetigkeitBez { get; set; }

        /// <summary>
        ///     Taetigkeit vom
        /// </summary>
        public DateTime? TaetigkeitVom { get; set; } 

        /// <summary>
        /// Status Massnahme
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Massnahme-Status
        /// </summary>
        public MassnahmeStatusCatalogEntry StatusMassnahme
        {
            get
            {
                return statusMassnahme;
            }
            set
            {
                // Status is overwritten only by a non-null name; assigning null or a nameless
                // entry leaves the previous Status text in place.
                statusMassnahme = value;
                if (value != null && value.Name != null)
                {
                    Status = value.Name;
                }
            }
        }

        /// <summary>
        ///     Merkmalschlüssel
        /// </summary>
        public string OwiKennzeichen { get; set; }

        /// <summary>
        ///     Flag für Anzeige im Report.
        ///     Die reportfähigen Oberflächen prüfen das Flag vor Anzeige/Druck/Email...
        /// </summary>
        public bool IsAnzeigeReport { get; set; }

        /// <summary>
        ///     externe BelegNummer, wird vom Server in der Abmeldung mitgeliefert.
        /// </summary>
        public string BelegNummer { get; set; }

        /// <summary>
        ///     Personaldatensatz
        /// </summary>
        public BetriebsPersonal Personal {
            get { return personal; }
            set
            {
                personal = value;
                // PersonalInfo keeps its last value when Personal is set to null.
                if (personal != null)
                {
                    PersonalInfo = personal.KompletterName;
                }
            }
        }

        /// <summary>
        ///     Personalinformationen
        /// </summary>
        public string PersonalInfo { get; set; }

        /// <summary>
        ///     Verwarngeld
        /// </summary>
        public double? VerwarnGeld { get; set; }

        /// <summary>
        ///     Bei Verwarnung (true = Verwarnung, false = Abmahnung)
        /// </summary>
        public bool IsFormell { get; set; }

        /// <summary>
        ///     Verwarngeld bezahlt
        /// </summary>
        public bool IsVerwarnGeldBezahlt { get; set; }

        /// <summary>
        ///     Massnahmenart ueber einen Catalogeintrag
        /// </summary>
        public MassnahmenCatalogEntry MassnahmenCatalogEntry {
            get
            {
                return massnahmenCatalogEntry;
            }
            set 
            { 
                massnahmenCatalogEntry = value;
                if (value != null && value.Name != null)
                {
                    MassnahmenArtBezeichnung = value.Name;
                }
            }
        }

        /// <summary>
        ///     Bezeichnung der Massnahmenart
        /// </summary>
        public string MassnahmenArtBezeichnung { get; set; }

        /// <summary>
        ///     Taetigkeit
        /// </summary>
        public TaetigkeitBase Taetigkeit { get; set; }

        /// <summary>
        ///     Kontrollpunkte
        /// </summary>
        public List<KontrollPunktBase> KontrollPunkte { get; set; }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public string Bemerkung { get; set; }
        #endregion // Properties
    }
}
