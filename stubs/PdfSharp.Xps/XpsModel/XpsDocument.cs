// Small working replacement for PdfSharp.Xps, written for this project: an XPS package opened from a stream
// (through WPF's System.Windows.Xps.Packaging), giving its fixed document and its pages.
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Documents;

namespace PdfSharp.Xps.XpsModel
{
    public class XpsDocument
    {
        private readonly Package package;
        private readonly Uri packageUri;
        private readonly System.Windows.Xps.Packaging.XpsDocument xpsDocument;

        private XpsDocument(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            package = Package.Open(buffer, FileMode.Open, FileAccess.Read);
            packageUri = new Uri("pack://xps-" + Guid.NewGuid().ToString("N") + ".xps");
            PackageStore.AddPackage(packageUri, package);
            xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(package, CompressionOption.NotCompressed, packageUri.AbsoluteUri);
        }

        public static XpsDocument Open(Stream stream)
        {
            return new XpsDocument(stream);
        }

        /// <summary>The document's pages; null when the package holds no fixed document.</summary>
        public FixedDocument GetDocument()
        {
            var sequence = xpsDocument.GetFixedDocumentSequence();
            return sequence != null ? new FixedDocument(sequence.DocumentPaginator) : null;
        }

        public void Close()
        {
            xpsDocument.Close();
            PackageStore.RemovePackage(packageUri);
            package.Close();
        }
    }

    public class FixedDocument
    {
        internal FixedDocument(DocumentPaginator paginator)
        {
            Paginator = paginator;
            paginator.ComputePageCount();
        }

        internal DocumentPaginator Paginator { get; private set; }

        public int PageCount
        {
            get { return Paginator.PageCount; }
        }
    }
}
