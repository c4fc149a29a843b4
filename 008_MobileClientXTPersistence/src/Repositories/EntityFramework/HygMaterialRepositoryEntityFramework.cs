/*
 * Reads, deletes and re-associates HygMaterial rows, and each call opens its own unit of work on a
 * new data context. FindById and ListAll both go through InternalFind. InternalFind eager-loads
 * Material and Tierart when the load options allow, then applies an optional filter.
 * StoreAndAssociateWithDomainObject replaces the whole set of materials linked to one domain
 * object through a join table. It uses DomainTypeHelper for the join rows and Delete and Store for
 * the materials themselves. Bulk deletion and deletion by date throw NotSupportedException.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain.Catalogs;
using NLog;


#endregion

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    [Export(typeof (IHygMaterialRepository))]
    public partial class HygMaterialRepositoryEntityFramework : RepositoryBase, IHygMaterialRepository
    {

        #region Fields

        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IORMappingService orMappingService;
		private readonly DomainTypeHelper domainTypeHelper;

		#endregion

        #region Constructors

        [ImportingConstructor]
        public HygMaterialRepositoryEntityFramework(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper, IDataBaseProfileManager dataBaseProfileManager) : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds and runs one query per call, and a null filter returns every row; for example,
        /// FindById("A1") passes hygm =&gt; hygm.Id == "A1" and gets back a list holding the
        /// matching row or an empty list.
        /// </summary>
        private List<HygMaterial> InternalFind(System.Linq.Expressions.Expression<Func<HygMaterial, bool>> filterExpression, MemberLoadOptions<HygMaterial> memberLoadOptions = null)
		{
			using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
			{
                // A null argument becomes options built with true, while ListAll passes options
                // from the parameterless constructor, so the two paths may load different members.
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<HygMaterial>(true);
                }

                var query = unitOfWork.Repository<HygMaterial>().Query();
			    if (this.CanLoadMember<HygMaterial, HygMaterialCatalogEntry>(hygm => hygm.Material, memberLoadOptions))
			    {
                    query = query.Include(hygm => hygm.Material);
			    }
                if (this.CanLoadMember<HygMaterial, HygTierartCatalogEntry>(hygm => hygm.Tierart, memberLoadOptions))
                {
                    query = query.Include(hygm => hygm.Tierart);
                }
                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }

                // ToList runs the query while the unit of work is still open, before its context
                // is disposed.
                return query.Get().ToList();
            }
		}

        public IList<HygMaterial> ListAll()
		{
            return this.InternalFind(null, new MemberLoadOptions<HygMaterial>());
		}

        #endregion

        public HygMaterial FindById(string id, MemberLoadOptions<HygMaterial> memberLoadOptions = null)
		{
			// Null and empty ids are both rejected, and an id with no row gives null from
			// FirstOrDefault.
			if (string.IsNullOrEmpty(id))
			{
				throw new NoNullAllowedException("Id is not defined!");
			}
			return InternalFind(hygm => hygm.Id == id, memberLoadOptions).FirstOrDefault();
		}

        public void StoreAndAssociateWithDomainObject(IList<HygMaterial> hygMaterialien, DomainType domainObject, string joinTableName, string domainTypeFieldName)
		{
			// A null list, or a domain object with no Id, makes the call a no-op, so nothing is
			// deleted either.
			if (hygMaterialien == null || domainObject == null || string.IsNullOrEmpty(domainObject.Id))
			{
				return;
			}
			// The order matters: the materials now linked are deleted first, each passed as a new
			// object carrying only its id, then the join rows are cleared, and then the new list
			// is stored and linked; an empty list therefore leaves the domain object with no
			// materials.
			domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(domainObject, joinTableName, domainTypeFieldName, "HYG_MATERIAL_ID", (id) => Delete(new HygMaterial() { Id = id }));
			domainTypeHelper.DeleteAllAssociationsForDomainObject(domainObject, joinTableName, domainTypeFieldName);
			foreach (var hygMaterial in hygMaterialien)
			{
				Store(hygMaterial);
			}
			domainTypeHelper.CreateMultipleDomainObjectAssociations(domainObject, new List<DomainType>(hygMaterialien), joinTableName, domainTypeFieldName, "HYG_MATERIAL_ID", true);
		}

        public void Delete(HygMaterial hygm)
		{
			if (hygm == null || string.IsNullOrEmpty(hygm.Id))
			{
				throw new NoNullAllowedException("Null Value for HygMaterial or its ID is not allowed");
			}
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                // Deletion runs a stored procedure with the id bound as its single parameter,
                // rather than going through a tracked entity.
                unitOfWork.Repository<HygMaterial>().ExecuteSql("EXECUTE PROCEDURE DELETE_HYGMAT_BY_ID @p0;", hygm.Id);
            }
        }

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
