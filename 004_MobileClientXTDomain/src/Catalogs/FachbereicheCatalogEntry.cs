/*
 * Catalog entry for Fachbereiche, with no own members; Betriebsart refers to one.
 */
using System.Diagnostics.CodeAnalysis;


namespace MobileClientXT.Domain.Catalogs
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class FachbereicheCatalogEntry : CommonCatalogEntry
    {
       
    }
}
