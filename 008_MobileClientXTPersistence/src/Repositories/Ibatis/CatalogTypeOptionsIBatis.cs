using IBatisNet.DataMapper;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    /// <summary>
    /// Adds the iBatis statement IDs and row delegate to the shared catalog options.
    /// </summary>
    class CatalogTypeOptionsIBatis<T> : CatalogTypeOptions<T> where T : CommonCatalogEntry
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public CatalogTypeOptionsIBatis()
        {
            // Without a row delegate, entries are searched without per-row handling.
            this.RowDelegate = null;
            // Insert and update use the default catalog statements unless a catalog overrides
            // them; QueryStatementId has no default and stays null until set.
            this.InsertStatementId = "insertCatalogEntryDefault";
            this.UpdateStatementId = "updateCatalogEntryDefault";
        }

        /// <summary>
        /// Statement to query the catalog entriew.
        /// </summary>
        public string QueryStatementId { get; set; }

        /// <summary>
        /// SQL statement for insert statements.
        /// </summary>
        public string InsertStatementId { get; set; }

        /// <summary>
        /// SQL statement for update statements.
        /// </summary>
        public string UpdateStatementId { get; set; }

        /// <summary>
        /// Row delegate instance for searching entries.
        /// </summary>
        public RowDelegate<T> RowDelegate { get; set; }
    } 
}
