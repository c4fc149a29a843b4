/*
 * Loads, deletes and stores attached documents and their instances: queries run through a unit of
 * work on a new data context, while binary instance content is read and written with Dapper on raw
 * Firebird connections. Every document returned by the find methods has each instance's content
 * provider set to this class, so content is fetched from ATTACHED_DOCUMENT_INSTANCES only when
 * GetContent or IsContentAvailable is called. Deletion is done by stored procedures, keyed by
 * document id or by owner id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
	[Export(typeof(IAttachedDocumentRepository))]
	public partial class AttachedDocumentRepositoryEntityFramework : IAttachedDocumentRepository, IAttachedDocumentInstanceContentProvider
	{
		/// <summary>
		/// Used only to record failures of the content-length query in IsContentAvailable.
		/// </summary>
		private static Logger logger = LogManager.GetCurrentClassLogger();

		private readonly IORMappingService orMappingService;
		private readonly DomainTypeHelper domainTypeHelper;
		private readonly IDataBaseProfileManager dataBaseProfileManager;

		/// <summary>
		/// Called by MEF composition to satisfy the exported IAttachedDocumentRepository.
		/// </summary>
		[ImportingConstructor]
		public AttachedDocumentRepositoryEntityFramework(IORMappingService orMappingService, 
		                                                 DomainTypeHelper domainTypeHelper,
		                                                 IDataBaseProfileManager dataBaseProfileManager)
		{
			this.orMappingService = orMappingService;
			this.domainTypeHelper = domainTypeHelper;
			this.dataBaseProfileManager = dataBaseProfileManager;
		}

		public AttachedDocument FindById(string id)
		{
			// A null or empty id returns null without opening a data context.
			if(!string.IsNullOrEmpty(id))
			{
				using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
				{
					// Instances are included so that their content providers can be replaced
					// before the document is returned; FirstOrDefault yields null when no row has
					// this id.
					return InjectDatabaseContentProviders(
						uow.Repository<AttachedDocument>()
						.Query()
						.Include(att => att.Instances)
						.Include(att => att.DokumentArt)
						.Filter(f => f.Id == id ).Get())
						.FirstOrDefault();
				}
			} 
			else 
			{
				return null;	
			}	
		}

		public List<AttachedDocument> FindByClass(AttachedDocumentClass attachedDocumentClass)
		{
			using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
			{
				// ToList builds the result before the unit of work is disposed.
				return  InjectDatabaseContentProviders(
					uow.Repository<AttachedDocument>()
					.Query()
					.Include(att => att.Instances)
					.Include(att => att.DokumentArt)
					.Filter(f => f.Class == attachedDocumentClass).Get()).ToList();
			}
		}

		public void DeleteById(string id)
		{
			// A null or empty id is ignored, so no procedure runs.
			if (!string.IsNullOrEmpty(id))
			{
				using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
				{
					// The id is passed as the procedure's single parameter @p0.
					uow.Repository<AttachedDocument>().ExecuteSql("EXECUTE PROCEDURE DELETE_ATT_DOCUMENT_BY_ID @p0;", id);
				}
			}
		}

		public void DeleteByOwner(string ownerId)
		{
			if (!string.IsNullOrEmpty(ownerId))
			{
				using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
				{
					uow.Repository<AttachedDocument>().ExecuteSql("EXECUTE PROCEDURE DELETE_ATT_DOCUMENT_BY_OWNER @p0;", ownerId);
				}
			}
		}

		public List<AttachedDocument> FindByOwner(string ownerId)
		{
			using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
			{
				return InjectDatabaseContentProviders(
					uow.Repository<AttachedDocument>()
					.Query()
					.Include(att => att.Instances)
					.Include(att => att.DokumentArt)
					.Filter(f => f.OwnerId == ownerId).Get()).ToList();
			}
		}

		public void Delete(AttachedDocument attachedDocument)
		{
			if(attachedDocument != null )
			{
				DeleteById(attachedDocument.Id);
			}
		}

		/// <summary>
		/// Replaces an owner's documents: with a non-empty ownerId, all existing documents of that
		/// owner are deleted before each given document is stored. A null list does nothing, so
		/// existing documents stay. With an empty ownerId nothing is deleted first.
		/// </summary>
		public void StoreMany(List<AttachedDocument> attachedDocuments, string ownerId)
		{
			if(attachedDocuments != null)
            {
				if(!string.IsNullOrEmpty(ownerId))
				{
					DeleteByOwner(ownerId);
				}
                attachedDocuments.ForEach(a => Store(a, ownerId));
            }

		}

		/// <summary>
		/// For each instance whose provider is not persistent, its bytes are taken from that
		/// provider and written to CONTENT. The provider is then switched to this class, so later
		/// reads come from the database. The UPDATE changes nothing if no instance row with that ID
		/// exists yet.
		/// </summary>
		private void StoreContentOfAttachedDocumentInstances(AttachedDocument attachedDocument)
		{
			if(attachedDocument.Instances != null)
			{
				foreach (var inst in attachedDocument.Instances)
				{
					if(!inst.ContentProvider.IsPersistent())
					{
						using (FbConnection con = dataBaseProfileManager.GetConnectionService().GetConnection()) 
						{
							con.Execute("UPDATE ATTACHED_DOCUMENT_INSTANCES SET CONTENT=@Content WHERE ID=@Id", new { Id = inst.Id,  Content = inst.ContentProvider.GetContent(inst) });
						}

						inst.ContentProvider = this;
					}
				}
			}
		}

		/// <summary>
		/// A null Instances list is left as it is; only a null document throws.
		/// </summary>
		private void InjectDatabaseContentProvider(AttachedDocument ad)
		{
			if(ad == null)
            {
				throw new NoNullAllowedException("Null Value for AttachedFile is not allowed");
            }

			if(ad.Instances != null)
            {
				ad.Instances.ForEach(inst => inst.ContentProvider = this);
            }
		}

		/// <summary>
		/// Returns the same sequence it was given, after each document's instances have had their
		/// providers set.
		/// </summary>
		private IEnumerable<AttachedDocument> InjectDatabaseContentProviders(IEnumerable<AttachedDocument> documents)
        {
			if(documents == null)
			{
				throw new NoNullAllowedException("Null Value for IEnumerable<AttachedDocument> is not allowed");
			}

			foreach (AttachedDocument ad in documents) 
            {
				InjectDatabaseContentProvider(ad);
            }

			return documents;
        }

		/// <summary>
		/// Returns null when no instance row has this ID.
		/// </summary>
		public byte[] GetContent(AttachedDocumentInstance instance)
		{
			if(instance == null || string.IsNullOrEmpty(instance.Id))
            {
				throw new NoNullAllowedException("Null Value for AttachedDocumentInstance or its ID is not allowed");
			}

			byte[] content = null;
			using (FbConnection con = dataBaseProfileManager.GetConnectionService().GetConnection())
			{
				content = con.Query<byte[]>("SELECT CONTENT FROM ATTACHED_DOCUMENT_INSTANCES WHERE ID=@Id", new { Id = instance.Id }).FirstOrDefault();
			}

			return content;
        }

		/// <summary>
		/// A missing row, zero-length content or any query error gives false; errors are logged
		/// rather than thrown.
		/// </summary>
		public bool IsContentAvailable(AttachedDocumentInstance instance)
		{
			if (instance == null || string.IsNullOrEmpty(instance.Id))
			{
				throw new NoNullAllowedException("Null Value for AttachedDocumentInstance or its ID is not allowed");
			}

			long length = 0L;
			using (FbConnection con = dataBaseProfileManager.GetConnectionService().GetConnection())
			{
				try
				{
					length = con.Query<long>("SELECT octet_length(CONTENT) FROM ATTACHED_DOCUMENT_INSTANCES WHERE ID=@Id", new { Id = instance.Id }).FirstOrDefault();
				}
				catch (Exception ex)
				{
					logger.Error("Die Dateigroesse konnte nicht bestimmt werden.", ex);
				}
			}

			return (length > 0);
		}

		/// <summary>
		/// Always true, so StoreContentOfAttachedDocumentInstances does not rewrite content for
		/// instances that this class already serves.
		/// </summary>
		public bool IsPersistent()
		{
			return true;
		}
	}
}
