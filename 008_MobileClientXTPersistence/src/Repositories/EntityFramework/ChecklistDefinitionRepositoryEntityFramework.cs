/*
 * Provides read, delete and unlink operations for checklist definitions through the Entity
 * Framework unit-of-work layer, and is exported through MEF as IChecklistDefinitionRepository.
 * Each public operation opens its own UnitOfWork over a fresh data context and disposes it before
 * returning. Every read goes through InternalFind, which adds related collections to the query
 * according to the load options, runs it, and, when LoadAnything is set, rebuilds each
 * definition's entry hierarchy in memory with BuildTree and RekuLoadDefinition. Deleting a
 * definition and clearing a Kontrollpunkt reference use raw SQL rather than tracked entities.
 */
using NLog;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using MobileClientXT.Persistence.DBProfile;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof(IChecklistDefinitionRepository))]
    public partial class ChecklistDefinitionRepositoryEntityFramework : RepositoryBase, IChecklistDefinitionRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Source of a new data context for every unit of work this repository opens.
        /// </summary>
        private readonly IORMappingService orMappingService;

        [ImportingConstructor]
        public ChecklistDefinitionRepositoryEntityFramework(IORMappingService orMappingService, IDataBaseProfileManager dataBaseProfileManager):base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
        }

        public IList<ChecklistDefinition> ListAll()
        {
            // Passes explicit options built with false, unlike the null default, which
            // InternalFind replaces with options built with true.
            return InternalFind(null, new MemberLoadOptions<ChecklistDefinition>(false));
        }

        public ChecklistDefinition FindById(string id, MemberLoadOptions<ChecklistDefinition> memberLoadOptions = null)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Id is not defined!");
            }

            // Returns null when no definition has this Id; null load options fall back to the
            // default in InternalFind.
            return InternalFind(cd => cd.Id == id, memberLoadOptions).FirstOrDefault();
        }

        public void Delete(ChecklistDefinition cd)
        {
            if (cd == null || string.IsNullOrEmpty(cd.Id))
            {
                throw new NoNullAllowedException("Null Value for ChecklistDefinition or its ID is not allowed");
            }

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // The Id is bound as parameter @p0 rather than concatenated into the SQL text.
                uow.Repository<ChecklistDefinition>().ExecuteSql("DELETE FROM CHECKLIST_DEFINITIONS WHERE ID = @p0;", cd.Id);
            }
        }

        public void DeleteAll()
        {
            // Bulk deletion is not offered by this repository and always throws.
            throw new NotSupportedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            // Date-based deletion is not offered either and always throws.
            throw new NotSupportedException();
        }

        private List<ChecklistDefinition> InternalFind(
            Expression<Func<ChecklistDefinition, bool>> filterExpression,
            MemberLoadOptions<ChecklistDefinition> memberLoadOptions = null)
        {
            List<ChecklistDefinition> result = null;
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<ChecklistDefinition>(true);
                }

                // Includes are added before the filter, and the query runs only at Get().ToList()
                // while the unit of work is still open.
                var query = uow.Repository<ChecklistDefinition>().Query();

                if (CanLoadMember(cd => cd.Entries, memberLoadOptions))
                {
                    query = query.Include(cd => cd.Entries);
                }

                if (CanLoadMember(cd => cd.Columns, memberLoadOptions))
                {
                    query = query.Include(cd => cd.Columns);
                }

                if (memberLoadOptions.LoadAnything)
                {
                    // Ich weiß nicht warum, aber es funktioniert nicht, die Entries House Tree mit den einzelnen Tasks auf einmal
                    // zu laden, bzw. alle wichtigen höheren Strukturen die die ganze Liste enthalten.
                    // Der Workaround besteht daher darin, das wir zunächst alle Tasks alleine in der Liste laden, und im Anschluss
                    // den Tree selber manuell durchsuchen. (Was performance Technisch vermutlich besser ist, da Multiple Joins für
                    // die DB sauschwer sind ...)
                    query = query.Include(cd => cd.Entries.Select(e => e.Cells));

                    // Together with the Cells include above, this loads each flat entry's cells
                    // and KontrollPunktTyp so that RekuLoadDefinition can copy them onto the tree
                    // nodes.
                    query = query.Include(cd => cd.Entries.Select(e => e.KontrollPunktTyp));                    
                }

                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }
                // ToList materializes inside the using block, so BuildTree works on loaded objects
                // before the context is disposed.
                result = query.Get().ToList();
                if (memberLoadOptions.LoadAnything)
                {
                    foreach (ChecklistDefinition cd in result)
                    {
                        BuildTree(cd);
                    }
                }
            }
            return result;
        }

        public ChecklistDefinition FindByExternalId(long externalId)
        {
            // Loads only the Entries member; FirstOrDefault yields null when no definition has
            // this ExternalId.
            return InternalFind(cd => cd.ExternalId == externalId, new MemberLoadOptions<ChecklistDefinition>().AddExclusiveMember(cd => cd.Entries)).FirstOrDefault();
        }

        public int RemoveKontrollpunktFromChecklists(string kontrollpunktId)
        {
            int result = 0;

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // A null or empty id skips the SQL and returns 0, although the unit of work is
                // still created and disposed.
                if (!string.IsNullOrEmpty(kontrollpunktId))
                {
                    // Unlinks the Kontrollpunkt from every entry definition that references it and
                    // returns the value ExecuteSql reports.
                    result = uow.Repository<ChecklistDefinition>().ExecuteSql("UPDATE CHECKLIST_ENTRY_DEFINITIONS SET CAT_KONTROLLPUNKTE_ID = NULL WHERE CAT_KONTROLLPUNKTE_ID = @p0;", kontrollpunktId);
                }
            }

            return result;
        }

        private ChecklistDefinition BuildTree(ChecklistDefinition checklist)
        {
            if (checklist != null)
            {
                // Sortieren der Spalten ...
                checklist.Columns = checklist.Columns.OrderBy(col => col.Pos).ToList();
                // Es gibt keine Möglichkeit auf direktem Weg die Ebenen direkt zuzurodnen, daher ein Hack:
                foreach (ChecklistEntryDefintion rootEntry in checklist.Entries.Where(ent => ent.ParentEntry == null))
                {
                    // Expects Columns and Entries to be non-null; each entry without a parent
                    // becomes a root of EntryTree.
                    RekuLoadDefinition(rootEntry, checklist.Entries);
                    checklist.EntryTree.Add(rootEntry);
                }
            }

            return checklist;
        }

        /// <summary>
        /// Copies Cells and KontrollPunktTyp from the entry with the same Id in the flat list, then
        /// recurses depth-first into the children whose ParentEntry.Id matches. For example, with
        /// root A, B under A and C under B, C is added to B.Children first, then B to A.Children,
        /// and finally A to EntryTree.
        /// </summary>
        private static void RekuLoadDefinition(ChecklistEntryDefintion parentEntry, ICollection<ChecklistEntryDefintion> entryList)
        {
                // Assumes parentEntry's Id is present in entryList; a missing Id leaves
                // parentEntryDef null and the next line throws.
                ChecklistEntryDefintion parentEntryDef = entryList.FirstOrDefault(ent => ent.Id == parentEntry.Id);

                parentEntry.Cells = parentEntryDef.Cells;
                parentEntry.KontrollPunktTyp = parentEntryDef.KontrollPunktTyp;

                foreach (ChecklistEntryDefintion child in entryList.Where(ent => ent.ParentEntry != null && ent.ParentEntry.Id == parentEntry.Id))
                {
                    RekuLoadDefinition(child, entryList);
                    parentEntry.Children.Add(child);
                }
        }
    }
}
