/*
 * Base for an examination order line that ties a catalog examination to a plan position supplied
 * by subclasses.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public abstract class UntersuchungsAuftragsPosition : DomainType
    {
        public abstract ProbenplanPositionBase ProbenPlanPosition { get; set; }
        public UntersuchungsAuftragCatalogEntry Untersuchung { get; set; }
        /// <summary>
        /// Throws NullReferenceException while Untersuchung is null.
        /// </summary>
        public long Parameter { get { return Untersuchung.ExternalId; } }
        public int Pos { get; set; }
        public int? Soll { get; set; }
        public int? SollOpen { get; set; }


    }
}
