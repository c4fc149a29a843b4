/*
 * Base for modal content: a BeforeShow hook plus Close.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IModalContentView : IView
  {
        void BeforeShow();
    void Close();
  }
}
