/*
 * Stores and reads WeitereTaetigkeit entities through short-lived units of work, each built from a
 * fresh data context. Queries go through InternalFind, which adds navigation includes according to
 * member load options, runs the optional filter, and then fills the Account and AttachedDocuments
 * members from other repositories. Deletion removes attached documents and files before the entity
 * row is deleted by a stored procedure. State changes go through the domain type helper under the
 * table name set in the constructor, and a move to TRANSMITTED also writes a history entry. The
 * class is exported under both the typed and the non-generic repository interfaces.
 */
namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.External;
    using MobileClientXT.Persistence.DBProfile;
    using MobileClientXT.Persistence.EntityFramework;
    using MobileClientXT.Persistence.Repositories.Ibatis;
    using MobileClientXT.Persistence.Services;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;

    [Export(typeof(INonGenericBasicRepository))]
    [Export(typeof(IWeitereTaetigkeitRepository))]
    public partial class WeitereTaetigkeitRepositoryEntityFramework : RepositoryBase, IWeitereTaetigkeitRepository, INonGenericBasicRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IORMappingService orMappingService;
        private readonly IAccountRepository accountRepository;

        private readonly IAttachedDocumentRepository attachedDocumentRepository;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

        /// <summary>
        /// MEF calls this constructor and supplies every dependency; the base class receives the
        /// database profile manager.
        /// </summary>
        [ImportingConstructor]
        public WeitereTaetigkeitRepositoryEntityFramework(IORMappingService orMappingService,
            DomainTypeHelper domainTypeHelper, IAttachedDocumentRepository attachedDocumentRepository,
            IAccountRepository accountRepository, IDataBaseProfileManager dataBaseProfileManager,
            IAttachedFileRepository attachedFileRepository,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository) : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.accountRepository = accountRepository;
            this.attachedDocumentRepository = attachedDocumentRepository;
            this.attachedFileRepository = attachedFileRepository;
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;
            // BaseTableName is the table key that SetState and GetTaetigkeitInfo pass on to the
            // helpers, so it must be set before either one is called.
            BaseTableName = "WEITERE_TAETIGKEITEN";
        }

        /// <summary>
        /// Shared query path for all List and Find methods; it returns a materialized list, which
        /// is empty when nothing matches.
        /// </summary>
        private List<WeitereTaetigkeit> InternalFind(Expression<Func<WeitereTaetigkeit, bool>> filterExpression,
            MemberLoadOptions<WeitereTaetigkeit> memberLoadOptions = null)
        {
            List<WeitereTaetigkeit> pagedList;

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // A null options object means load everything, so callers such as FindById without
                // options get fully populated entities.
                if (memberLoadOptions == null) memberLoadOptions = new MemberLoadOptions<WeitereTaetigkeit>(true);

                var repositoryQuery = uow.Repository<WeitereTaetigkeit>().Query();

                // Each navigation is included only if the options allow it, so callers that pass
                // false get bare entities and a lighter query.
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Account, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Account);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Betrieb, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Betrieb);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.BetriebsPersonalList, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.BetriebsPersonalList);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Merkblaetter, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Merkblaetter);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.WeitereTaetigkeitArt, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.WeitereTaetigkeitArt);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.BehoerdenPersonalList, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.BehoerdenPersonalList);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Verantwortlicher, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Verantwortlicher);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Anwesender, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Anwesender);
                if (CanLoadMember((WeitereTaetigkeit wt) => wt.Betriebsart, memberLoadOptions))
                    repositoryQuery = repositoryQuery.Include((WeitereTaetigkeit wt) => wt.Betriebsart);

                // A null filter leaves the query unrestricted, which is how ListAll gets every
                // row.
                if (filterExpression != null) repositoryQuery = repositoryQuery.Filter(filterExpression);
                pagedList = repositoryQuery.Get().ToList();

                // Post-processing runs only when the options allow loading anything, and it runs
                // while the unit of work is still open.
                if (memberLoadOptions.LoadAnything)
                    foreach (var weitereTaetigkeit in pagedList)
                    {
                        // When an Account reference is present, it is replaced through the account
                        // repository by its Id, so the entity carries that repository's version of
                        // the account.
                        if (weitereTaetigkeit.Account != null)
                            LoadAndAssignMember(weitereTaetigkeit, (WeitereTaetigkeit wt) => wt.Account, memberLoadOptions,
                                () => accountRepository.FindById(weitereTaetigkeit.Account.Id));

                        // Attached documents come from a separate repository keyed by the entity
                        // Id and are assigned whether or not the options mention them.
                        weitereTaetigkeit.AttachedDocuments =
                            attachedDocumentRepository.FindByOwner(weitereTaetigkeit.Id);
                    }
            }
            return pagedList;
        }

        public IList<WeitereTaetigkeit> ListByBetrieb(Betrieb betrieb)
        {
            if (betrieb == null || betrieb.Id == null)
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");

            // Member loading is turned off, so only the filtered entities come back, without
            // includes, Account reload or documents.
            return
                InternalFind(f => (f.Betrieb.Id == betrieb.Id), new MemberLoadOptions<WeitereTaetigkeit>(loadAllMembers: false));
        }

        public IList<WeitereTaetigkeit> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            if (betrieb == null || betrieb.Id == null)
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");

            // Uses the states that count as valid for the Betrieb details view, loads all members,
            // and sorts the newest StartTime first.
            return ListByBetriebAndState(betrieb, Transferable.GetValidStatesForBetriebsDetails()).OrderByDescending(
                wt => wt.StartTime).ToList();
        }

        public void Delete(WeitereTaetigkeit wt)
        {
            if (wt == null || string.IsNullOrEmpty(wt.Id))
                throw new NoNullAllowedException("Null Value for WeitereTaetigkeit or its ID is not allowed");

            // Dependent rows are removed before the entity itself, and attached documents are
            // always keyed by the internal Id.
            attachedDocumentRepository.DeleteByOwner(wt.Id);
            // Attached files are keyed by ExternalId when the entity has one. Without one, they
            // are deleted by Id only if ExistsExternalId reports false for that Id; otherwise no
            // files are deleted here.
            if (wt.ExternalId != null)
            {
                attachedFileRepository.DeleteByOwner(wt.ExternalId);
            }
            else if (!ExistsExternalId(wt.Id))
            {
                attachedFileRepository.DeleteByOwner(wt.Id);
            }

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // The row is removed by a stored procedure that receives the Id as parameter @p0,
                // not by the change tracker.
                uow.Repository<WeitereTaetigkeit>()
                    .ExecuteSql("EXECUTE PROCEDURE DELETE_WT_BY_ID @p0;", wt.Id);
            }
        }

        public void DeleteAll()
        {
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            // The date bound is strict: for a date D, an entity updated exactly at D stays. Only
            // TRANSMITTED entities qualify, and they are loaded without members because Delete
            // needs only Id and ExternalId.
            var wts =
                InternalFind(
                    e =>
                        e.UpdatedOn < date &&
                        e.State == MutableState.TRANSMITTED,
                    memberLoadOptions: new MemberLoadOptions<WeitereTaetigkeit>(false));

            foreach (var weitereTaetigkeit in wts)
            {
                // Each entity is deleted first, and the optional callback then gets the already
                // deleted entity to clear its associations.
                Delete(weitereTaetigkeit);
                removeAssociations?.Invoke(weitereTaetigkeit);
            }
        }

        public void SetState(WeitereTaetigkeit obj, MutableState state, string stateText = null)
        {
            // The helper gets the table name so it can write the state for this entity type.
            domainTypeHelper.SetTransferableState(BaseTableName, obj, state, stateText);

            // Only a move to TRANSMITTED records history; any other state writes nothing more.
            if (state == MutableState.TRANSMITTED)
            {
                CreateTaetigkeitHistory(obj);
            }
        }

        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            if (betrieb == null || betrieb.Id == null)
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");

            // Without a state, every entity of the Betrieb is deleted. With a state, the state is
            // compared as an int.
            Expression<Func<WeitereTaetigkeit, bool>> expression = f => f.Betrieb.Id == betrieb.Id;

            if (state != null)
            {
                expression = f => f.Betrieb.Id == betrieb.Id && (int) f.State == (int) state;
            }

            var taetigkeiten =
                InternalFind(
                    expression,
                    new MemberLoadOptions<WeitereTaetigkeit>(false));

            // Each match goes through Delete, so its documents and files are removed along with
            // it.
            foreach (var aP in taetigkeiten)
            {
                Delete(aP);
            }
        }

        public IList<WeitereTaetigkeit> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            if (betrieb == null || betrieb.Id == null)
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");

            // An empty array is allowed and matches nothing, since Any over no elements is false;
            // only null is rejected.
            if (states == null)
                throw new NoNullAllowedException("State have to be defined");

            // The states are compared as ints inside the query, and no options are passed, so all
            // members load.
            return InternalFind(e => (e.Betrieb.Id == betrieb.Id) && states.Any(s => (int) s == (int) e.State));
        }

        public void CreateTaetigkeitHistory(WeitereTaetigkeit taetigkeit)
        {
            // History is stored with TaetigkeitType.ltWeitere, which marks the entry as coming
            // from this entity type.
            taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(taetigkeit, TaetigkeitType.ltWeitere);
        }

        public int CountOpen()
        {
            return InternalCount(wt => (wt.State == MutableState.OPEN));
        }

        public int CountTransmitted()
        {
            return InternalCount(wt => (wt.State == MutableState.TRANSMITTED));
        }

        /// <summary>
        /// Unfinished means any of four states: OPEN, OPEN_COPY, SHARED or SHARED_COPY. TRANSMITTED
        /// and other states are left out.
        /// </summary>
        public int CountUnfinished()
        {
            return
                InternalCount(
                    wt =>
                        (wt.State == MutableState.OPEN_COPY ||
                         wt.State == MutableState.OPEN ||
                         wt.State == MutableState.SHARED ||
                         wt.State == MutableState.SHARED_COPY));
        }

        /// <summary>
        /// Counting runs as a filtered Count on the repository in its own unit of work, without
        /// loading any entities.
        /// </summary>
        private int InternalCount(Expression<Func<WeitereTaetigkeit, bool>> filterExpression)
        {
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                return uow.Repository<WeitereTaetigkeit>().Count(filterExpression);
            }
        }


        public IList<WeitereTaetigkeit> ListAll()
        {
            // Passes no filter and turns member loading off, so every row comes back bare.
            return InternalFind(null, memberLoadOptions: new MemberLoadOptions<WeitereTaetigkeit>(false));
        }

        public IList<WeitereTaetigkeit> ListByState(MutableState state)
        {
            // The options are built with Betrieb added as an exclusive member, and the state is
            // compared as an int.
            return InternalFind(e => (int) e.State == (int) state,
                new MemberLoadOptions<WeitereTaetigkeit>().AddExclusiveMember(wt => wt.Betrieb));
        }

        public IList<WeitereTaetigkeit> ListByState(MutableState[] states)
        {
            if (states == null)
                throw new NoNullAllowedException("States have to be defined");

            // Same as the single-state overload, but it matches any state in the array; an empty
            // array returns an empty list.
            return InternalFind(e => states.Any(s => (int) s == (int) e.State),
                new MemberLoadOptions<WeitereTaetigkeit>().AddExclusiveMember(wt => wt.Betrieb));
        }

        public WeitereTaetigkeit FindById(string id, MemberLoadOptions<WeitereTaetigkeit> memberLoadOptions = null)
        {
            if (string.IsNullOrEmpty(id))
                throw new NoNullAllowedException("Id is not defined!");

            // Returns null when no row has this Id; null options mean all members are loaded.
            return InternalFind(e => (e.Id == id), memberLoadOptions).FirstOrDefault();
        }


        public DomainType FindByIdAndLoadMembers(string id, bool loadAll)
        {
            // This is the non-generic entry point: loadAll picks between full and bare loading,
            // and the result is typed as DomainType.
            return FindById(id, new MemberLoadOptions<WeitereTaetigkeit>(loadAll));
        }

        public Type SupportsType()
        {
            // Tells callers of the non-generic interface which domain type this repository
            // handles.
            return typeof(WeitereTaetigkeit);
        }

        public IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states)
        {
            if (betrieb == null || betrieb.Id == null)
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");

            if (states == null)
                throw new NoNullAllowedException("State have to be defined");

            // Uses the same filter as ListByBetriebAndState but with member loading off, and then
            // casts each entity to DomainType for the non-generic interface.
            var refIds = InternalFind(e => (e.Betrieb.Id == betrieb.Id) && states.Any(s => (int) s == (int) e.State),
                new MemberLoadOptions<WeitereTaetigkeit>(false));

            return refIds.Select(wt => (DomainType) wt).ToList();
        }

        public TaetigkeitInfo GetTaetigkeitInfo(string id)
        {
            // Reads the info from the table named in BaseTableName.
            return GetTaetigkeitInfoByTable(id, BaseTableName);
        }
    }
}
