/*
 * Stores BezugsQuelle rows through iBatis statements and replaces a domain object's set of supply
 * sources through a link table that the caller names. FindById reads the row and then loads the
 * BezugsQuellenArt catalog entry through LoadAndAssignMember from RepositoryBase, driven by
 * memberLoadOptions. StoreAndAssociateWithDomainObject calls Delete, Store and DomainTypeHelper's
 * association methods in a fixed order. The list, state and bulk-delete members of
 * IBasicRepository throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;


namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IBezugsquellenRepository))]
    public class BezugsquellenRepostioryIBatis : RepositoryBase, IBezugsquellenRepository, IBasicRepository<BezugsQuelle> {
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;

        [ImportingConstructor]
        public BezugsquellenRepostioryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, DomainTypeHelper domainTypeHelper, ICatalogEntryRepository catalogEntryRepository, IDataBaseProfileManager dataBaseProfileManager) : base(dataBaseProfileManager) {
            this.domainTypeHelper = domainTypeHelper;
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.catalogEntryRepository = catalogEntryRepository;
        }

        /// <summary>
        /// A null or empty id returns null without a query. When no options are passed, a
        /// MemberLoadOptions built with true is used.
        /// </summary>
        public BezugsQuelle FindById(string id, MemberLoadOptions<BezugsQuelle> memberLoadOptions = null) {
            if (!string.IsNullOrEmpty (id)) {
				IDictionary<string, object> queryParams = new Dictionary<string, object>();
				queryParams.Add("id", id);
				BezugsQuelle bq = iBatisMappingService.Mapper.QueryForObject<BezugsQuelle> ("getAllBezugsQuellen",queryParams);

                if (memberLoadOptions == null) {
                    memberLoadOptions = new MemberLoadOptions<BezugsQuelle>(true);
                }

                if (bq != null) {
                    //Bezugsquellenart
                    this.LoadAndAssignMember<BezugsQuelle, BezugsquellenArtenCatalogEntry>(bq, b => b.BezugsQuellenArt, memberLoadOptions, () => {
                        // The catalog entry is fetched again by the Id the mapper put on
                        // BezugsQuellenArt. If that member is null, FindById is called with null.
                        return catalogEntryRepository.FindById<BezugsquellenArtenCatalogEntry>(bq.BezugsQuellenArt != null ? bq.BezugsQuellenArt.Id : null);
                    });
                }

				return bq;
			}

			return null;
		}

		/// <summary>
		/// Uses the same rule as the other repositories: an empty Id means insert with new
		/// timestamps and a new guid, anything else means update with a new UpdatedOn.
		/// </summary>
		public void Store(BezugsQuelle bezugsquelle) {
			if (string.IsNullOrEmpty (bezugsquelle.Id)) {
				bezugsquelle.CreatedOn = DateTime.Now;
				bezugsquelle.UpdatedOn = DateTime.Now;
				bezugsquelle.Id = guidService.GenerateNormalizedGuid ();
                iBatisMappingService.Mapper.Insert("insertBezugsQuelle", bezugsquelle);
			} else {
				bezugsquelle.UpdatedOn = DateTime.Now;
				iBatisMappingService.Mapper.Update ("updateBezugsQuelle", bezugsquelle);
			}
		}

		/// <summary>
		/// Replaces all supply sources of domainObject. The previously linked sources that are not in
		/// the new list are deleted first, then the link rows, then the new list is stored and linked. A null list, a null
		/// owner or an owner without an Id makes this do nothing.
		/// </summary>
		public void StoreAndAssociateWithDomainObject(IList<BezugsQuelle> bezugsquellen, DomainType domainObject, string joinTableName, string domainTypeFieldName) {
			if (bezugsquellen != null && domainObject != null && !string.IsNullOrEmpty(domainObject.Id)) {
				// This must run before the link rows are deleted, because it finds the old source
				// ids by reading that link table. Sources are matched by Id, so new entries with
				// no Id yet never keep an old row alive.
				domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject (domainObject, joinTableName, domainTypeFieldName, "BEZUGSQUELLEN_ID", i => {
					if (!bezugsquellen.Any (b => b.Id == i)) {
						this.Delete (new BezugsQuelle() { Id = i });
					}
				});

				domainTypeHelper.DeleteAllAssociationsForDomainObject (domainObject, joinTableName, domainTypeFieldName);

				// Storing comes before linking because CreateMultipleDomainObjectAssociations
				// throws for any entry without an Id, and Store gives new entries their guid.
				foreach (BezugsQuelle bq in bezugsquellen) {
					this.Store (bq);
				}

				// deleteOldAssociations keeps its default of true here, so the link rows for
				// domainObject are cleared once more before the inserts.
				domainTypeHelper.CreateMultipleDomainObjectAssociations (domainObject, new List<DomainType> (bezugsquellen),
				                                                         joinTableName, domainTypeFieldName, "BEZUGSQUELLEN_ID");
			}
		}

		/// <summary>
		/// Removes only the source row. Link rows are not touched here;
		/// StoreAndAssociateWithDomainObject removes them in a separate step.
		/// </summary>
		public void Delete(BezugsQuelle bezugsquelle)
		{
			if (bezugsquelle == null)
				return;
            iBatisMappingService.Mapper.Delete("deleteBezugsQuelle", bezugsquelle);
		}

		/// <summary>
		/// This and the members below throw NotImplementedException on any call.
		/// </summary>
		public void DeleteAll() {
			throw new NotImplementedException ();
		}

		public IList<BezugsQuelle> ListAll() {
			throw new NotImplementedException ();
		}

		public IList<BezugsQuelle> ListByState(MutableState state)
		{
			throw new NotImplementedException ();
		}

		public IList<BezugsQuelle> ListByState(MutableState[] states)
		{
			throw new NotImplementedException ();
		}

		public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
		{
			throw new NotImplementedException ();
		}

		public void SetState(BezugsQuelle obj, MutableState state, string stateText = null)
		{
			throw new NotImplementedException ();
		}

	}
}
