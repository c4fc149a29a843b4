/*
 * Sort orders for catalog listings, by name, code, position or external id.
 */
using System.Collections.Generic;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;


namespace MobileClientXT.Persistence.Repositories
{
    public enum CatalogOrder { coName = 0, coCode = 1, coPosition = 2, coExternalId = 3 };
}
