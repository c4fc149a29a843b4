/*
 * Gives modal content view models a BeforeShow hook.
 */
namespace MobileClientXT.Applications.ViewModels
{
  public interface IModalContentViewModel
      {
    void BeforeShow();
    }
}
