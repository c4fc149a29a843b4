using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class ChecklistResultRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the result of a Kontrolle with its entries and their cells; the definition and the entry
        /// definitions are only linked. Entries and cells missing from the lists are removed.
        /// </summary>
        public void Store(ChecklistResult cr)
        {
            if (cr == null)
            {
                throw new NoNullAllowedException("Null Value for ChecklistResult is not allowed");
            }
            SetupObjectForStore(cr);
            SetupObjectsForStore(cr.ResultEntries, entry =>
            {
                entry.Result = cr;
                SetupObjectsForStore(entry.ResultCells, cell => cell.ResultEntry = entry);
            });

            using (var uow = new Persistence.EntityFramework.UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)uow.Repository<ChecklistResult>().GetLocalContext()).UpdateGraph(cr,
                    map => map.AssociatedEntity(r => r.ChecklistDefinition)
                        .OwnedCollection(r => r.ResultEntries, with => with.OwnedCollection(e => e.ResultCells).AssociatedEntity(e => e.ChecklistEntryDefintion)));
                uow.Save(false);
            }
        }
    }
}
