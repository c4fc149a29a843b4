/*
 * A WPF user control that zooms the content of ScaleableGrid through one shared ScaleTransform and
 * scrolls it inside the ContentPresenter scroll viewer. Each zoom method changes that transform
 * and then writes the resulting zoom mode to the view model taken from the control. When the
 * control loads, the stored mode is reapplied through SetZoomLevel, but only if the common loading
 * check passes. The loading animation starts in the constructor and is later shown or hidden
 * through its visibility.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using System.Waf.Applications;

namespace MobileClientXT.Presentation.Views
{
	/// <summary>
	/// Interaction logic for DocumentFrameView.xaml
	/// </summary>
	public partial class DocumentFrameView : UserControl, IDocumentFrameView
	{
		public DocumentFrameView()
		{
			InitializeComponent();
			zoomer = new ScaleTransform(1.0, 1.0);
			// A layout transform makes layout measure the scaled size, so the scroll extents
			// follow the zoom.
			ScaleableGrid.LayoutTransform = zoomer;
			LoadingWait.Start();

			this.SetPanning(PanningMode.Both);
			//tell the ZoomControlView which is the IZoomableView
			this.ZoomControlView.ZoomableView = this;
		}

		private DocumentFrameViewModel ViewModel
		{
			get
			{
				return ViewHelper.GetMobilViewModel<DocumentFrameViewModel>(this);
			}
		}
		private ScaleTransform zoomer;

		#region implementing IZoomableView
		public void SetZoomLevel(ZoomLevel zoom)
		{
			// Any other ZoomLevel value, such as standard, leaves the current scale unchanged.
			switch (zoom)
			{
				case ZoomLevel.fitSize:
					this.FitSizeToPresenter();
					break;

				case ZoomLevel.fitWidth:
					this.FitWidthToPresenter();
					break;

				case ZoomLevel.original:
					this.SetZoom(1);
					break;
			}
		}

		public void ZoomIn()
		{
			// Steps multiply, so two zoom-ins from 1.0 give 1.21, and a zoom-in followed by a
			// zoom-out gives 0.99 rather than 1.0.
			zoomer.ScaleX *= 1.1;
			zoomer.ScaleY *= 1.1;
			ViewModel.DocumentZoomLevel = ZoomLevel.standard;
		}

		public void ZoomOut()
		{
			zoomer.ScaleX *= 0.9;
			zoomer.ScaleY *= 0.9;

			ViewModel.DocumentZoomLevel = ZoomLevel.standard;
		}

		public void SetZoom(double scale)
		{
			zoomer.ScaleX = scale;
			zoomer.ScaleY = scale;
			// Only an exact scale of 1 is reported as original.
			ViewModel.DocumentZoomLevel = scale == 1 ? ZoomLevel.original : ZoomLevel.standard;

		}

		public void Zoom(double scale)
		{
			zoomer.ScaleX *= scale;
			zoomer.ScaleY *= scale;
			ViewModel.DocumentZoomLevel = scale == 1 ? ZoomLevel.original : ZoomLevel.standard;
        }

		public void FitWidthToPresenter()
		{
			// ActualWidth does not include the grid's own layout transform, so this ratio is the
			// absolute scale: a viewport 800 wide and a grid 1000 wide give 0.8.
			var scale = ContentPresenter.ActualWidth / ScaleableGrid.ActualWidth;
			zoomer.ScaleX = scale;
			zoomer.ScaleY = scale;
			// Layout is refreshed first so that ScrollableWidth reflects the new scale before the
			// content is centred.
			ContentPresenter.UpdateLayout();
			ContentPresenter.ScrollToHorizontalOffset(ContentPresenter.ScrollableWidth / 2);
			ViewModel.DocumentZoomLevel = ZoomLevel.fitWidth;

		}

		public void FitSizeToPresenter()
		{
			var zoomWidth = ContentPresenter.ActualWidth / ScaleableGrid.ActualWidth;
			var zoomHeight = ContentPresenter.ActualHeight / ScaleableGrid.ActualHeight;

			// The smaller ratio makes the whole grid fit: 800x600 over 1000x1000 gives 0.8 and
			// 0.6, so 0.6 is used.
			var scale = Math.Min(zoomWidth, zoomHeight);
			zoomer.ScaleX = scale;
			zoomer.ScaleY = scale;
			ContentPresenter.UpdateLayout();

			ContentPresenter.ScrollToVerticalOffset(ContentPresenter.ScrollableHeight / 2);
			ContentPresenter.ScrollToHorizontalOffset(ContentPresenter.ScrollableWidth / 2);

			ViewModel.DocumentZoomLevel = ZoomLevel.fitSize;
		}

		public void StartStopWait()
		{
			if (LoadingWait.Visibility == System.Windows.Visibility.Visible)
			{
				// Hidden keeps the animation's space in the layout, unlike Collapsed.
				LoadingWait.Visibility = System.Windows.Visibility.Hidden;
			}
			else
			{
				LoadingWait.Visibility = System.Windows.Visibility.Visible;
			}
		}
		public void ShowLoadAnim(bool enable)
		{
			if (enable)
			{
				LoadingWait.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				LoadingWait.Visibility = System.Windows.Visibility.Hidden;
			}
		}
		public void ScrollToTop()
		{
			ContentPresenter.ScrollToTop();
		}

		/// <summary>
		/// Sets PanningMode, PanningRatio and PanningDeceleration
		/// to the defined values for the ContentPresenter (ScrollViewer)
		/// </summary>
		/// <param name="mode">The possible typical values are PanningMode.Both
		/// for the WebBrowser and PanningMode.None for the rest of the controls.
		/// PanningMode.HorizontalFirst or PanningMode.VerticalFirst are written
		/// only for informative purposes</param>
		/// <param name="ratio">The typical input value is 1.0</param>
		/// <param name="decelearation">The typical input value is 2.0</param>
		public void SetPanning(
			PanningMode mode = PanningMode.None, double ratio = 1, double decelearation = 2)
		{
			ContentPresenter.PanningMode = mode;
			ContentPresenter.PanningRatio = ratio;
			ContentPresenter.PanningDeceleration = decelearation;

		}

		#endregion

		private void DocumentFrameView_OnLoaded(object sender, RoutedEventArgs e)
		{
			// Returning here avoids reading the view model when loading cannot continue.
			if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
				return;
			// Reapplying a fit mode recomputes the scale against the sizes the control has now.
			SetZoomLevel(ViewModel.DocumentZoomLevel);
		}


	}
}
