/*
 * Source formats for plain-text conversion: RTF or HTML.
 */
namespace MobileClientXT.Applications.Services
{
    public enum TextFormatType
    {
        tftRtf,
        tftHtml
    }
}
