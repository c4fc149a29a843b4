using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework {
    public partial class RechtsnormTextRepositoryEf {
        /// <summary>
        /// Stores the text of a Rechtsnorm; the Rechtsnorm is only linked.
        /// </summary>
        public void Store(RechtsnormText rnt) {
            if (rnt == null) throw new NoNullAllowedException("Null Value for RechtsnormText is not allowed");
            SetupObjectForStore(rnt);
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                ((DbContext)uow.Repository<RechtsnormText>().GetLocalContext()).UpdateGraph(rnt, map => map.AssociatedEntity(t => t.Rechtsnorm));
                uow.Save(false);
            }
        }

        /// <summary>
        /// Stores the link of a text to a check point (Verstoss); the check point is only linked.
        /// </summary>
        public void StoreRechtsnormTextVerstoss(RechtsnormTextVerstoss rntv) {
            if (rntv == null) throw new NoNullAllowedException("Null Value for RechtsnormTextVerstoss is not allowed");
            SetupObjectForStore(rntv);
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                ((DbContext)uow.Repository<RechtsnormTextVerstoss>().GetLocalContext()).UpdateGraph(rntv, map => map.AssociatedEntity(v => v.KontrollPunkt));
                uow.Save(false);
            }
        }

        /// <summary>
        /// Stores a reference between two texts; the Rechtsnorm is only linked.
        /// </summary>
        public void StoreRechtsnormTextVerweis(RechtsnormTextVerweis rntv) {
            if (rntv == null) throw new NoNullAllowedException("Null Value for RechtsnormTextVerweis is not allowed");
            SetupObjectForStore(rntv);
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                ((DbContext)uow.Repository<RechtsnormTextVerweis>().GetLocalContext()).UpdateGraph(rntv, map => map.AssociatedEntity(v => v.Rechtsnorm));
                uow.Save(false);
            }
        }
    }
}
