/*
 * Catalog entry for UntersuchungsZiele; LmProbenahme keeps a list of them.
 */
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.Domain.Catalogs
{
    public class UntersuchungsZieleCatalogEntry : CommonCatalogEntry
    {

    }
}
