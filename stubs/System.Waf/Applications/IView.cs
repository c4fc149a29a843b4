// Small working replacement for WAF's System.Waf.Applications.IView, written for this project from its callers:
// the view side of a view model; callers use only its DataContext.
namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
