/*
 * Writes one HygMaterial through a unit of work on a fresh data context. The object is prepared,
 * GraphDiff merges it and its two references into that context, and Save writes the result. The
 * context is disposed before the method returns.
 */
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class HygMaterialRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the material; its catalog entries are only linked.
        /// </summary>
        public void Store(HygMaterial hygm)
        {
            if (hygm == null)
            {
                throw new NoNullAllowedException("Null Value for HygMaterial is not allowed");
            }
            // Must run before the merge so the values it sets are part of what gets written.
            SetupObjectForStore(hygm);
            // Each call opens its own data context, so no tracked state is carried over from
            // earlier calls.
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                ((DbContext)unitOfWork.Repository<HygMaterial>().GetLocalContext()).UpdateGraph(hygm,
                    map => map.AssociatedEntity(m => m.Material).AssociatedEntity(m => m.Tierart));
                unitOfWork.Save(false);
            }
        }
    }
}
