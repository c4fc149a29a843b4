/*
 * Wraps another content provider so that any instance's content is read from the instance with a
 * fixed original id, letting a copy with a new id serve the original's bytes without duplicating
 * them; it reports itself as not persistent.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    class CopyContentAttachedDocumentProvider : IAttachedDocumentInstanceContentProvider
    {
        private readonly IAttachedDocumentInstanceContentProvider provider;

        private readonly string originalId;
        public CopyContentAttachedDocumentProvider(IAttachedDocumentInstanceContentProvider originalProvider,string originalId)
        {
            provider = originalProvider;
            this.originalId = originalId;
        }

        public byte[] GetContent(AttachedDocumentInstance instance)
        {
            // The passed instance is ignored; the wrapped provider is queried with a new instance
            // carrying only originalId.
            return provider.GetContent(new AttachedDocumentInstance{Id=originalId});
        }

        public bool IsContentAvailable(AttachedDocumentInstance instance)
        {
            return provider.IsContentAvailable(new AttachedDocumentInstance { Id = originalId });
        }

        public bool IsPersistent()
        {
            return false;
        }
    }
}
