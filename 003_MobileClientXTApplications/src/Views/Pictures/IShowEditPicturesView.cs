/*
 * Picture dialog shown over an owner and closable.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Pictures
{
  public interface IShowEditPicturesView : IView
      {
        void ShowDialog(object owner);
        void Close();
      }
}
