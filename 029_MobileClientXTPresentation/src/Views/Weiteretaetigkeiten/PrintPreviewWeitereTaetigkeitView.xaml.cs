/*
 * Code-behind for a report print-preview control. It shows and hides a loading overlay, and passes
 * scroll offsets from the embedded DocumentPrintView to the selected report. It builds option
 * controls at run time from the selected report's tag groups and writes the user's choices into
 * the view model's StoredReportOptionsInfo. Each time the options panel opens or closes, the old
 * generated controls are detached and cleared first. Closing through the toggle runs
 * AcceptReportSettingsCommand. Signature canvases copy their signature into the bound Unterschrift
 * and raise a change on the selected report.
 */
using Artefact.Animation;
using DevExpress.XtraPrinting;
using MahApps.Metro.Controls;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel.Composition;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.UIElements;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Applications;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten
{
    /// <summary>
    /// Interaction logic for PrintPreviewWeitereTaetigkeitView.xaml
    /// </summary>
    public partial class PrintPreviewWeitereTaetigkeitView : UserControl, IPrintPreviewView
    {
        private const string DICTIONARY = "Client:Presentation.Views.Kontrolle.PrintPreviewWeitereTaetigkeitViewRes";
        /// <summary>
        /// Handed to any signature canvas that asks for a device manager through its request event.
        /// </summary>
        private readonly ISignatureDeviceManager signatureDeviceManager;

        public PrintPreviewWeitereTaetigkeitView(ISignatureDeviceManager signatureDeviceManager)
        {
            this.signatureDeviceManager = signatureDeviceManager;
            InitializeComponent();
        }

        /// <summary>
        /// Is null when DataContext is not this view model type. Most members below dereference it
        /// without a check, so they rely on the DataContext already being set.
        /// </summary>
        private MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten.PrintPreviewWeitereTaetigkeitViewModel ViewModel
        {
            get
            {
                return this.DataContext as MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten.PrintPreviewWeitereTaetigkeitViewModel;
            }
        }

        /// <summary>
        /// Flips the overlay and the content's enabled state separately, so it matches
        /// StartWait/StopWait only while the two are in step. For example, after StopWait, one call
        /// shows the overlay and disables the content.
        /// </summary>
        public void StartStopWait()
        {
            if (LoadingWait.Visibility == Visibility.Visible)
            {
                LoadingWait.Visibility = Visibility.Hidden;
            }
            else
            {
                LoadingWait.Visibility = Visibility.Visible;
            }

            content.IsEnabled = !content.IsEnabled;
        }

        public void StartWait()
        {
            LoadingWait.Visibility = Visibility.Visible;
            content.IsEnabled = false;
        }

        public void StopWait()
        {
            LoadingWait.Visibility = Visibility.Hidden;
            content.IsEnabled = true;
        }


        /// <summary>
        /// Walks the visual tree under pUnterschriften and clears every ManualSignature canvas
        /// found. It leaves the bound Unterschrift data untouched, unlike RemoveSignatureClick.
        /// </summary>
        public void ClearSignatures()
        {
            foreach (var signature in UIUtils.FindVisualChildren<ManualSignature>(pUnterschriften))
            {
                signature.ClearSignature();
            }
        }

        public void SwitchReportOptionsPanel(bool show = false)
        {
            // Toggles only when the current state differs from the request. For example,
            // show=false with the panel visible closes it and accepts the settings. With no
            // selected report, OpenReportSettings returns at once and nothing changes.
            if ((show && GridReportSettings.Visibility != Visibility.Visible) || !show && GridReportSettings.Visibility == Visibility.Visible)
            {
                OpenReportSettings(null, null);
            }
        }

        /// <summary>
        /// Hooks the scroll callback only when the hosted content is a DocumentPrintView; otherwise
        /// it does nothing.
        /// </summary>
        public void InitializeDocumentPreviewEvents()
        {
            if (content != null && content.Content != null)
            {
                var dpv = content.Content as DocumentPrintView;
                if (dpv != null)
                {
                    dpv.ScrollPosChangedAction = ScrollViewerOnScrollChanged;
                }
            }
        }

        /// <summary>
        /// Stores the offset on the selected report so that report keeps its last scroll position.
        /// </summary>
        private void ScrollViewerOnScrollChanged(double verticaloffset)
        {
            if (this.ViewModel.SelectedReport != null)
            {
                ViewModel.SelectedReport.LastVerticalScrollPosition = verticaloffset;
            }
        }

        /// <summary>
        /// Acts as a toggle and also serves as a click handler, which is why sender and e may be
        /// null. Generated controls are discarded before either branch, so reopening always
        /// rebuilds from current stored values.
        /// </summary>
        private void OpenReportSettings(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.SelectedReport == null)
            {
                return;
            }

            CleanReportOptions();

            if (GridReportSettings.Visibility == Visibility.Visible)
            {
                GridReportSettings.Visibility = Visibility.Collapsed;
                // Closing through this path commits the choices; BtnOk_OnClick only hides the
                // panel.
                ViewModel.AcceptReportSettingsCommand.Execute(null);
                return;
            }

            DisplayReportOptions();
            GridReportSettings.Visibility = Visibility.Visible;
            // Starts with a bottom margin equal to the content height, then eases it to 0
            // (duration argument 0.5), which slides the panel into place.
            GridReportSettings.Margin = new Thickness(0, 0, 0, content.ActualHeight);
            ArtefactAnimator.AddEase(GridReportSettings, "marginbottom", 0, 0.5, AnimationTransitions.CubicEaseInOut);
        }

        /// <summary>
        /// Adds, for each tag group, a header and a WrapPanel to spOptionsFrame. The first tag's
        /// Type decides the control kind for the whole group. Each control's Name is the tag Key,
        /// which the handlers later use to find the stored tag. A key that is not a valid WPF
        /// element name makes the Name setter throw.
        /// </summary>
        private void DisplayReportOptions()
        {
            foreach (var infogroupname in ViewModel.SelectedReport.ReportInfo.GetTagGroups())
            {
                var tags = ViewModel.SelectedReport.ReportInfo.GetTags(infogroupname);
                // FirstOrDefault on an empty group would give null here, so every group is
                // expected to hold at least one tag.
                spOptionsFrame.Children.Add(new TextBlock() { FontSize = 15, Margin = new Thickness(6), Text = tags.FirstOrDefault().Group });
                var wp = new WrapPanel();
                switch (tags.FirstOrDefault().Type)
                {
                    case OptionType.CheckBoxed:
                        {
                            wp.Orientation = Orientation.Horizontal;
                            foreach (var rit in tags)
                            {
                                var cb = new CheckBox();
                                cb.Margin = new Thickness(12, 8, 8, 8);
                                cb.HorizontalAlignment = HorizontalAlignment.Center;
                                cb.VerticalAlignment = VerticalAlignment.Center;
                                cb.VerticalContentAlignment = VerticalAlignment.Bottom;
                                cb.Name = rit.Key;
                                cb.Content = rit.Title;
                                var storedval = GetStoredReportInfoTag(rit.Key);
                                // A stored tag with a non-empty Value means checked. The handlers
                                // are attached after this, so restoring the state writes nothing
                                // back.
                                cb.IsChecked = storedval != null && !String.IsNullOrEmpty(storedval.Value);
                                cb.Checked += CbOnChecked;
                                cb.Unchecked += CbOnChecked;
                                wp.Children.Add(cb);
                            }
                            break;
                        }
                    case OptionType.RadioBoxed:
                        {
                            wp.Orientation = Orientation.Horizontal;
                            Style radioButtonStyle = (Style)this.FindResource("CustomRadioButton");
                            var radiobuttonOptions = new List<RadioButton>();
                            foreach (var rit in tags)
                            {
                                var rb = new RadioButton();
                                rb.Style = radioButtonStyle;
                                rb.Margin = new Thickness(12, 8, 8, 8);
                                rb.HorizontalAlignment = HorizontalAlignment.Center;
                                rb.VerticalAlignment = VerticalAlignment.Center;
                                rb.Name = rit.Key;
                                // Sharing the group name makes radios of one tag group mutually
                                // exclusive.
                                rb.GroupName = rit.Group;
                                rb.Content = rit.Title;
                                var storedval = GetStoredReportInfoTag(rit.Key);
                                rb.IsChecked = storedval != null && !String.IsNullOrEmpty(storedval.Value);
                                rb.Checked += RbOnChecked;
                                rb.Unchecked += RbOnChecked;
                                wp.Children.Add(rb);
                                radiobuttonOptions.Add(rb);
                            }
                            if (radiobuttonOptions.Count > 0)
                            {
                                // When nothing was stored, the first radio is checked. Its handler
                                // is already attached, so this stores "checked" for that first
                                // key.
                                if (radiobuttonOptions.All(btn => btn.IsChecked == false))
                                {
                                    radiobuttonOptions[0].IsChecked = true;
                                }
                            }
                            break;
                        }
                    case OptionType.InputField:
                        {
                            wp.Orientation = Orientation.Horizontal;

                            foreach (var rit in tags)
                            {
                                var lbl = new Label();
                                lbl.Margin = new Thickness(8, 8, 0, 8);
                                lbl.Content = rit.Title;
                                lbl.HorizontalAlignment = HorizontalAlignment.Center;
                                lbl.VerticalAlignment = VerticalAlignment.Center;
                                wp.Children.Add(lbl);

                                var tb = new TextBox();
                                tb.Margin = new Thickness(4, 8, 8, 8);
                                tb.HorizontalAlignment = HorizontalAlignment.Center;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Name = rit.Key;
                                var storedval = GetStoredReportInfoTag(rit.Key);
                                // The text box restores its stored text, but a new value is saved
                                // only when it loses keyboard focus.
                                if (storedval != null)
                                { tb.Text = storedval.Value; }
                                tb.MinWidth = 100;
                                tb.LostKeyboardFocus += TbOnLostFocus;
                                wp.Children.Add(tb);
                            }
                            break;
                        }
                    // Other option types are shown read-only, as labels holding each tag's Value
                    // stacked vertically.
                    default:
                        {
                            wp.Orientation = Orientation.Vertical;
                            foreach (var rit in tags)
                            {
                                var lbl = new Label();
                                lbl.Margin = new Thickness(8);
                                lbl.Content = rit.Value;
                                wp.Children.Add(lbl);
                            }
                            break;
                        }
                }
                spOptionsFrame.Children.Add(wp);
            }
        }

        /// <summary>
        /// Finds the first stored tag whose key matches exactly (ordinal comparison). With
        /// create=true, a missing key gets a new tag holding only Key, appended to
        /// StoredReportOptionsInfo. A null or empty key returns null even when create is set.
        /// </summary>
        private ReportInfoTag GetStoredReportInfoTag(string key, bool create = false)
        {
            if (String.IsNullOrEmpty(key))
            {
                return null;
            }
            var rit = ViewModel.StoredReportOptionsInfo.FirstOrDefault(srit => string.Equals(srit.Key, key));
            if (create && rit == null)
            {
                rit = new ReportInfoTag { Key = key };
                ViewModel.StoredReportOptionsInfo.Add(rit);
            }

            return rit;
        }

        /// <summary>
        /// Handles both Checked and Unchecked, so switching radios updates both entries. For
        /// example, with A checked, clicking B fires A's Unchecked (A's Value becomes null) and
        /// then B's Checked (B's Value becomes "checked").
        /// </summary>
        private void RbOnChecked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            if (rb == null)
            {
                return;
            }
            var rit = GetStoredReportInfoTag(rb.Name, true);
            rit.Type = OptionType.RadioBoxed;
            rit.Value = rb.IsChecked.GetValueOrDefault() && rb.IsChecked.HasValue ? "checked" : null;
        }

        /// <summary>
        /// Empty text is stored as null, the same as having no value.
        /// </summary>
        private void TbOnLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            var rit = GetStoredReportInfoTag(tb.Name, true);
            rit.Type = OptionType.InputField;
            rit.Value = String.IsNullOrEmpty(tb.Text) ? null : tb.Text;
        }

        /// <summary>
        /// Stores "checked" when ticked and null when unticked; a null IsChecked also stores null.
        /// </summary>
        private void CbOnChecked(object sender, RoutedEventArgs routedEventArgs)
        {
            var cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }
            var rit = GetStoredReportInfoTag(cb.Name, true);
            rit.Type = OptionType.CheckBoxed;
            rit.Value = cb.IsChecked.GetValueOrDefault() && cb.IsChecked.HasValue ? "checked" : null;
        }

        /// <summary>
        /// Detaches the radio and check box handlers from the generated controls before removing
        /// them, so removed controls no longer write to the stored options.
        /// </summary>
        private void CleanReportOptions()
        {
            foreach (var wp in spOptionsFrame.Children.OfType<WrapPanel>())
            {
                foreach (var child in wp.Children)
                {
                    if (child is RadioButton)
                    {
                        ((RadioButton)child).Checked -= RbOnChecked;
                        ((RadioButton)child).Unchecked -= RbOnChecked;
                    }
                    else if (child is CheckBox)
                    {
                        ((CheckBox)child).Checked -= CbOnChecked;
                        ((CheckBox)child).Unchecked -= CbOnChecked;
                    }
                    else if (child is TextBlock)
                    {
                        ((TextBlock)child).LostKeyboardFocus -= TbOnLostFocus;
                    }
                }
            }

            spOptionsFrame.Children.Clear();
        }

        /// <summary>
        /// Only hides the panel and does not execute AcceptReportSettingsCommand.
        /// </summary>
        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            GridReportSettings.Visibility = Visibility.Collapsed;
        }

        private void SignatureCanvas_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var ms = sender as ManualSignature;
            SetSignature(ms);
        }

        private void SignatureCanvas_OnSignatureSetWithDialogEvent(object sender, EventArgs e)
        {
            var ms = sender as ManualSignature;
            SetSignature(ms);
        }

        /// <summary>
        /// Ignores a null canvas or a canvas whose DataContext is not an Unterschrift. Otherwise it
        /// copies the canvas signature into the data and notifies the selected report, if there is
        /// one.
        /// </summary>
        private void SetSignature(ManualSignature ms)
        {
            if (ms != null)
            {
                var u = ms.DataContext as Unterschrift;
                if (u != null)
                {
                    u.Signatur = ms.Signature;
                    if (this.ViewModel.SelectedReport != null)
                    {
                        this.ViewModel.SelectedReport.RaiseSignatureChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Runs CanContinueLoading with this type and the DataContext first, then hooks scrolling.
        /// Last, it makes sure the options panel is closed, which accepts the settings if the panel
        /// was open.
        /// </summary>
        private void PrintPreviewKontrolleView_OnLoaded(object sender, RoutedEventArgs e)
        {
            MobileClientXT.Foundation.CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
            InitializeDocumentPreviewEvents();
            SwitchReportOptionsPanel(false);
        }

        /// <summary>
        /// Clears the bound signature and notifies the report, then clears the canvas itself. It
        /// reaches the canvas by climbing from the button to its parent Grid, then a Border, then
        /// that Border's parent Grid, and taking the first ManualSignature below it, so it depends
        /// on that XAML nesting.
        /// </summary>
        private void RemoveSignatureClick(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                var u = b.DataContext as Unterschrift;
                if (u != null)
                {
                    u.Signatur = null;
                    if (this.ViewModel.SelectedReport != null)
                    {
                        this.ViewModel.SelectedReport.RaiseSignatureChanged();
                    }
                }

                var bd = (b.Parent as Grid).Parent as Border;
                var ms = UIUtils.FindVisualChild<ManualSignature>(bd.Parent as Grid);
                ms.ClearSignature();
            }
        }

        private void SignatureCanvas_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Turns a Hidden or Collapsed panel into Collapsed and leaves a visible one open.
            if (this.ViewModel != null && GridReportSettings.Visibility != Visibility.Visible)
            {
                this.GridReportSettings.Visibility = Visibility.Collapsed;
            }
            (sender as ManualSignature).ClearSignature();
            (sender as ManualSignature).CanShowSignatureDialog = true;
        }

        /// <summary>
        /// Answers the canvas's request by placing the injected device manager into the event args.
        /// </summary>
        private void SignatureCanvas_OnRequestSignatureDeviceManagerEvent(object sender, EventArgs<ISignatureDeviceManager> e)
        {
            e.Value = signatureDeviceManager;
        }

        /// <summary>
        /// Delegates to the view model's validation of the print preview.
        /// </summary>
        private void ToggleSaveReport(object sender, RoutedEventArgs e)
        {
            ViewModel.ValidatePrintPreview();
        }
    }
}
