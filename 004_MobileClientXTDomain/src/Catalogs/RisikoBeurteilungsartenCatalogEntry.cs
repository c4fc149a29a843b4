/*
 * Catalog entry linking a checklist entry and, per RiskCalculationMethod, the list of
 * RisikoKlassenCatalogEntry items that apply.
 */
using System;
using System.Collections.Generic;

namespace MobileClientXT.Domain.Catalogs
{
    public class RisikoBeurteilungsartenCatalogEntry : CommonCatalogEntry
    {
        public CheckListCatalogEntry CheckListCatalogEntry { get; set; }

        public List<Tuple<RiskCalculationMethod, List<RisikoKlassenCatalogEntry>>> RisikoKlassen { get; set; }
    }
}
