using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class ChecklistDefinitionRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the definition with its columns, entries and their cells; the check point types of the
        /// entries are catalog entries and only linked. Columns, entries and cells missing from the lists are
        /// removed.
        /// </summary>
        public void Store(ChecklistDefinition cd)
        {
            if (cd == null)
            {
                throw new NoNullAllowedException("Null Value for ChecklistDefinition is not allowed");
            }
            SetupObjectForStore(cd);
            SetupObjectsForStore(cd.Columns, col => col.ChecklistDefinition = cd);
            SetupObjectsForStore(cd.Entries, entry =>
            {
                entry.ChecklistDefinition = cd;
                SetupObjectsForStore(entry.Cells, cell => cell.Entry = entry);
            });

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)uow.Repository<ChecklistDefinition>().GetLocalContext()).UpdateGraph(cd,
                    map => map.OwnedCollection(d => d.Columns)
                        .OwnedCollection(d => d.Entries, with => with.OwnedCollection(e => e.Cells).AssociatedEntity(e => e.KontrollPunktTyp)));
                uow.Save(false);
            }
        }
    }
}
