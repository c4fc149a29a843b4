/*
 * Holds a named attachment and its content instances, with at most one instance per format when
 * content arrives through AddDocumentInstance. New content either becomes a new instance marked
 * Added, or replaces the content of the existing instance of that format, which is then marked
 * Modified.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class AttachedDocument : DomainType
    {
        public AttachedDocument()
        {
            Instances = new List<AttachedDocumentInstance>();
        }

        public string Name { get; set; }

        public string Remark { get; set; }
        
        public string SourceExtension { get; set; }

        public AttachedDocumentClass Class { get; set; }

        public DokumentArtCatalogEntry DokumentArt { get; set; }

        public string OwnerId { get; set; }

        public List<AttachedDocumentInstance> Instances { get; set; }

        public void AddDocumentInstance(byte[] content, AttachedDocumentFormat format)
        {
            var inst = new AttachedDocumentInstance
                           {
                               AttachedDocument = this,
                               Format = format,
                               PersistenceState = ObjectState.Added,
                           };

            // The new instance is initialized and filled before the lookup, so when an instance of
            // this format already exists the freshly built one is discarded and only the existing
            // one changes.
            inst.Initialize();
            inst.SetContent(content);

            var existing = Instances.FirstOrDefault(i => i.Format == format);
            if (existing != null)
            {
                existing.PersistenceState = ObjectState.Modified;
                existing.SetContent(content);
            }
            else
            {
                Instances.Add(inst);
            }
        }

        public AttachedDocumentInstance GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat format)
        {
            // Returns null when no instance of the format has content available.
            return Instances.FirstOrDefault(inst => inst.Format == format && inst.IsContentAvailable());
        }
    }
}
