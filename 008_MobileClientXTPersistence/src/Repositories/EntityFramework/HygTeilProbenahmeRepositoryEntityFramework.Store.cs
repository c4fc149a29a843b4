/*
 * Writes one part sample through a unit of work on a fresh data context. The object is prepared,
 * GraphDiff merges it together with its three references, and Save writes the result before the
 * context is disposed.
 */
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class HygTeilProbenahmeRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the part sample; material, department and animal type are only linked.
        /// </summary>
        public void Store(HygTeilProbenahme hygtp)
        {
            if (hygtp == null)
            {
                throw new NoNullAllowedException("Null Value for HygTeilprobe is not allowed");
            }
            // Runs before the merge so the values it sets reach the database.
            SetupObjectForStore(hygtp);
            // A new data context per call means entities tracked elsewhere do not interfere with
            // the merge.
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                ((DbContext)unitOfWork.Repository<HygTeilProbenahme>().GetLocalContext()).UpdateGraph(hygtp,
                    map => map.AssociatedEntity(tp => tp.Material).AssociatedEntity(tp => tp.Abteilung).AssociatedEntity(tp => tp.Tierart));
                unitOfWork.Save(false);
            }
        }
    }
}
