using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Kontrolle bei Lebensmittelbetrieben
    /// </summary>
    public class LmKontrolle
        : KontrolleBase
    {
        /// <summary>
        /// Anzahl der Anlagen 
        /// </summary>
        public int AnzahlAnlagen { get; set; }

        /// <summary>
        /// Funktion des jetzigen Verantwortlichen 
        /// </summary>
        public string VerantwortlicherFunktion { get; set; }

        /// <summary>
        /// Geburtsdatum des Verantwortlichen
        /// </summary>
        public string VerantwortlicherGeburtsdatum { get; set; }

        /// <summary>
        /// Geburtsort des Verantwortlichen
        /// </summary>
        public string VerantwortlicherGeburtsort { get; set; }

        /// <summary>
        /// Wohnanschrift des Verantwortlichen 
        /// </summary>
        public string VerantwortlicherWohnanschrift { get; set; }

        /// <summary>
        /// Telefonnummer des Verantwortlichen (Festnetz) 
        /// </summary>
        public string VerantwortlicherTelefon { get; set; }

        /// <summary>
        /// Personalien des Verantw. unveraendert
        /// </summary>
        public bool IsVerantwortlicherAngabenUnveraendert { get; set; }


        /// <summary>
        /// Firmen-/Gewerbebezeichnung
        /// </summary>
        public string GewerbeBezeichnung { get; set; }

        /// <summary>
        /// Gewerbetreibender-Vorname
        /// </summary>
        public string GewerbetreibenderVorname { get; set; }

        /// <summary>
        /// Gewerbetreibender-Nachname
        /// </summary>
        public string GewerbetreibenderNachname { get; set; }

        /// <summary>
        /// Gewerbetreibender-Geburtsdatum
        /// </summary>
        public string GewerbetreibenderGeburtsdatum { get; set; }

        /// <summary>
        /// Gewerbetreibender-Geburtsort
        /// </summary>
        public string GewerbetreibenderGeburtsort { get; set; }

        /// <summary>
        /// Gewerbetreibender-Wohnanschrift
        /// </summary>
        public string GewerbetreibenderWohnanschrift { get; set; }

        /// <summary>
        /// Gewerbetreibender-Telefon (Festnetz) 
        /// </summary>
        public string GewerbetreibenderTelefon { get; set; }

        /// <summary>
        /// Gewerbetreibender-Angaben unveraendert
        /// </summary>
        public bool IsGewerbetreibenderAngabenUnveraendert { get; set; }

        /// <summary>
        /// Produktklasse Marktkontrolle
        /// </summary>
        public ProduktklasseMarktkontrolleCatalogEntry Produktklasse { get; set; }
    }
}
