// Plain stand-in written for this project: the two MSHTML members RechtsnormenViewerWindow calls
// (find an element by id, scroll it into view). Not the COM interfaces of MSHTML.
namespace mshtml
{
    public interface IHTMLElement
    {
        void scrollIntoView(object varargStart);
    }

    public interface HTMLDocument
    {
        IHTMLElement getElementById(string v);
    }
}
