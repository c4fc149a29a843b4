/*
 * One requested laboratory analysis: which test, its units, a declared value and remarks.
 */
using MobileClientXT.Domain.Catalogs;
using System;

namespace MobileClientXT.Domain
{
    public class UntersuchungsAuftrag : DomainType
    {
        public UntersuchungsAuftragCatalogEntry Untersuchung { get; set; }
        /// <summary>
        /// Read through from Untersuchung.ExternalId. It throws NullReferenceException while
        /// Untersuchung is null.
        /// </summary>
        public Int64 Parameter
        {
            get { return Untersuchung.ExternalId; }
        }
        public EinheitenCatalogEntry Masseinheit { get; set; }
        public BezugsMasseinheitCatalogEntry BezugsMasseinheit { get; set; }
        public String DeklarierterWert { get; set; }
        public String Bemerkung { get; set; }
        public Boolean IsVerdacht { get; set; }
        public String LaborAdv { get; set; }
    }
}
