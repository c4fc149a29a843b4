/*
 * Persists analysis orders through named mapper statements. Its central use is replacing the whole
 * set of orders linked to an owning domain object through a join table. FindById loads an order
 * and then resolves its three catalog references through the catalog repository, subject to the
 * member load options. Store chooses insert or update by whether Id is empty.
 * StoreAndAssociateWithDomainObject combines Delete, Store and DomainTypeHelper's join-table
 * operations in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IUntersuchungsAuftragRepository))]
    public class UntersuchungsAuftragRepositoryIBatis : RepositoryBase, IUntersuchungsAuftragRepository
    {
        #region dependency injection

        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;

        [ImportingConstructor]
        public UntersuchungsAuftragRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, DomainTypeHelper domainTypeHelper, ICatalogEntryRepository catalogEntryRepository, IDataBaseProfileManager dataBaseProfileManager)
            : base(dataBaseProfileManager)
        {
            this.domainTypeHelper = domainTypeHelper;
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.catalogEntryRepository = catalogEntryRepository;
        }

        #endregion

        public IList<UntersuchungsAuftrag> ListAll()
        {
            return null;
        }
        public IList<UntersuchungsAuftrag> ListByState(MutableState state)
        {
            return null;
        }
        public IList<UntersuchungsAuftrag> ListByState(MutableState[] states)
        {
            return null;
        }

        public UntersuchungsAuftrag FindById(string id, MemberLoadOptions<UntersuchungsAuftrag> memberLoadOptions = null)
        {
            // Both null and empty ids return null without querying.
            if (!String.IsNullOrEmpty(id))
            {
                var parameter = new Dictionary<string, object>();
                parameter.Add("id", id);

                var au = iBatisMappingService.Mapper.QueryForObject<UntersuchungsAuftrag>("getAllUntersuchungsAuftraege", parameter);

                if (au != null)
                {
                    // With no options given, the lookup defaults to loading every member (true).
                    if (memberLoadOptions == null)
                    {
                        memberLoadOptions = new MemberLoadOptions<UntersuchungsAuftrag>(true);
                    }
                    // Each loader reads the Id from the reference the mapper filled in and fetches
                    // the full catalog entry of the matching type. A missing reference passes a
                    // null id. Whether each loader actually runs is left to LoadAndAssignMember
                    // and the load options.
                    LoadAndAssignMember(au, o => o.Untersuchung, memberLoadOptions, () => catalogEntryRepository.FindById<UntersuchungsAuftragCatalogEntry>(au.Untersuchung != null ? au.Untersuchung.Id : null));
                    LoadAndAssignMember(au, o => o.Masseinheit, memberLoadOptions, () => catalogEntryRepository.FindById<EinheitenCatalogEntry>(au.Masseinheit != null ? au.Masseinheit.Id : null));
                    LoadAndAssignMember(au, o => o.BezugsMasseinheit, memberLoadOptions, () => catalogEntryRepository.FindById<BezugsMasseinheitCatalogEntry>(au.BezugsMasseinheit != null ? au.BezugsMasseinheit.Id : null));
                }

                return au;
            }

            return null;
        }

        public void Store(UntersuchungsAuftrag untersuchungsAuftrag)
        {
            if (String.IsNullOrEmpty(untersuchungsAuftrag.Id))
            {
                untersuchungsAuftrag.CreatedOn = DateTime.Now;
                untersuchungsAuftrag.UpdatedOn = DateTime.Now;
                // The generated Id is set before Insert because the whole object is the
                // statement's parameter. StoreAndAssociateWithDomainObject also relies on new
                // orders having an Id once Store returns.
                untersuchungsAuftrag.Id = guidService.GenerateNormalizedGuid();

                iBatisMappingService.Mapper.Insert("insertUntersuchungsAuftrag", untersuchungsAuftrag);
            }
            else
            {
                untersuchungsAuftrag.UpdatedOn = DateTime.Now;
                iBatisMappingService.Mapper.Update("updateUntersuchungsAuftrag", untersuchungsAuftrag);
            }
        }

        public void Delete(UntersuchungsAuftrag untersuchungsAuftrag)
        {
            // A null order is ignored instead of reaching the mapper.
            if (untersuchungsAuftrag == null)
            {
                return;
            }
            iBatisMappingService.Mapper.Delete("deleteUntersuchungsAuftrag", untersuchungsAuftrag);
        }

        public void DeleteAll()
        {
            throw new NotSupportedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotSupportedException();
        }

        public void SetState(UntersuchungsAuftrag obj, MutableState state, string stateText = null)
        {

        }

        public void StoreAndAssociateWithDomainObject(IList<UntersuchungsAuftrag> untersuchungsAuftraege, DomainType domainObject, string joinTableName, string domainTypeFieldName)
        {
            // The call does nothing unless the list and the owner are non-null and the owner has
            // an Id. Example: owner linked to A and B, list [B, C]. A is deleted, all join rows
            // are removed, B is updated, C is inserted with a new Id, and links to B and C are
            // created. An empty list deletes every linked order.
            if (untersuchungsAuftraege != null && domainObject != null && !String.IsNullOrEmpty(domainObject.Id))
            {
                // Existing linked orders that are not in the given list are deleted first, then
                // the join rows, then the given orders are stored and linked again, so the owner
                // ends up with exactly the passed list.
                domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(
                    domainObject, joinTableName, domainTypeFieldName,
                    "UNTERSUCHUNGSAUFTRAG_ID", i =>
                    {
                        // Matching is by Id only. New orders without an Id never match, so they
                        // cannot prevent a deletion.
                        if (!untersuchungsAuftraege.Any(u => u.Id == i))
                            Delete(new UntersuchungsAuftrag() {Id = i});
                    });

                domainTypeHelper.DeleteAllAssociationsForDomainObject(domainObject, joinTableName, domainTypeFieldName);

                foreach (var untersuchungsAuftrag in untersuchungsAuftraege)
                {
                    // Storing must come before creating associations, so that newly inserted
                    // orders already carry their generated Id when the links are written.
                    Store(untersuchungsAuftrag);
                }

                // The orders are copied into a List<DomainType> because the helper takes the base
                // type; the caller's list itself is not changed.
                domainTypeHelper.CreateMultipleDomainObjectAssociations(domainObject, new List<DomainType>(untersuchungsAuftraege), joinTableName, domainTypeFieldName, "UNTERSUCHUNGSAUFTRAG_ID");
            }
        }
    }
}
