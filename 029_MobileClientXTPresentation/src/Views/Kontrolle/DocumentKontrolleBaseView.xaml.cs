/*
 * Code-behind for a Kontrolle document view. On load it hides its step buttons and places them in
 * grid rows in the order of the process steps from the license's Fachbereich settings. It can
 * trigger the first configured step, checks the button whose Name equals the view model's
 * SelectedPart, and then fades the visible buttons in one after another. A flag set when the last
 * fade ends lets buttons that become enabled later jump to full opacity. Clicking a part button
 * sets SelectedPart and shows the save button.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Artefact.Animation;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements;
using MobileClientXT.Domain.Settings;
using System.Windows.Threading;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
	public partial class DocumentKontrolleBaseView : IDocumentKontrolleView
	{
		/// <summary>
		/// Stays false until the last button fade completes, so earlier enable changes leave
		/// opacity to the running animation.
		/// </summary>
		private bool animButtonsCompleted;
		private readonly IConfigurationService licenseService;

		public DocumentKontrolleBaseView(IConfigurationService licenseService)
		{
			InitializeComponent();
			this.licenseService = licenseService;
		}

		private void BtnOnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only a change from disabled to enabled after the fades sets full opacity, since
			// disabled buttons were faded to 0.5.
			if (sender is FrameworkElement  && (bool)e.OldValue == false && (bool)e.NewValue && animButtonsCompleted)
			{
				(sender as FrameworkElement).Opacity = 1;
			}
		}

        private DocumentKontrolleBaseViewModel ViewModel => this.GetMobilViewModel<DocumentKontrolleBaseViewModel>();
      
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// When this check fails nothing below runs, so buttons keep their current opacity and
			// rows.
			if (CommonUtils.CanContinueLoading(GetType(), DataContext) == false)
			{
				return;
			}
			ResetKontrollDetailPresenter();
			animButtonsCompleted = false;
            foreach (var fw in GrMainButtons.FindVisualChildren<AnimatableButton>())
			{
				// Buttons start invisible and the staggered fade below brings them in.
				fw.Opacity = 0;
				fw.IsEnabledChanged += BtnOnIsEnabledChanged;
			}

            KontrolleProcessStepElement[] pssItems = licenseService.GetLicenseInfo().GetFachbereichSettings().KontrolleProcessStepElements;
            
            var firstElementSelected = true;
            if (pssItems != null)
            {
                for (int i = 0; i < pssItems.Length; i++)
                {
                    var pse = pssItems[i];
                    var pses = pse.ToString();

                    // A step button carries its step in Tag; its Name stays the part name the
                    // controllers compare SelectedPart with (e.g. "btnPrintPreview").
                    AnimatableButton fw = GrMainButtons.FindVisualChildren<AnimatableButton>().FirstOrDefault(btn => btn.Tag as string == pses);
                    if (fw == null) continue;
                    // The row follows the step's index in the settings array, so the third
                    // configured step goes to row 2. Buttons with no matching step keep their XAML
                    // row.
                    fw.SetValue(Grid.RowProperty, i);

                    // Only the first matched button that has a command is triggered, and only when
                    // the view model requests it. The request is then cleared.
                    if (!firstElementSelected || !ViewModel.SelectFirstProcessStepOnShow || fw.Command == null)
                        continue;
                    
                    fw.Command.Execute(null);
                    // Passing the button to the click handler sets SelectedPart and shows the save
                    // button, which the next lines hide again.
                    HandleKontrollPartClick(fw, null);
                    ViewModel.SelectFirstProcessStepOnShow = false;
                    firstElementSelected = false;
                    ViewModel.IsSaveButtonVisible = false;
                }
            }
            
            MarkSelectedPartButton();

            // Buttons fade in row order with delays of 0.08, 0.16, 0.24 and so on, each over 0.3.
            // Enabled buttons end at 1 and disabled ones at 0.5.
            double btnAnimationDelay = 0.08;
            EaseObject lastAnim = null;
            foreach (AnimatableButton fw in from AnimatableButton b in GrMainButtons.FindVisualChildren<AnimatableButton>()
            								where b.Visibility == Visibility.Visible
            								orderby (int)b.GetValue(Grid.RowProperty)
										    select b)
            {
                lastAnim = ArtefactAnimator.AddEase(fw, "alpha", fw.IsEnabled ? 1 : 0.5, 0.3, AnimationTransitions.CubicEaseIn, btnAnimationDelay);
                btnAnimationDelay = btnAnimationDelay + 0.08;
            }
            // With no visible button, lastAnim stays null and animButtonsCompleted stays false.
            if (lastAnim != null) lastAnim.OnComplete((easeObject, percent) => animButtonsCompleted = true);
        }

		public void FadeInDocumentationDetail()
		{
		}

		public void FadeOutDocumentationDetail()
		{
		}

		private void HandleKontrollPartClick(object sender, RoutedEventArgs e)
		{
			if (sender is AnimatableButton)
			{
				var b = sender as AnimatableButton;
				ViewModel.SelectedPart = b.Name;
				MarkSelectedPartButton();
				ViewModel.IsSaveButtonVisible = true;
			}
		}

		public void MarkSelectedPartButton()
		{
			if (ViewModel == null)
			{
				return;
			}

			foreach (AnimatableButton b in GrMainButtons.FindVisualChildren<AnimatableButton>())
			{
				// A null SelectedPart leaves every button with a name unchecked.
				b.IsChecked = string.Equals(ViewModel.SelectedPart, b.Name);
			}
		}

		private static readonly Action EmptyDelegate = delegate { };
		public void UpdateRenderDummy()
		{
			// Invoking an empty delegate at Background priority blocks until the dispatcher has
			// run the higher-priority work queued before it, such as layout and rendering.
			Dispatcher.Invoke(DispatcherPriority.Background, EmptyDelegate);
		}

		public void RecalcBoundings()
		{
			AdjustScrollbars(ActualWidth, ActualHeight);
		}


		private void AdjustScrollbars(double width, double height)
		{
		}

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
		}

		public void PrepareForDocumentRender()
		{
			this.KontrollDetailPresenter.VerticalAlignment = VerticalAlignment.Top;
			this.KontrollDetailPresenter.HorizontalAlignment = HorizontalAlignment.Left;
			// The detail presenter is shrunk to 1x1 at the top left, and
			// ResetKontrollDetailPresenter undoes this on the next load.
			this.KontrollDetailPresenter.Width = 1;
			this.KontrollDetailPresenter.Height = 1;
		}

		private void ResetKontrollDetailPresenter()
		{
			this.KontrollDetailPresenter.VerticalAlignment = VerticalAlignment.Stretch;
			this.KontrollDetailPresenter.HorizontalAlignment = HorizontalAlignment.Stretch;
			// NaN restores automatic sizing, so the stretch alignment takes effect again.
			this.KontrollDetailPresenter.Width = double.NaN;
			this.KontrollDetailPresenter.Height = double.NaN;
		}

		private void gridStore_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            InfoBoard.Show();
        }

		private void BackUp_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.IsSaveButtonVisible = false;
		}
	}
}
