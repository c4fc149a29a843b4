namespace MobileClientXT.Domain.Catalogs
{
    /// <summary>
    /// Gives one catalog its own type; no fields are added.
    /// </summary>
    public class TierartenCatalogEntry : CommonCatalogEntry { }
}
