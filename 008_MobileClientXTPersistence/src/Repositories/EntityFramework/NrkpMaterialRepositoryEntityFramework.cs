using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using NLog;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    /// <summary>
    /// Mapper für ein Repository der NRKP-Materialien, das die Schicht zwischen Datenbank und Modell darstellt
    /// </summary>
    [Export(typeof(INrkpMaterialRepository))]
    public partial class NrkpMaterialRepositoryEntityFramework : RepositoryBase, INrkpMaterialRepository
    {
        #region Fields
        
        /// <summary>
        /// Logger
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// IBatisNet ORMapper
        /// </summary>
        private readonly IORMappingService orMappingService;

        /// <summary>
        /// Hilfsklasse für DomainTypes
        /// </summary>
        private readonly DomainTypeHelper domainTypeHelper;

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="orMappingService">ORMapping Provider</param>
        /// <param name="domainTypeHelper">Hilfsklasse für DomainTypes</param>
        /// <param name="dataBaseProfileManager">data base manager</param>
        [ImportingConstructor]
        public NrkpMaterialRepositoryEntityFramework(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper, MobileClientXT.Persistence.DBProfile.IDataBaseProfileManager dataBaseProfileManager)
            : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Internal method to get a list of Nrkp materials. Has a search expression as parameter
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <param name="memberLoadOptions"></param>
        /// <returns></returns>
        private List<NrkpMaterial> InternalFind(Expression<Func<NrkpMaterial, bool>> filterExpression, MemberLoadOptions<NrkpMaterial> memberLoadOptions = null)
        {
            // Stays null only if the query throws, in which case nothing is returned.
            List<NrkpMaterial> nrkpMaterialList = null;

            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<NrkpMaterial>(true);
                }

                var query = unitOfWork.Repository<NrkpMaterial>().Query();

                //INCLUDE
                if (CanLoadMember<NrkpMaterial, NrkpMaterialCatalogEntry>(nrkpm => nrkpm.Material, memberLoadOptions))
                {
                    query = query.Include(nrkpm => nrkpm.Material);
                }

                if (CanLoadMember<NrkpMaterial, GebindeCatalogEntry>(nrkpm => nrkpm.Gebinde, memberLoadOptions))
                {
                    query = query.Include(nrkpm => nrkpm.Gebinde);
                }

                if (CanLoadMember<NrkpMaterial, EinheitenCatalogEntry>(nrkpm => nrkpm.MengenEinheit, memberLoadOptions))
                {
                    query = query.Include(nrkpm => nrkpm.MengenEinheit);
                }

                // A null filter returns every material.
                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression);
                }

                nrkpMaterialList = query.Get().ToList();
            }

            return nrkpMaterialList;
        }

        #endregion

        #region INkrkpMaterialRepository interface public Methods

        /// <summary>
        /// List all NRKP materials
        /// </summary>
        /// <returns>List with all existing NRKP materials</returns>
        public IList<NrkpMaterial> ListAll()
        {
            // Uses the parameterless options, unlike the history repository that passes false
            // explicitly.
            return InternalFind(null, new MemberLoadOptions<NrkpMaterial>());
        }

        /// <summary>
        ///     Find NrkpMaterial by its id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="memberLoadOptions"></param>
        /// <returns></returns>
        public NrkpMaterial FindById(string id, MemberLoadOptions<NrkpMaterial> memberLoadOptions = null)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Id is not defined!");
            }
            // Null options fall back to loading all members in InternalFind.
            return InternalFind(e => e.Id == id, memberLoadOptions).FirstOrDefault();
        }

        /// <summary>
        /// Create entries in NrkpMaterial table and join table to make the association between domain type (e.g. AusloeseStelle) and NRKP materials
        /// </summary>
        /// <param name="nrkpMaterialien">NRKP materials</param>
        /// <param name="domainObject">Double-Check to find the AusloeseStelle which matches the Id</param>
        /// <param name="joinTableName">The join table that has the association between the domain type and NrkpMaterial</param>
        /// <param name="domainTypeFieldName">The tablename of the domain type</param>
        public void StoreAndAssociateWithDomainObject(IList<NrkpMaterial> nrkpMaterialien, DomainType domainObject, string joinTableName, string domainTypeFieldName)
        {
            //Only do this if we really have a valid domain object
            if (nrkpMaterialien != null && domainObject != null && !string.IsNullOrEmpty(domainObject.Id))
            {
                //Remove possible associations for this domain object
                domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(domainObject, joinTableName, domainTypeFieldName, "NRKP_MATERIAL_ID", i => Delete(new NrkpMaterial { Id = i }));
                domainTypeHelper.DeleteAllAssociationsForDomainObject(domainObject, joinTableName, domainTypeFieldName);

                //Now copy the new NRKP materials or update them by storing them in the NrkpMaterial table
                
                foreach (var mat in nrkpMaterialien)
                {
                    // Each material is stored before linking so that all of them carry ids when
                    // the associations are created.
                    Store(mat);
                }

                //All NRKP materials are now stored in the table. Create new associations between the domain object and these NRKP materials
                domainTypeHelper.CreateMultipleDomainObjectAssociations(domainObject, new List<DomainType>(nrkpMaterialien), joinTableName, domainTypeFieldName, "NRKP_MATERIAL_ID", true);
            }
        }

        /// <summary>
        /// This method will delete/invalidate a given (valid) NRKP material by calling a stored procedure in the DB
        /// </summary>
        /// <param name="nrkpm">The NRKP material to delete</param>
        public void Delete(NrkpMaterial nrkpm)
        {
            // Rejects an absent id, because the procedure identifies the material only by id.
            if(nrkpm == null || string.IsNullOrEmpty(nrkpm.Id))
            {
                throw new NoNullAllowedException("Null Value for NrkpMaterial or its ID is not allowed");
            }

            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                // Deletion is left to a database procedure; @p0 is bound to the id as a parameter,
                // not concatenated.
                unitOfWork.Repository<NrkpMaterial>()
                          .ExecuteSql("EXECUTE PROCEDURE DELETE_NRKPMAT_BY_ID @p0;", nrkpm.Id);
            }
        }

        #endregion
    }
}
