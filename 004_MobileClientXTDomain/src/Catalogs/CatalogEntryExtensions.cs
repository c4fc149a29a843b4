using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain.Catalogs
{
    /// <summary>
    /// Ordering of catalog entries as they are shown in selection lists.
    /// </summary>
    public static class CatalogEntryExtensions
    {
        /// <summary>
        /// Orders by the shown caption (the name), then by code.
        /// </summary>
        public static IEnumerable<T> OrderByCaption<T>(this IEnumerable<T> entries) where T : CommonCatalogEntry
        {
            return entries.OrderBy(e => e.Name).ThenBy(e => e.Code);
        }
    }
}
