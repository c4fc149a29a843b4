/*
 * Reads and deletes checklist results through Entity Framework. Each call opens its own unit of
 * work on a fresh data context from the OR mapping service. Queries go through InternalFind, which
 * picks the related members to eager-load from MemberLoadOptions. When it loads anything, it also
 * replaces each result's checklist definition with one fetched from the definition repository.
 * Deletes run one stored-procedure call per result, so DeleteByKontrolle lists a Kontrolle's
 * results without related members and deletes them one at a time. Null or empty ids are rejected
 * with NoNullAllowedException before the database is touched.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using NLog;


namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof(IChecklistResultRepository))]
    public partial class ChecklistResultRepositoryEntityFramework : RepositoryBase, IChecklistResultRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly IORMappingService orMappingService;
        private readonly IChecklistDefinitionRepository checklistDefinitionRepository;

        [ImportingConstructor]
        public ChecklistResultRepositoryEntityFramework(IORMappingService orMappingService, IChecklistDefinitionRepository checklistDefinitionRepository, IDataBaseProfileManager dataBaseProfileManager) : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.checklistDefinitionRepository = checklistDefinitionRepository;
        }

        public List<ChecklistResult> ListByKontrolleId(string kontrolleId)
        {
            if (string.IsNullOrEmpty(kontrolleId))
            {
                throw new NoNullAllowedException("kontrolleId is not defined!");
            }
            // No load options are passed, so InternalFind falls back to its default
            // MemberLoadOptions(true) and includes the related members.
            return InternalFind((cr) => cr.KontrolleId == kontrolleId);
        }

        public void DeleteByKontrolle(string kontrolleId, List<ChecklistResult> excludeList = null)
        {
            if (string.IsNullOrEmpty(kontrolleId))
            {
                throw new NoNullAllowedException("kontrolleId is not defined!");
            }
            // MemberLoadOptions(false) is enough here because Delete only reads the Id of each
            // result. The list is built by InternalFind before the loop starts.
            foreach (ChecklistResult checklistResult in InternalFind((cr) => cr.KontrolleId == kontrolleId, new MemberLoadOptions<ChecklistResult>(false)))
            {
                // Results that are Equals to any item in excludeList are kept. With a null
                // excludeList, every result of the Kontrolle is deleted.
                if (excludeList != null && excludeList.Any(cr => cr.Equals(checklistResult)))
                {
                    continue;
                }
                // Each Delete opens its own unit of work and makes one procedure call, so n
                // results cost n separate database calls.
                Delete(checklistResult);
            }

        }

        public IList<ChecklistResult> ListAll()
        {
            return InternalFind(memberLoadOptions: new MemberLoadOptions<ChecklistResult>(false));
        }

        public ChecklistResult FindById(string id, MemberLoadOptions<ChecklistResult> memberLoadOptions = null)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Id is not defined!");
            }
            // No options reach InternalFind, so the default MemberLoadOptions(true) loading
            // applies. Returns the first match, or null when no result has this id.
            return this.InternalFind((cr) => cr.Id == id).FirstOrDefault();
        }

        public void Delete(ChecklistResult cr)
        {
            if (cr == null || string.IsNullOrEmpty(cr.Id))
            {
                throw new NoNullAllowedException("Null Value for ChecklistResult or its ID is not allowed");
            }
            using (var context = new Persistence.EntityFramework.UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // The database procedure DELETE_CHRESULTS does the deleting and receives the
                // result id as @p0. No entity is attached, and the unit of work is disposed right
                // after the call.
                context.Repository<ChecklistResult>().ExecuteSql("EXECUTE PROCEDURE DELETE_CHRESULTS @p0;", cr.Id);
            }
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds one query in a fresh unit of work, adds Include paths according to
        /// memberLoadOptions and then applies the optional filter. The list is produced before the
        /// context is disposed.
        /// </summary>
        private List<ChecklistResult> InternalFind(System.Linq.Expressions.Expression<Func<ChecklistResult, bool>> filterExpression = null, MemberLoadOptions<ChecklistResult> memberLoadOptions = null)
        {
            List<ChecklistResult> result = null;
            using (var context = new Persistence.EntityFramework.UnitOfWork(orMappingService.GetNewDataContext()))
            {
                if (memberLoadOptions == null)
                {
                    // Null options become MemberLoadOptions(true); the callers that pass no
                    // options rely on this.
                    memberLoadOptions = new MemberLoadOptions<ChecklistResult>(true);
                }
                var query = context.Repository<ChecklistResult>().Query();
                if (CanLoadMember((cd) => cd.ChecklistDefinition, memberLoadOptions))
                {
                    query = query.Include(cd => cd.ChecklistDefinition);
                }
                if (CanLoadMember((cd) => cd.ResultEntries, memberLoadOptions))
                {
                    query = query.Include(cd => cd.ResultEntries);
                }
                // The deeper paths below ResultEntries are included only when LoadAnything is set,
                // separately from the two CanLoadMember checks above.
                if (memberLoadOptions.LoadAnything)
                {//load "ResultCells","ChecklistEntryDefintion" and "ChecklistEntryDefintion.KontrollPunktTyp"
                    query = query.Include(cd => cd.ResultEntries.Select(e => e.ResultCells));
                    query = query.Include(cd => cd.ResultEntries.Select(e => e.ChecklistEntryDefintion));
                    query = query.Include(cd => cd.ResultEntries.Select(e => e.ChecklistEntryDefintion.KontrollPunktTyp));
                }


                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }

                // ToList runs the query here, while the unit of work is still open.
                result = query.Get().ToList();
                if (memberLoadOptions.LoadAnything)
                {
                    foreach (ChecklistResult checklistResult in result)
                    {
                        if (CanLoadMember((cd) => cd.ChecklistDefinition, memberLoadOptions))
                        {
                            // The included ChecklistDefinition is replaced by the repository's
                            // copy with the same Id. This needs the definition to have been
                            // loaded, because a null ChecklistDefinition would throw here.
                            checklistResult.ChecklistDefinition = checklistDefinitionRepository.FindById(checklistResult.ChecklistDefinition.Id);
                        }
                    }
                }
            }
            return result;
        }
    }
}
