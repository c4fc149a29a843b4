using System;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Saved filter state of the Betrieb list. Every flag defaults to false and the dates to null,
    /// meaning no limit.
    /// </summary>
    public class BetriebViewFilterSettings
    {
        #region Attributes

        /// <summary>
        /// Filter wird nicht angewendet
        /// </summary>
        public bool IsExcludeSearchFilter { get; set; }


        /// <summary>
        /// Suchergebnisse zu Foundbetriebe hinzufügen
        /// </summary>
        public bool IsAddSearchItemResults { get; set; }

        /// <summary>
        /// Suche nach Favoriten
        /// </summary>
        public bool IsSearchFavoriten { get; set; }

        /// <summary>
        /// Suche nach Ueberwachungsbezirken
        /// </summary>
        public bool IsSearchUeberwachungBezirke { get; set; }

        /// <summary>
        /// Eigener Auftrag Filter
        /// </summary>
        public bool IsSearchEigenerAuftrag { get; set; }

        /// <summary>
        /// Suche nach Filterperiode
        /// </summary>
        public bool IsSearchPeriod { get; set; }

        /// <summary>
        /// Ausgewählte Suche nach Betriebstermine
        /// </summary>
        public FilterTermin SelectedSearchTermin { get; set; }

        /// <summary>
        /// Suche nach Termine von (immer aktiv)
        /// </summary>
        public DateTime? FromDate { get; set; }

        /// <summary>
        /// Suche nach Termine bis (immer aktiv)
        /// </summary>
        public DateTime? ToDate { get; set; }

        /// <summary>
        /// Alle Betriebe anzeigen (Anzahl &lt;= FindByParameterLimit) auch auf Karte 
        /// </summary>
        public bool IsSearchAll { get; set; }

        /// <summary>
        /// Suche nach Betreiber
        /// </summary>
        public bool IsSearchBetreiber { get; set; }


        /// <summary>
        /// Suche nach Nebenbetriebsart
        /// </summary>
        public bool IsSearchNebenbetriebsart { get; set; }


        /// <summary>
        /// Suche nach Entfernung 1 (immer aktiv)
        /// </summary>
        public bool IsSearchDistance1 { get; set; }

        /// <summary>
        /// Suche nach Entfernung 2 (immer aktiv)
        /// </summary>
        public bool IsSearchDistance2 { get; set; }

        /// <summary>
        /// Suche nach Entfernung 3 (immer aktiv)
        /// </summary>
        public bool IsSearchDistance3 { get; set; }

        /// <summary>
        /// Betriebe aus bestimmter Liste
        /// </summary>
        public string SelectedSearchBetriebId { get; set; }

        /// <summary>
        /// Begehungslistebetriebe
        /// </summary>
        public bool IsSearchBegehungsListe { get; set; }


        #endregion
    }
}
