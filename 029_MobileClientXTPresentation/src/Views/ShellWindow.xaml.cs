/*
 * Main shell window, exported through MEF as the shell view: it hosts the process and navigation
 * presenters, a modal presenter, a busy indicator, a resizable notes popup and a product-line
 * switch indicator. Overlay fades block the caller by pumping the dispatcher until a storyboard's
 * Completed handler sets a shared flag, which is then reset for the next fade. Both overlay
 * storyboards share that one flag, so fades are expected to run one at a time. Closing asks for
 * confirmation unless MobilProcessService.SafeExit is set, and the popup's size limits are
 * recomputed from the top-most element before each open and each drag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Artefact.Animation;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Splash;
using MobileClientXT.Persistence.Services;

using StatusControl;
using System.Windows.Controls.Primitives;

namespace MobileClientXT.Presentation.Views {
	using WPFLocalizeExtension.Extensions;

	using MahApps.Metro.Controls;
	using MobileClientXT.Presentation.Services;
	using MobileClientXT.Domain;
	using System.Threading;

	[Export(typeof(IShellView))]
	public partial class ShellWindow : MetroWindow, IShellView {
	    /// <summary>
	    /// Resource dictionary key used by every LocTextExtension lookup here: the closing question
	    /// and the product-line switch messages.
	    /// </summary>
	    private const string DICTIONARY = "Client:Presentation.Views.ShellWindowRes";

		#region Fields

		private readonly IMessageWindowService messageWindowService;
		private readonly IConfigurationService configurationService;

		/// <summary>
		/// Set by StoryBoardCompleted and polled, then reset, by FadeInOverlay and FadeOutOverlay;
		/// both storyboards write to this one flag.
		/// </summary>
		private bool animCompleted;
		private IndicateProductLineSwitchScreen indicateProductLineSwitchScreenWindow;
		/// <summary>
		/// Upper bounds for the puClipboard popup, derived in SetAllowedSize and used by
		/// ShowClipboard and onDragDelta.
		/// </summary>
		private double allowedHeight;
		private double allowedWidth;

		private Storyboard fadeInOverlayStoryboard;
		private Storyboard fadeOutOverlayStoryboard;

		#endregion

		#region ctor

		/// <summary>
		/// MEF supplies both services. Resources must hold FadeInOverlay and FadeOutOverlay as
		/// Storyboards, otherwise the "as" casts give null and subscribing to Completed throws.
		/// </summary>
		[ImportingConstructor]
		public ShellWindow(IMessageWindowService messageWindowService, IConfigurationService configurationService) {
			InitializeComponent();

			// hook up services
			this.messageWindowService = messageWindowService;
			this.configurationService = configurationService;

			// hook up animations
			fadeInOverlayStoryboard = Resources["FadeInOverlay"] as Storyboard;
			fadeInOverlayStoryboard.Completed += this.StoryBoardCompleted;

			fadeOutOverlayStoryboard = Resources["FadeOutOverlay"] as Storyboard;
			fadeOutOverlayStoryboard.Completed += this.StoryBoardCompleted;

			this.animCompleted = false;

			// this is for the modal view animation
			modalContentWrapperGrid.RenderTransform = new TranslateTransform(0, -50);
			// The TranslateTransform set above is the one ModalPresenter_OnModalContentShown casts
			// and animates, so it must stay a TranslateTransform.
			modalContentWrapperGrid.RenderTransformOrigin = new Point(0.5, 0.5);
		}
		#endregion

		#region Events

		private void WindowClosing( object sender, System.ComponentModel.CancelEventArgs e ) {
			// When SafeExit is set the window closes without asking; otherwise answering no
			// cancels the close.
			if (!MobilProcessService.SafeExit) {
				var result =
				this.messageWindowService.ShowQuestionYesNo(
						new LocTextExtension(DICTIONARY, "WirklichZumachen_Title").ResolveValue(),
						new LocTextExtension(DICTIONARY, "WirklichZumachen").ResolveValue());
				if(!result) {
					e.Cancel = true;
				}
			}
		}
		#endregion

		#region Properties

		private ShellViewModel ViewModel {
			get { return DataContext as ShellViewModel; }
		}

		#endregion

		#region IShell Members

		void StoryBoardCompleted(object sender, EventArgs e) {
			this.animCompleted = true;
		}

		/// <summary>
		/// Shows exactly one of the two presenters; the navigation presenter is also disabled so it
		/// receives no input while collapsed.
		/// </summary>
		public void CollapseNavigationPresenter() {
			this.processNavPresenter.Visibility = Visibility.Collapsed;
			this.processPresenter.Visibility = Visibility.Visible;
			this.processNavPresenter.IsEnabled = false;

		}
		public void ExpandNavigationPresenter() {
			this.processNavPresenter.Visibility = Visibility.Visible;
			this.processPresenter.Visibility = Visibility.Collapsed;
			this.processNavPresenter.IsEnabled = true;

		}

		public void FadeInOverlay() {
			// The overlay is raised above dockPanel before the fade starts; FadeOutOverlay swaps
			// them back only after its fade has finished, so the overlay stays on top while
			// fading.
			this.dockPanel.SetValue(Panel.ZIndexProperty, 0);
			this.overlay.SetValue(Panel.ZIndexProperty, 1);
			fadeInOverlayStoryboard.Begin();

			// Yields to the dispatcher so the storyboard can advance on the UI thread; the method
			// returns only once Completed has fired, then clears the flag so the next fade waits
			// again.
			while(!this.animCompleted) {
				DispatcherService.Yield(this, 1);
			}
			this.animCompleted = false;
		}

		public void FadeOutOverlay() {
			fadeOutOverlayStoryboard.Begin();
			while(!this.animCompleted) {
				DispatcherService.Yield(this, 1);
			}
			this.animCompleted = false;
			this.overlay.SetValue(Panel.ZIndexProperty, 0);
			this.dockPanel.SetValue(Panel.ZIndexProperty, 1);
		}

		public void FocusProcessPresenter() {
			this.processPresenter.Focus();
		}

		public void BringToFront() {
			Activate();
		}

		/// <summary>
		/// The same factor goes on both axes of both scalers, keeping the aspect ratio; for example
		/// 1.25 enlarges shell and modal content by a quarter.
		/// </summary>
		public void ScaleUIByFactor(float factor) {
			this.UiScalerShellViewContent.ScaleX = factor;
			this.UiScalerShellViewContent.ScaleY = factor;
			this.UiScalerModalPresenterContent.ScaleX = factor;
			this.UiScalerModalPresenterContent.ScaleY = factor;
		}


		public object GetModalContentPresenter() {
			return this.modalPresenter;
		}

		public void ShowModalContent() {
			this.modalPresenter.IsModal = true;
		}

		private void btnHelpDocumentsClick(object sender, RoutedEventArgs e) {
			// No help documents runs ShowHelpCommand. Exactly one help document with no vademecum
			// documents runs that entry's command (Item1) with its parameter (Item2) directly. Any
			// other case, such as two help documents, or one plus vademecum documents, opens
			// SelectionPopup for a choice.
			if(ViewModel.HelpDocuments != null && ViewModel.HelpDocuments.Any()) {
				if(ViewModel.HelpDocuments.Count() == 1) {
					if(ViewModel.VademekumDocuments == null || !ViewModel.VademekumDocuments.Any()) {
						var command = ViewModel.HelpDocuments.ElementAt(0).Item1;
						command.Execute(ViewModel.HelpDocuments.ElementAt(0).Item2);
						return;
					}
				}
				this.SelectionPopup.IsOpen = true; 
				return;
			}
			ViewModel.ShowHelpCommand.Execute(null);
		}
		#endregion

	    private void ModalPresenter_OnModalContentShown(object sender, RoutedEventArgs e)
	    {
	        // Opacity and offset are reset on every show so the entrance replays: content starts
	        // 65 units above its place and transparent, then eases both offsets back to 0 and
	        // opacity to 1.
	        this.modalContentWrapperGrid.Opacity = 0;
	        (this.modalContentWrapperGrid.RenderTransform as TranslateTransform).Y = -65;

            ArtefactAnimator.AddEase(this.modalContentWrapperGrid.RenderTransform as TranslateTransform, new object[] { "offsetx", "offsety" }, new object[] { 0, 0 }, .5, AnimationTransitions.BackEaseOut, 0.2);
	        ArtefactAnimator.AddEase(this.modalContentWrapperGrid, "alpha", 1, .3, AnimationTransitions.CircEaseOut, 0.2);
	    }

		#region ProduclineSwitching

		/// <summary>
		/// A null customMessage falls back to the localized default; the second line is always the
		/// localized wait text.
		/// </summary>
		public void ShowProductLineChangingIndicator(string customMessage = null) {
			var infos = new List<string>
			{
				customMessage ?? new LocTextExtension(DICTIONARY, "FachbereichWechsel").ResolveValue(),
				new LocTextExtension(DICTIONARY, "Warten").ResolveValue()
			};

			// The field keeps only the latest indicator window, which is the one
			// CloseProductLineChangingIndicator closes; the shell stays disabled until then.
			indicateProductLineSwitchScreenWindow = new IndicateProductLineSwitchScreen();
			indicateProductLineSwitchScreenWindow.SetInfos(infos);
			indicateProductLineSwitchScreenWindow.Owner = this;
			indicateProductLineSwitchScreenWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			indicateProductLineSwitchScreenWindow.Show();
			indicateProductLineSwitchScreenWindow.BringIntoView();
			this.IsEnabled = false;
		}

		public void CloseProductLineChangingIndicator() {
			// The shell is re-enabled even if no indicator was ever shown; the null check covers a
			// close before any show.
			this.IsEnabled = true;

			if (indicateProductLineSwitchScreenWindow != null) {
				indicateProductLineSwitchScreenWindow.Close();
			}
		}
		#endregion

		#region IShell Members

		#region Progress Indicator

		public void ShowProgessIndicator(ProgessIndicatorType progessIndicatorType) {
			// While an indicator is showing, further requests change nothing, so the first
			// requested style stays until CloseProgressIndicator. A type other than the three
			// listed keeps the current style.
			if (BusyDecorator.IsBusyIndicatorShowing)
				return;

			if (progessIndicatorType == ProgessIndicatorType.PitLoad)
				this.BusyDecorator.Style = this.FindResource("ProgressLoadingIndicatorStyle") as Style;

			if (progessIndicatorType == ProgessIndicatorType.PitStore)
				this.BusyDecorator.Style = this.FindResource("ProgressStoreIndicatorStyle") as Style;

			if (progessIndicatorType == ProgessIndicatorType.PitNew)
				this.BusyDecorator.Style = this.FindResource("ProgressNewIndicatorStyle") as Style;
			this.GridBusy.Visibility = Visibility.Visible;
			this.BusyDecorator.IsBusyIndicatorShowing = true;

			// Pumps pending UI work and refreshes modalPresenter so the busy indicator is drawn
			// before control returns to the caller.
			DispatcherService.ProcessUiTasks();
			DispatcherService.Refresh(this.modalPresenter);
			DispatcherService.ProcessUiTasks();
		}

		public void CloseProgressIndicator() {
			this.BusyDecorator.IsBusyIndicatorShowing = false;
			this.GridBusy.Visibility = Visibility.Collapsed;
		}

		#endregion

		#region Clipboard

		/* Execute first at Click to resize and set position */
		private void SetAllowedSize() {
			// Room is measured from the popup's origin to the bottom and right edges of the
			// top-most element: height 1000 with origin Y 200 gives 730; width 1600 with origin X
			// 1200 gives 750.
			var topMostUIElement = UIUtils.GetTopMostUIElement(this);
			var clipboardOrigin = puClipboard.TranslatePoint(new Point(0, 0), topMostUIElement);
			
			this.allowedHeight = topMostUIElement.RenderSize.Height - clipboardOrigin.Y - 70;
			this.allowedWidth = topMostUIElement.RenderSize.Width - clipboardOrigin.X + 350;
		}

		/* Show on Click the Panel with Thumb */
		private void ShowClipboard(object sender, RoutedEventArgs e) {
			this.SetAllowedSize();

			// The popup is shrunk to fit before opening; when the width is clamped the arrow
			// margin follows as allowedWidth minus 390, e.g. 750 gives 360.
			if (puClipboard.Height > this.allowedHeight)
				puClipboard.Height = this.allowedHeight;
			if (puClipboard.Width > this.allowedWidth) {
				puClipboard.Width = this.allowedWidth;
				var newMargin = this.allowedWidth - 390;
				borderMarkerArrow2.Margin = new Thickness(0, -4, newMargin, 0);
			}


			puClipboard.IsOpen = true;
		}

		private void onDragStarted(object sender, DragStartedEventArgs e) {
			// muss nach MouseDown ausgef¸hrt werden da vorher SetAllowSize() ausgef¸hrt wird
			this.SetAllowedSize();

			// Visual Cusor
			var thumb = (Thumb)sender;
			thumb.Cursor = Cursors.Hand;
		}

		private void onDragDelta(object sender, DragDeltaEventArgs e) {
			// neue Size 
			var newHeight = puClipboard.Height + e.VerticalChange;
			var newWidth = puClipboard.Width + e.HorizontalChange;
			// The arrow's right margin moves by the same horizontal change as the width, keeping
			// it aligned with the resized popup.
			var newMargin = borderMarkerArrow2.Margin.Right + e.HorizontalChange;

			// Max and Min Values for Popup
			if (newWidth > 410 && newWidth < this.allowedWidth && newHeight > 200 && newHeight < this.allowedHeight) {
				// A drag step is applied only if both sizes stay strictly inside the bounds: width
				// between 410 and allowedWidth, height between 200 and allowedHeight. A step
				// crossing any bound is dropped whole, for example a width of 400 keeps the
				// previous size.
				puClipboard.Width = newWidth;
				puClipboard.Height = newHeight;
				borderMarkerArrow2.Margin = new Thickness(0, -4, newMargin, 0);
			}
		}

		private void onDragCompleted(object sender, DragCompletedEventArgs e) {
			var thumb = (Thumb)sender;
			// Clearing the cursor restores the inherited one after the drag.
			thumb.Cursor = null;
		}

		private void Minimize_OnClick(object sender, RoutedEventArgs e) {
			WindowState = WindowState.Minimized;
		}

		private void Close_OnClick(object sender, RoutedEventArgs e) {
			this.Close();
		}

		private void Restore_OnClick(object sender, RoutedEventArgs e) {
			WindowState = WindowState.Normal;
		}

		private void Maximize_OnClick(object sender, RoutedEventArgs e) {
			WindowState = WindowState.Maximized;
		}

		private void ShellWindow_OnStateChanged(object sender, EventArgs e) {
			// Swaps the restore and maximize buttons; a minimized state leaves both as they were.
			if (WindowState == WindowState.Maximized) {
				Restore.Visibility = Visibility.Visible;
				Maximize.Visibility = Visibility.Collapsed;
			}
			else if (WindowState == WindowState.Normal) {
				Restore.Visibility = Visibility.Collapsed;
				Maximize.Visibility = Visibility.Visible;
			}
		}

        private void ShellWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);

            // get around controlbox buttons initially not visible until clicked
            WindowState = WindowState.Maximized;

            // Force a UI THread Render
            Dispatcher.Invoke(delegate { }, DispatcherPriority.Render);

            WindowState = WindowState.Normal;

            // Force a UI THread Render
            Dispatcher.Invoke(delegate { }, DispatcherPriority.Render);

            WindowState = WindowState.Maximized;

            // bring the window to frontview after it has been shown...
            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The 500 ms wait runs as its own task so the UI thread is not blocked; the
            // continuation uses the scheduler captured from the UI context, so BringToFront runs
            // on the UI thread.
            var helper = new Task(param => Thread.Sleep(500), null);

            helper.ContinueWith(e1 => this.BringToFront(), taskScheduler);

            helper.Start();
        }

        #endregion

        #endregion

        private void puClipboard_Closed(object sender, EventArgs e)
        {
            // Notes are saved whenever the popup closes, but only if the command allows it at that
            // moment.
            if (this.ViewModel.SaveNotizenCommand.CanExecute(null))
                this.ViewModel.SaveNotizenCommand.Execute(null);
        }

        private void SetBorderMarkPosition(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                // The button's position relative to the window sets the arrow's right margin: a
                // window width of 1200 with the button at X 1000 gives 1200 - (1000 + 44) = 156.
                var p = button.TransformToAncestor(this).Transform(new Point(0, 0));

                var setPosition = this.Width - (p.X + 22 + 14 + 8);
                this.borderMarkerArrow.Margin = new Thickness(0, -4, setPosition, 0);
            }
        }
    }
}
