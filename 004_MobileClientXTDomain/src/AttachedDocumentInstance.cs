/*
 * Holds an attached document's format and hands the reading of its bytes to a replaceable content
 * provider, which starts as an in-memory provider with no bytes. GetContent, IsContentAvailable
 * and SaveContentToFile all go through whichever provider is currently set. Printing is offered
 * only for the XPS and PDF formats.
 */
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain
{
    public class AttachedDocumentInstance : DomainType
    {
        public IAttachedDocumentInstanceContentProvider ContentProvider { get; set; }

        public AttachedDocumentInstance()
        {
            Format = AttachedDocumentFormat.adfUnknown;
            ContentProvider = new InMemoryAttachedDocumentInstanceContentProvider();
        }

        public AttachedDocument AttachedDocument { get; set; }

        public byte[] GetContent()
        {
            return ContentProvider.GetContent(this);
        }

        public bool IsContentAvailable()
        {
            return ContentProvider.IsContentAvailable(this);
        }

        public void SetContent(byte[] data)
        {
            // This replaces the provider instead of writing into it, so any provider set through
            // ContentProvider is dropped here. Null or empty data makes IsContentAvailable return
            // false.
            var c = new InMemoryAttachedDocumentInstanceContentProvider { ContentBytes = data };
            ContentProvider = c;
        }

        public AttachedDocumentFormat Format { get; set; }

        public void SaveContentToFile(string filename)
        {
            CommonUtils.SaveToFile(filename, GetContent());
        }

        public bool IsPrintable()
        {
            switch (Format)
            {
                case AttachedDocumentFormat.adfXPS:
                case AttachedDocumentFormat.adfPDF:
                    return true;
                default:
                    return false;
            }
        }
    }

    class InMemoryAttachedDocumentInstanceContentProvider : IAttachedDocumentInstanceContentProvider
    {
        public byte[] GetContent(AttachedDocumentInstance instance)
        {
            return ContentBytes;
        }

        public byte[] ContentBytes { get; set; }

        public bool IsContentAvailable(AttachedDocumentInstance instance)
        {
            // Null and zero-length arrays both count as no content.
            return ContentBytes != null && ContentBytes.Length > 0;
        }

        public bool IsPersistent()
        {
            return false;
        }

    }
}
