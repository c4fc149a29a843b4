using System;
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class NrkpMaterialRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the material; material, container and unit are catalog entries and only linked.
        /// </summary>
        public void Store(NrkpMaterial nrkpm)
        {
            if (nrkpm == null)
            {
                throw new NoNullAllowedException("Null Value for NrkpMaterial is not allowed");
            }
            SetupObjectForStore(nrkpm);
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)unitOfWork.Repository<NrkpMaterial>().GetLocalContext()).UpdateGraph(nrkpm,
                    map => map.AssociatedEntity(m => m.Material).AssociatedEntity(m => m.Gebinde).AssociatedEntity(m => m.MengenEinheit));
                unitOfWork.Save(false);
            }
        }

        /// <summary>
        /// Materials belong to their Probenahme and are deleted with it, as for the Hyg materials.
        /// </summary>
        public void DeleteAll()
        {
            throw new NotSupportedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotSupportedException();
        }
    }
}
