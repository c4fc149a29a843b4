using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    /// <summary>
    /// Options object providing details about how to handle catalog entries.
    /// </summary>
    internal class CatalogTypeOptions<T> where T:CommonCatalogEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CatalogTypeOptions()
        {
            // Entries are matched by their external ID field unless a catalog selects another
            // field.
            this.FieldForExternalIdentification = FieldForExternalIdentificationType.efExternalId;
        }

        /// <summary>
        /// Catalog name
        /// </summary>
        public string CatalogTableName { get; set; }

        /// <summary>
        /// Field for identifying the a entry.
        /// </summary>
        public FieldForExternalIdentificationType FieldForExternalIdentification { get; set; }

    }
}
