/*
 * Storage contract for attached documents tied to an owner id, with single or batch store, lookup
 * by id, class or owner, and deletion by instance, id or owner.
 */
using MobileClientXT.Domain;
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
	public interface IAttachedDocumentRepository
	{
		void StoreMany(List<AttachedDocument> attachedDocuments, string ownerId);
		void Store(AttachedDocument attachedDocument, string ownerId);
		AttachedDocument FindById(string id);
		List<AttachedDocument> FindByClass(AttachedDocumentClass attachedDocumentClass);
		void Delete(AttachedDocument attachedDocument);
		void DeleteById(string id);
		void DeleteByOwner(string ownerId);
		List<AttachedDocument> FindByOwner(string ownerId);
	}
}
