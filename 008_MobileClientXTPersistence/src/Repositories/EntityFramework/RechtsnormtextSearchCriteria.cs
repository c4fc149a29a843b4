namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
/// <summary>
    /// Merkmalskatalogband zur Suche nach Rechtsnormtext-Sections
    /// </summary>
    public class RechtsnormTextSearchCriteria
    {
        /// <summary>
        /// Suchtext für den Volltextindex - kann auch leer bleiben
        /// </summary>
        public string SearchText
        {
            // Only consulted when neither SearchFavoriten nor SearchVerstoesse is set, since
            // either flag makes every other criterion ignored.
            get;
            set;
        }

        /// <summary>
        /// Ob Favoriten gesucht werden sollen (alle anderen Paramater (z.B. Volltext) werden ignoriert)
        /// </summary>
        public bool SearchFavoriten
        {
            get;
            set;
        }

        /// <summary>
        /// Ob Verstöße gesucht werden sollen (alle anderen Parameter (z.B. Volltext) werden ignoriert)
        /// </summary>
        public bool SearchVerstoesse
        {
            get;
            set;
        }

        /// <summary>
        /// Id des Merkmalskatalogbands
        /// </summary>
        public string KontrollPunktCatalogId
        {
            // Kept as a string id like the other entity ids here; no format is enforced by this
            // class.
            get;
            set;
        }
    }
}
