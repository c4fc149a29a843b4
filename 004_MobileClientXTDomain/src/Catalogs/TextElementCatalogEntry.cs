/*
 * Text element entry; ContentPreview hands Content and 100 to CommonUtils.ShortenString for a
 * preview.
 */
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain.Catalogs
{
    public class TextElementCatalogEntry : CommonCatalogEntry
    {
        private const int PREVIEW_LENGTH = 100;

        public string Content { get; set; }

        public string ContentPreview { get { return CommonUtils.ShortenString(Content, PREVIEW_LENGTH); } }
    }
}
