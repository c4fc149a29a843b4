/*
 * Drives a view whose part-selection buttons sit in GrMainButtons beside a detail presenter. On
 * load it resets the presenter and hides every button. If the view model asks for it, it runs the
 * first button's command and selects that part. It then checks the button matching SelectedPart
 * and fades the visible buttons in one after another. Clicks write the button's Name into the view
 * model's SelectedPart. PrepareForDocumentRender shrinks the presenter, and the load path undoes
 * that.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Applications;
using Artefact.Animation;
using System.Windows.Media.Animation;
using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using NLog;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten {
    public partial class DocumentWeitereTaetigkeitBaseView : UserControl, IDocumentWeitereTaetigkeitView {
        /// <summary>
        /// UpdateRenderDummy queues this no-op at Background priority and blocks until it runs, so
        /// work queued before it at higher priority, such as layout and rendering, is processed
        /// first.
        /// </summary>
        private static readonly Action EmptyDelegate = delegate { };
        /// <summary>
        /// Stays false from load until the last fade finishes, so BtnOnIsEnabledChanged does not
        /// override opacity while the fade is still running.
        /// </summary>
        private bool animButtonsCompleted;
        private readonly IConfigurationService licenseService;

        public DocumentWeitereTaetigkeitBaseView(IConfigurationService licenseService) {
            InitializeComponent();
            this.licenseService = licenseService;
        }

        /// <summary>
        /// The fade leaves disabled buttons at 0.5, so a button that becomes enabled after the fade
        /// is raised to full opacity here.
        /// </summary>
        private void BtnOnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
            if (sender is FrameworkElement && !(bool)dependencyPropertyChangedEventArgs.OldValue && (bool)dependencyPropertyChangedEventArgs.NewValue && animButtonsCompleted) {
                (sender as FrameworkElement).Opacity = 1;
            }
        }

        /// <summary>
        /// Resolved through ViewHelper on every access rather than cached, which is why
        /// MarkSelectedPartButton checks it for null.
        /// </summary>
        private DocumentWeitereTaetigkeitBaseViewModel ViewModel {
            get { return ViewHelper.GetMobilViewModel<DocumentWeitereTaetigkeitBaseViewModel>(this); }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // Skips all setup when CommonUtils reports that loading should not continue for this
            // type and DataContext.
            if(!CommonUtils.CanContinueLoading(this.GetType(), DataContext)) {
                return;
            }
            ResetKontrollDetailPresenter();
            this.animButtonsCompleted = false;
            foreach(var btn in GrMainButtons.FindVisualChildren<AnimatableButton>()) {
                btn.Opacity = 0;
                btn.IsEnabledChanged += BtnOnIsEnabledChanged;
            }
            var firstBtn = GrMainButtons.FindVisualChildren<AnimatableButton>().FirstOrDefault();
            if(firstBtn != null) {
                // Runs only while the flag is set and clears it afterwards, so later loads keep
                // the user's current selection. The null event args are fine because
                // HandleWtPartClick reads only the sender.
                if(ViewModel.SelectFirstProcessStepOnShow && firstBtn.Command != null) {
                    firstBtn.Command.Execute(null);
                    this.HandleWtPartClick(firstBtn, null);
                    ViewModel.SelectFirstProcessStepOnShow = false;
                }
            }
            MarkSelectedPartButton();
            // Start delays are staggered by grid row. The first visible button starts at 0.08 s,
            // the second at 0.16 s and the third at 0.24 s. Each fades over 0.3 s to 1, or to 0.5
            // if disabled, while hidden buttons stay at 0.
            double timeOffset = 0.08;
            EaseObject lastEaseObject = null;
            foreach(var btn in from b in GrMainButtons.FindVisualChildren<AnimatableButton>() where b.Visibility == Visibility.Visible orderby Grid.GetRow(b) select b) {
                lastEaseObject = ArtefactAnimator.AddEase(btn, "alpha", btn.IsEnabled ? 1 : 0.5, 0.3, AnimationTransitions.CubicEaseIn, timeOffset);
                timeOffset += 0.08;
            }
            // All fades share one duration, so the last one added finishes last. If no button is
            // visible, the flag stays false.
            if(lastEaseObject != null) {
                lastEaseObject.OnComplete((easeObject, percent) => {
                    animButtonsCompleted = true;
                });
            }
        }

        public void FadeInDocumentationDetail() {
        }

        public void FadeOutDocumentationDetail() {
        }

        private void HandleWtPartClick(object sender, RoutedEventArgs e) {
            if (sender is AnimatableButton) {
                var button = sender as AnimatableButton;
                // The button's Name serves as the part key that MarkSelectedPartButton compares
                // against.
                this.ViewModel.SelectedPart = button.Name;
                this.MarkSelectedPartButton();
            }
        }

        public void MarkSelectedPartButton() {
            if (ViewModel == null) {
                return;
            }
            foreach (var ucButton in GrMainButtons.FindVisualChildren<AnimatableButton>()) {
                // The comparison is ordinal, so a SelectedPart that matches no Name leaves every
                // button unchecked.
                ucButton.IsChecked = string.Equals(ViewModel.SelectedPart, ucButton.Name);
            }
        }

        public void UpdateRenderDummy() {
            this.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Background);
        }

        public void RecalcBoundings() {
            AdjustScrollbars(this.ActualWidth, this.ActualHeight);
        }

        private void AdjustScrollbars(double width, double height) {
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        public void PrepareForDocumentRender() {
            // Pins the presenter to the top-left at 1×1 before a document render.
            // ResetKontrollDetailPresenter restores it.
            this.WeitereTaetigikeitDetailPresenter.VerticalAlignment = VerticalAlignment.Top;
            this.WeitereTaetigikeitDetailPresenter.HorizontalAlignment = HorizontalAlignment.Left;
            this.WeitereTaetigikeitDetailPresenter.Width = 1;
            this.WeitereTaetigikeitDetailPresenter.Height = 1;
        }

        private void ResetKontrollDetailPresenter() {
            this.WeitereTaetigikeitDetailPresenter.VerticalAlignment = VerticalAlignment.Stretch;
            this.WeitereTaetigikeitDetailPresenter.HorizontalAlignment = HorizontalAlignment.Stretch;
            // NaN sets Width and Height back to automatic sizing, undoing the fixed 1×1 size.
            this.WeitereTaetigikeitDetailPresenter.Width = double.NaN;
            this.WeitereTaetigikeitDetailPresenter.Height = double.NaN;
        }

        private void gridStore_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // This is a preview (tunnelling) handler, so InfoBoard appears on any mouse button
            // press before child elements handle it.
            InfoBoard.Show();
        }

        /// <summary>
        /// Explicit IView implementation that forwards straight to the control's own DataContext.
        /// </summary>
        object IView.DataContext {
            get {
                return this.DataContext;
            }
            set {
                this.DataContext = value;
            }
        }
    }
}
