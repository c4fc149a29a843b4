using System;
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class FmSortimentsPositionRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the position of a Betrieb; the Betrieb, the feed type and the catalog entries of the lists
        /// are only linked. A new position gets an id and its creation time; an existing one gets a new
        /// UpdatedOn only when setUpdatedOn is set.
        /// </summary>
        public void Store(FmSortimentsPosition fmSortimentsPosition, bool setUpdatedOn)
        {
            if (fmSortimentsPosition == null)
            {
                throw new NoNullAllowedException("Null Value for FmSortimentsPosition is not allowed");
            }
            if (string.IsNullOrEmpty(fmSortimentsPosition.Id))
            {
                fmSortimentsPosition.Initialize();
                fmSortimentsPosition.CreatedOn = DateTime.Now;
                fmSortimentsPosition.UpdatedOn = fmSortimentsPosition.CreatedOn;
            }
            else if (setUpdatedOn)
            {
                fmSortimentsPosition.UpdatedOn = DateTime.Now;
            }

            using (var context = new Persistence.EntityFramework.UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)context.Repository<FmSortimentsPosition>().GetLocalContext()).UpdateGraph(fmSortimentsPosition,
                    map => map.AssociatedEntity(p => p.Betrieb).AssociatedEntity(p => p.FuttermittelArt)
                        .AssociatedCollection(p => p.Betriebsarten).AssociatedCollection(p => p.Zusatzstoffe)
                        .AssociatedCollection(p => p.Tierarten).AssociatedCollection(p => p.Herkunftslaender));
                context.Save(false);
            }
        }
    }
}
