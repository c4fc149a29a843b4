/*
 * Sync dialog shown over an owner, closable and scalable by a factor.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface ISyncView : IView
    {
        void ShowDialog(object owner);
        void Close();
        void ScaleUIByFactor(float factor);
    }
}
