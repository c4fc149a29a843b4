using System;
using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
	public partial class AttachedDocumentRepositoryEntityFramework
	{
		/// <summary>
		/// Stores the document with its instances under the owner: a new document (or instance) gets an id and
		/// its creation time, instances missing from the list are removed. The content of instances that is not
		/// yet in the database is written afterwards.
		/// </summary>
		public void Store(AttachedDocument attachedDocument, string ownerId)
		{
			if (attachedDocument == null)
			{
				throw new NoNullAllowedException("Null Value for AttachedDocument is not allowed");
			}
			DateTime now = DateTime.Now;
			attachedDocument.OwnerId = ownerId;
			SetTimestamps(attachedDocument, now);
			attachedDocument.Instances.ForEach(inst =>
			{
				SetTimestamps(inst, now);
				inst.AttachedDocument = attachedDocument;
			});

			using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
			{
				((DbContext)uow.Repository<AttachedDocument>().GetLocalContext()).UpdateGraph(attachedDocument,
					map => map.OwnedCollection(d => d.Instances).AssociatedEntity(d => d.DokumentArt));
				uow.Save(false);
			}

			StoreContentOfAttachedDocumentInstances(attachedDocument);
		}

		private static void SetTimestamps(DomainType domainType, DateTime now)
		{
			if (string.IsNullOrEmpty(domainType.Id))
			{
				domainType.Initialize();
				domainType.CreatedOn = now;
			}
			domainType.UpdatedOn = now;
		}
	}
}
