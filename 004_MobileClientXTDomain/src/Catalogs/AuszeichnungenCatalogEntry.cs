/*
 * Catalog entry for Auszeichnungen that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
	public class AuszeichnungenCatalogEntry : CommonCatalogEntry
	{
	}
}
