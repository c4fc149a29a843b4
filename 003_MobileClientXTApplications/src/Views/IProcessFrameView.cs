/*
 * Frame view animations: horizontal fades in and out with Back variants, fades in and out at the
 * top, and plain fades.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IProcessFrameView : IView
    {
        void FadeInHorizontal();
        void FadeOutHorizontal();
        void BackFadeInHorizontal();
        void BackFadeOutHorizontal();

        void FadeInTop();
        void FadeOutTop();

        void FadeIn();
        void FadeOut();
    }
}
