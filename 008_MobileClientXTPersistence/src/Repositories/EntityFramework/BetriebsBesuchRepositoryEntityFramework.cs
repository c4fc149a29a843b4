/*
 * Loads, deletes and changes the state of BetriebsBesuch records, opening a fresh unit of work on
 * a new data context from the OR mapping service for each call. Every query method runs through
 * InternalFind. It eagerly includes the Taetigkeit links, the Account and the Betrieb, and applies
 * an optional filter. For each result it then swaps the Account for the one from the account
 * repository and, on request, resolves each link's TaetigkeitBase through the injected repository
 * that supports the link's class name. Deletion runs a database procedure, and state changes are
 * handed to the DomainTypeHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof(IBetriebsBesuchRepository))]
    public partial class BetriebsBesuchRepositoryEntityFramework : IBetriebsBesuchRepository
    {
        #region attributes

        private readonly IORMappingService orMappingService;
        /// <summary>
        /// Supplied through MEF ImportMany; LoadAssociatedTaetigkeitList searches it by each
        /// repository's supported type name.
        /// </summary>
        private readonly IEnumerable<INonGenericBasicRepository> nonGenericBasicRepositories;
        private readonly IAccountRepository accountRepository;
        private readonly DomainTypeHelper domainTypeHelper;

        #endregion

        [ImportingConstructor]
        public BetriebsBesuchRepositoryEntityFramework(IORMappingService orMappingService, [ImportMany(typeof(INonGenericBasicRepository))] IEnumerable<INonGenericBasicRepository> nonGenericBasicRepositories, IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper)
        {
            this.orMappingService = orMappingService;
            this.nonGenericBasicRepositories = nonGenericBasicRepositories;
            this.accountRepository = accountRepository;
            this.domainTypeHelper = domainTypeHelper;
        }

        public IList<BetriebsBesuch> ListAll()
        {
            // A null filter returns every record, and false leaves the included link rows as the
            // query returned them, without resolving their TaetigkeitBase.
            return InternalFind(null, false);
        }

        public IList<BetriebsBesuch> ListByState(MutableState state)
        {
            // Both sides are cast to int, so the enum is compared by numeric value; Taetigkeiten
            // are not resolved here.
            return InternalFind(f => ((int)f.State == (int)state), false);
        }

        public IList<BetriebsBesuch> ListByState(MutableState[] states)
        {
            // The default arguments resolve each Taetigkeit and ask for its details too, which
            // makes this heavier than the single-state overload.
            return InternalFind(f => states.Any(s => (int)s == (int)f.State));
        }

        /// <summary>
        ///     Einen Betriebsbesuch mit der gegebenen ID anhand des Datenbankobjektes suchen und laden
        /// </summary>
        /// <param name="id">ID des zu suchenden Betriebsbesuches</param>
        public BetriebsBesuch FindById(string id, MemberLoadOptions<BetriebsBesuch> memberLoadOptions = null)
        {
            // Null and empty ids both throw rather than returning null.
            if (String.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Id can't be null for BetriebsBesuch search");
            }

            // Yields null when no record matches the id.
            return
                InternalFind(f => f.Id == id)
                    .FirstOrDefault();
        }

        /// <summary>
        ///     Sucht Betriebsbesuche anhand der übergebenen Lambda-Expression. Zusätzlich können die Untertypen des BetriebsBesuch
        ///     geladen werden.
        /// </summary>
        /// <param name="filterExpression">Filter-Expression</param>
        /// <param name="loadTaetigkeiten">sollen die Tätigkeiten dieses Untertypes geladen werden?</param>
        /// <param name="loadTaetigkeitenDeatails">sollen die Untertypen der Tätigkeiten geladen werden?</param>
        /// <returns>Liste</returns>
        private List<BetriebsBesuch> InternalFind(Expression<Func<BetriebsBesuch, bool>> filterExpression, bool loadTaetigkeiten = true, bool loadTaetigkeitenDeatails = true)
        {
            List<BetriebsBesuch> betriebsBesuchList;

            // The context is disposed when the using block ends, so the Taetigkeit resolution and
            // Account reload are done inside it.
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                var query = unitOfWork.Repository<BetriebsBesuch>().Query()
                    .Include(betriebsBesuch => betriebsBesuch.TaetigkeitList)
                    .Include(betriebsBesuch => betriebsBesuch.Account)
                    .Include(betriebsBesuch => betriebsBesuch.Betrieb);

                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }

                // ToList materializes the results first, so the loop below only changes in-memory
                // entities.
                betriebsBesuchList = query.Get().ToList();

                foreach (BetriebsBesuch betriebsBesuch in betriebsBesuchList)
                {
                    if (loadTaetigkeiten)
                    {
                        // Replaces the list with only the links whose Taetigkeit could be loaded,
                        // so unresolved links vanish from the returned entity.
                        betriebsBesuch.TaetigkeitList = LoadAssociatedTaetigkeitList(betriebsBesuch, loadTaetigkeitenDeatails);
                    }

                    // Reads Account.Id, so a result without an included Account would throw here.
                    betriebsBesuch.Account = this.accountRepository.FindById(betriebsBesuch.Account.Id);
                }

            }

            return betriebsBesuchList;
        }

        /// <summary>
        /// Lade die Betriebsbesuche für die entsprechenden "States", aber ohne alle Details der Tätigkeiten zu laden
        /// </summary>
        /// <param name="states">Zu ladenden Zustände der Betriebsbesuche</param>
        /// <returns>Die zum Zustand passenden Betriebsbesuche</returns>
        public IList<BetriebsBesuch> ListByStateWithSimpleTaetigkeiten(MutableState[] states)
        {
            // Links are resolved, but false asks each Taetigkeit repository not to load its
            // members.
            return InternalFind(f => states.Any(s => (int)s == (int)f.State), true, false);
        }

        private List<BetriebsBesuchAssociatedTaetigkeit> LoadAssociatedTaetigkeitList(BetriebsBesuch bb, bool loadTaetigkeitenDeatails = false)
        {
            // A new list is built so that failed links can be left out without mutating the
            // collection being iterated.
            var loadedBbTaetigkeitList = new List<BetriebsBesuchAssociatedTaetigkeit>();

            foreach (BetriebsBesuchAssociatedTaetigkeit betriebsBesuchAssociatedTaetigkeit in bb.TaetigkeitList)
            {
                // Matching is by exact full type name; if several repositories support the same
                // type, the first in import order wins.
                INonGenericBasicRepository ngbr = nonGenericBasicRepositories.FirstOrDefault(ngr => String.Equals(ngr.SupportsType().FullName, betriebsBesuchAssociatedTaetigkeit.TaetigkeitClassName));

                if (ngbr == null)
                {
                    // A missing repository aborts the whole InternalFind call, unlike a missing
                    // record, which is only logged below.
                    throw new NotSupportedException("Could not find a repository for type: " + betriebsBesuchAssociatedTaetigkeit.TaetigkeitClassName);
                }

                // The as cast sends a null result and a result that is not a TaetigkeitBase to the
                // else branch alike.
                var taetigkeit = ngbr.FindByIdAndLoadMembers(betriebsBesuchAssociatedTaetigkeit.TaetigkeitId, loadTaetigkeitenDeatails) as TaetigkeitBase;

                if (taetigkeit != null)
                {
                    loadedBbTaetigkeitList.Add(betriebsBesuchAssociatedTaetigkeit);
                    betriebsBesuchAssociatedTaetigkeit.TaetigkeitBase = taetigkeit;
                }
                else
                {
                    // Logs the visit id, the Taetigkeit id and its class name, and carries on,
                    // dropping that link.
                    logger.Error("Tätigkeit für Betriebsbesuch mit ID {0} konnte nicht mehr geladen werden. Tätigkeit: {1}, {2}", bb.Id, betriebsBesuchAssociatedTaetigkeit.TaetigkeitId, betriebsBesuchAssociatedTaetigkeit.TaetigkeitClassName);
                }
            }

            return loadedBbTaetigkeitList;
        }

        /// <summary>
        ///     Betriebsbesuch und ggf. mit saemtlichen verknuepften Taetigkeiten löschen
        /// </summary>
        /// <param name="obj">Der Betriebsbesuch</param>
        public void Delete(BetriebsBesuch obj)
        {
            // Throws for a null object or a null or empty Id before any database work.
            if (obj == null || String.IsNullOrEmpty(obj.Id))
            {
                throw new NoNullAllowedException("Null Value for Betriebsbesuch or its ID is not allowed");
            }

            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // The id is passed to the procedure as the positional parameter @p0.
                unitOfWork.Repository<BetriebsBesuch>()
                    .ExecuteSql("EXECUTE PROCEDURE DELETE_BETRIEBS_BESUCH_BY_ID @p0;", new object[] { obj.Id });
            }
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            // Selects records last updated before date whose state has numeric value 3, without
            // resolving Taetigkeiten. Each is passed to Delete, so every record opens its own unit
            // of work.
            foreach (var beManagedBetriebsBesuch in InternalFind(e => e.UpdatedOn < date && (int)e.State == 3, false))
            {
                Delete(beManagedBetriebsBesuch);
            }
        }

        /// <summary>
        ///     den Betriebsbesuch und ggf alle daran gebundenen Tätigkeiten auf den übergebenen Zustand aktualisieren
        /// </summary>
        /// <param name="obj">BetriebsbesuchObjekt</param>
        /// <param name="state">Einen der möglichen Betriebsbesuch-Zustände</param>
        /// <param name="stateText">zusätzlicher Statustext</param>
        public void SetState(BetriebsBesuch obj, MutableState state, string stateText = null)
        {
            // Throws for a null object or a null or empty Id before any state is written.
            if (obj == null || String.IsNullOrEmpty(obj.Id))
            {
                throw new NoNullAllowedException("Null Value for Betriebsbesuch or its ID is not allowed");
            }

            // The helper receives the identifiers it needs as string constants along with the
            // object, state and optional text.
            domainTypeHelper.SetTransferableState("BETRIEBS_BESUCHE", obj, state, stateText, "ADDITIONAL_STATE_TEXT");
        }

        public List<BetriebsBesuch> ListByBetrieb(Betrieb betrieb)
        {
            // Only a null Id is rejected here; an empty string passes, unlike in FindById.
            if (betrieb == null || betrieb.Id == null)
            {
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");
            }

            // Loads full Taetigkeit details for every visit of the Betrieb.
            return
                InternalFind(f => f.Betrieb.Id == betrieb.Id);
        }

        public List<BetriebsBesuch> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            if (betrieb == null || betrieb.Id == null)
            {
                throw new NoNullAllowedException("Betrieb or Betrieb ID can't be null");
            }

            // Checked after the Betrieb, so a null Betrieb is reported first.
            if (states == null)
            {
                throw new NoNullAllowedException("no state or states defined!");        
            }

            // A record must match both the Betrieb id and one of the given states.
            return InternalFind(f => f.Betrieb.Id == betrieb.Id && states.Any(s=>(int)s == (int)f.State));
        }

        public BetriebsBesuch FindByTaetigkeitBase(TaetigkeitBase taetigkeitBase, bool loadTaetigkeiten = true)
        {
            if (taetigkeitBase == null || taetigkeitBase.Id == null)
            {
                throw new NoNullAllowedException("taetigkeitBase or taetigkeitBase ID can't be null");
            }

            // Only TaetigkeitId is compared, not the class name; if several visits link the id,
            // the first returned is used. loadTaetigkeiten is passed through, and details default
            // to true.
            return InternalFind(f => f.TaetigkeitList.Any(t => t.TaetigkeitId == taetigkeitBase.Id), loadTaetigkeiten).FirstOrDefault();
        }

        #region logger

        /// <summary>
        /// Shared static logger, written to when a linked Taetigkeit cannot be loaded.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
