using System;
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class BetriebsBesuchRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the visit with the links to its activities (the activities themselves are stored by their
        /// own repositories); links missing from the list are removed. The account is stored first.
        /// </summary>
        public void Store(BetriebsBesuch obj)
        {
            if (obj == null)
            {
                throw new NoNullAllowedException("Null Value for Betriebsbesuch is not allowed");
            }
            obj.Account = accountRepository.Store(obj.Account);
            DateTime now = DateTime.Now;
            SetTimestamps(obj, now);
            foreach (var associatedTaetigkeit in obj.TaetigkeitList)
            {
                SetTimestamps(associatedTaetigkeit, now);
                associatedTaetigkeit.BetriebsBesuch = obj;
            }

            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)unitOfWork.Repository<BetriebsBesuch>().GetLocalContext()).UpdateGraph(obj,
                    map => map.AssociatedEntity(b => b.Betrieb).AssociatedEntity(b => b.Account).OwnedCollection(b => b.TaetigkeitList));
                unitOfWork.Save(false);
            }
        }

        /// <summary>
        /// Deletes every visit (with its links) one by one.
        /// </summary>
        public void DeleteAll()
        {
            foreach (var betriebsBesuch in InternalFind(null, false))
            {
                Delete(betriebsBesuch);
            }
        }

        private static void SetTimestamps(DomainType domainType, DateTime now)
        {
            if (String.IsNullOrEmpty(domainType.Id))
            {
                domainType.Initialize();
                domainType.CreatedOn = now;
            }
            domainType.UpdatedOn = now;
        }
    }
}
