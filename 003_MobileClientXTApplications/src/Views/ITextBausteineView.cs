/*
 * Text-block dialog that inserts a text with an optional alternative text, besides refresh, close
 * and scaling.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface ITextBausteineView : IView
    {
        void ShowDialog(object owner);
        void Close();
        void ScaleUIByFactor(float factor);
        void InsertText(string text, string alternativText = null);
        void Refresh();
    }
}
