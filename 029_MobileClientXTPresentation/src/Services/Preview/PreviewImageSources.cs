using System.Windows;
using System.Windows.Media.Imaging;

namespace MobileClientXT.Presentation.Services.Preview
{
    /// <summary>
    /// Rotation applied to the page images of a preview.
    /// </summary>
    public enum ImageRotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270
    }

    /// <summary>
    /// A document shown by the <see cref="PdfPanel"/>; its pages are rendered by an <see cref="IPreviewImageProvider"/>.
    /// </summary>
    public interface IPreviewImageSource
    {
    }

    /// <summary>
    /// A document held in memory (e.g. a stored report document).
    /// </summary>
    public class MemorySource : IPreviewImageSource
    {
        public MemorySource(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; private set; }
    }

    /// <summary>
    /// The document already loaded by the provider (PDF preview).
    /// </summary>
    public class PdfDocumentSource : IPreviewImageSource
    {
    }

    /// <summary>
    /// Renders the pages of a preview document.
    /// </summary>
    public interface IPreviewImageProvider
    {
        int CountPages(IPreviewImageSource source);

        Size[] GetPageBounds(IPreviewImageSource source, ImageRotation rotation);

        BitmapSource RenderPage(IPreviewImageSource source, float zoomFactor, int pageIndex);
    }
}
