/*
 * Main window contract, plus the ProgessIndicatorType values (load, store, new) for its progress
 * indicator. Besides Show, Close and a cancellable Closing event, it collapses or expands
 * navigation, fades an overlay, scales the UI, hosts modal content, and shows or closes the
 * product-line-change and progress indicators.
 */
using System;
using System.ComponentModel;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public enum ProgessIndicatorType
    {
        PitLoad,
        PitStore,
        PitNew
    }

    public interface IShellView : IView
    {
        event CancelEventHandler Closing;
        void Show();
        void Close();
        void CollapseNavigationPresenter();
        void ExpandNavigationPresenter();
        void FadeInOverlay();
        void FadeOutOverlay();
        void BringToFront();
        void FocusProcessPresenter();
        void ScaleUIByFactor(float factor);
        Object GetModalContentPresenter();
        void ShowModalContent();
        void ShowProductLineChangingIndicator(String customMessage = null);
        void CloseProductLineChangingIndicator();
        void ShowProgessIndicator(ProgessIndicatorType progessIndicatorType);
        void CloseProgressIndicator();
    }
}
