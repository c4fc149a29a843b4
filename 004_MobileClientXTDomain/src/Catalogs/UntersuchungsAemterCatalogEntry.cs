/*
 * UAmtAdresse joins ShortName and Name, for example "X - Y".
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class UntersuchungsAemterCatalogEntry : CommonCatalogEntry
    {
        public string UAmtAdresse { get { return string.Format("{0} - {1}", ShortName, Name); } }
    }
}
