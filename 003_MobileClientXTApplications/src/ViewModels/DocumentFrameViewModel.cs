/*
 * Exposes a document view object for binding and passes zoom, fit, scroll and loading-animation
 * requests straight to the frame view it wraps. DocumentView raises a change notification only
 * when a different instance is assigned, so assigning the same object again notifies nothing. The
 * zoom and fit methods reach the view through IZoomableView, so the injected view must also
 * implement that interface or each of those calls throws InvalidCastException.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels
{
    [Export]
    public class DocumentFrameViewModel : ViewModel<IDocumentFrameView>
    {
        private object documentView;

        [ImportingConstructor]
        public DocumentFrameViewModel(IDocumentFrameView view) : base(view) {}

        public object DocumentView
        {
            get { return this.documentView; }
            set
            {
                if (this.documentView != value)
                {
                    this.documentView = value;
                    RaisePropertyChanged("DocumentView");
                }
            }
        }

        public ZoomLevel DocumentZoomLevel { get; set; }

        public void ZoomIn()
        {
            ((IZoomableView)ViewCore).ZoomIn();
        }
        
        public void ZoomOut()
        {
            ((IZoomableView)ViewCore).ZoomOut();
        }
        
        /// <summary>
        /// Called with no argument, this passes a scale of 1 to the view.
        /// </summary>
        public void SetZoom(double scale = 1)
        {
            ((IZoomableView)ViewCore).SetZoom(scale);
        }

        public void Zoom(double scale)
        {
            ((IZoomableView)ViewCore).Zoom(scale);
        }

        public void FitWidth()
        {
            ((IZoomableView)ViewCore).FitWidthToPresenter();
        }
        
        public void FitSize()
        {
            ((IZoomableView)ViewCore).FitSizeToPresenter();
        }

        public void ShowLoadAnim(bool enable)
        {
            ViewCore.ShowLoadAnim(enable);
        }

        public void ScrollToTop()
        {
            ViewCore.ScrollToTop();
        }
    }
}
