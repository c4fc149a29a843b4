/*
 * Embedded COM interop type for Outlook's Attachment interface, matched by its GUID; it declares
 * no members.
 */
namespace Microsoft.Office.Interop.Outlook {
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00063007-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Attachment {
    }
}
