/*
 * Risk class entry holding a numeric range, a DeadLine and a calculation method. The constructor
 * never leaves DeadLine null and defaults the method to KbStandard.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class RisikoKlassenCatalogEntry : CommonCatalogEntry
    {
        public RisikoKlassenCatalogEntry()
        {
            DeadLine = new DeadLine();
            RiskCalualaionMethod = RiskCalculationMethod.KbStandard;
        }
        public DeadLine DeadLine { get; set; }
        public double RangeStart { get; set; }
        public double RangeEnd { get; set; }
        public RisikoBeurteilungsartenCatalogEntry RisikoBeurteilungsartenCatalogEntry { get; set; }
        public RiskCalculationMethod RiskCalualaionMethod { get; set; }
    }
}
