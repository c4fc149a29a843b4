using System;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Saved filter state of the Probenplan position list.
    /// </summary>
    public class ManageProbenplanPositionViewFilterSettings
    {
        #region Attributes



        /// <summary>
        ///  Alle Anzeigen
        /// </summary>
        public bool IsSearchAllPp { get; set; }


        /// <summary>
        ///  Suche nach Filterperiode
        /// </summary>
        public bool IsSearchPeriod { get; set; }


        /// <summary>
        ///  Suche nach Termine von (immer aktiv)
        /// </summary>
        public DateTime? FromDate { get; set; }


        /// <summary>
        ///  Suche nach Termine bis (immer aktiv)
        /// </summary>
        public DateTime? ToDate { get; set; }


        /// <summary>
        ///  Suche heute fällig
        /// </summary>
        public bool IsSearchToday { get; set; }


        /// <summary>
        ///  Nur meine Pflichten
        /// </summary>
        public bool IsSearchMyPp { get; set; }

        /// <summary>
        ///  Nicht meine Pflichten
        /// </summary>
        public bool IsSearchNotMyPp { get; set; }


        #endregion
    }
}
