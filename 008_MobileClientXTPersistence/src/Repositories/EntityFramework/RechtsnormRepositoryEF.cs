/*
 * Persists Rechtsnorm objects in the RECHTSNORMEN table by two routes. Reads and Store use a
 * per-call unit of work over a new data context, while Delete and DeleteAll send SQL through
 * Dapper on a connection from the database profile manager. Store prepares the object with
 * SetupObjectForStore and merges it into the context with GraphDiff's UpdateGraph before saving.
 * Lookups work by internal Id or by ExternalId, and the external-id cache switches do nothing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

#endregion

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
	[Export(typeof (IRechtsnormRepository))]
	public class RechtsnormRepositoryEf : RepositoryBase, IRechtsnormRepository
	{
		#region Fields

        private readonly IORMappingService orMappingService;
	    private readonly DomainTypeHelper domainTypeHelper;
        private readonly IDataBaseProfileManager dataBaseProfileManager;

		#endregion

		#region Constructors

		[ImportingConstructor]
        public RechtsnormRepositoryEf(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper, IDataBaseProfileManager dataBaseProfileManager) : base(dataBaseProfileManager)
		{
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.dataBaseProfileManager = dataBaseProfileManager;
            // Sets the base class's table name to the same table that the Dapper statements below
            // target.
            this.BaseTableName = "RECHTSNORMEN";
		}

		#endregion

		#region Methods

        public IList<Rechtsnorm> ListAll()
		{
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
		    {
                return unitOfWork.Repository<Rechtsnorm>().Query().Get().ToList();
            }
		}

		public Rechtsnorm FindById(string id, MemberLoadOptions<Rechtsnorm> memberLoadOptions = null)
		{
            if (string.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Null ID is not allowed");
            }
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
		    {
                // A null or empty id throws, and a row that isn't found returns null.
                return unitOfWork.Repository<Rechtsnorm>().Query().Filter(f => f.Id == id).Get().FirstOrDefault();
            }
		}

		public void Store(Rechtsnorm rn)
		{
			if (rn == null)
			{
				throw new NoNullAllowedException("Null Value for Rechtsnorm is not allowed");
			}
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                // Setup runs before the merge, so whatever it sets on rn is included in what
                // UpdateGraph writes.
                this.SetupObjectForStore(rn);
                
                var ctx = unitOfWork.Repository<Rechtsnorm>().GetLocalContext() as System.Data.Entity.DbContext;
                // UpdateGraph merges the detached rn into the context by its key, so Store handles
                // both new and existing rows, and Save then writes the change.
                ctx.UpdateGraph(rn);
                unitOfWork.Save(false);
            }
        }

		public void Delete(Rechtsnorm rn)
		{
			if (rn == null || string.IsNullOrEmpty(rn.Id))
			{
				throw new NoNullAllowedException("Null Value for Rechtsnorm is not allowed");
			}
			using (FbConnection connection = this.dataBaseProfileManager.GetConnectionService().GetConnection())
			{
				// Dapper binds the anonymous object's Id property to @Id, and the connection is
				// disposed when the block ends.
				connection.Execute("DELETE FROM RECHTSNORMEN WHERE ID=@Id", new { rn.Id });
			}
		}

		public void DeleteAll()
		{
			using (FbConnection connection = this.dataBaseProfileManager.GetConnectionService().GetConnection())
			{
				// Removes every row in the table, since the statement has no filter.
				connection.Execute("DELETE FROM RECHTSNORMEN");
			}
		}

	    public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
	    {
	        throw new NotSupportedException();
	    }

        // ExternalAssociatedDomainType specific 

	    public void EnableExternalIdCache()
		{
			// not needed
		}

		public void DisableExternalIdCache()
		{
            // not needed
        }

        /// <summary>
        /// Matches on ExternalId rather than Id. If several rows share the same ExternalId, the
        /// first one returned wins, and no match gives null.
        /// </summary>
        public Rechtsnorm FindByExternalId(string id, bool loadIdsOnly = false)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Null ID is not allowed");
            }
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                return unitOfWork.Repository<Rechtsnorm>().Query().Filter(f => f.ExternalId == id).Get().FirstOrDefault();
            }
        }

        #endregion
	}
}
