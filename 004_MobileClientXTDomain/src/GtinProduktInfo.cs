using System;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Produktinformationen
    /// </summary>
    public class GtinProduktInfo
    {
        /// <summary>
        /// CC of GtinProduktInfo
        /// </summary>
        /// <param name="europeanArticleNumber"></param>
        public GtinProduktInfo(string europeanArticleNumber)
        {
            // The GTIN is fixed at construction and only settable from inside the class; it is
            // stored as given, including null.
            GTIN = europeanArticleNumber;
        }

        /// <summary>
        ///     GTIN des Produktes (Globale Artikelnummer)
        /// </summary>
        public string GTIN { get; private set; }

        /// <summary>
        ///     Produktname
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Detail Name
        /// </summary>
        public string DetailName { get; set; }

        /// <summary>
        ///     Hauptkategorie
        /// </summary>
        public string Hauptkategorie { get; set; }

        /// <summary>
        ///     Unterkategorie
        /// </summary>
        public string Unterkategorie { get; set; }

        /// <summary>
        ///     Inhalte
        /// </summary>
        public string Inhalte { get; set; }

        /// <summary>
        ///     Beschreibung
        /// </summary>
        public string Beschreibung { get; set; }

        /// <summary>
        ///     Ursprung
        /// </summary>
        public string Ursprung { get; set; }

        /// <summary>
        ///     Bewertung
        /// </summary>
        public string Bewertet { get; set; }

        /// <summary>
        ///     Information
        /// </summary>
        public string Information { get; set; }

        #region Product Manufacturer Informations
        /// <summary>
        ///     Herstellername
        /// </summary>
        public string HerstellerName { get; set; }

        /// <summary>
        ///     GLN des Herstellers oder Versenders
        ///     Globale Lokalisierungsnummer
        /// </summary>
        public string HerstellerGln { get; set; }

        public string HerstellerBasenumber { get; set; }

        /// <summary>
        ///     Straße
        /// </summary>
        public string HerstellerStreet { get; set; }

        /// <summary>
        ///     PLZ
        /// </summary>
        public string HerstellerZip { get; set; }

        /// <summary>
        ///     Stadt
        /// </summary>
        public string HerstellerCity { get; set; }

        /// <summary>
        ///     Staat
        /// </summary>
        public string HerstellerState { get; set; }

        /// <summary>
        ///     Telefonnummer
        /// </summary>
        public string HerstellerPhone { get; set; }

        /// <summary>
        ///     Emailadresse
        /// </summary>
        public string HerstellerEmail { get; set; }

        /// <summary>
        ///     Webseite
        /// </summary>
        public string HerstellerWebsite { get; set; }

        /// <summary>
        ///     Hersteller Status
        /// </summary>
        public string HerstellerStatus { get; set; }

        /// <summary>
        ///     Herstellerinformationen zuletzt bearbeitet
        /// </summary>
        public DateTime HerstellerDate { get; set; }
        #endregion
        
    }
}
