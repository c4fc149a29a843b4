/*
 * Code-behind for a print preview screen. It shows and hides a wait overlay, tracks the preview's
 * scroll position per report, and reorders list entries by drag and drop or sort buttons. It also
 * builds a report-options panel at run time from the selected report's tag groups and captures
 * signatures into the bound signature objects. The view model is read from DataContext on every
 * access. Control edits are written back through the view model's stored report tags as they
 * happen. On load, the scroll callback is wired and the options panel is closed if it is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain.Reports;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaktionslogik für PrintPreviewKontrolleView.xaml
    /// </summary>
    public partial class PrintPreviewKontrolleView : IPrintPreviewView
    {
        private readonly ISignatureDeviceManager signatureDeviceManager;
        /// <summary>
        /// Index of the list item pressed at the start of a drag, or -1 when the press hit no item;
        /// the drop handler reads it as the source position.
        /// </summary>
        private int listBoxDropIndex;

        /// <summary>
        /// The injected signature device manager is kept so signature canvases can request it later
        /// through their request event.
        /// </summary>
        public PrintPreviewKontrolleView(ISignatureDeviceManager signatureDeviceManager)
        {
            this.signatureDeviceManager = signatureDeviceManager;
            InitializeComponent();
        }

        private PrintPreviewKontrolleViewModel ViewModel
        {
            get { return DataContext as PrintPreviewKontrolleViewModel; }
        }

        public void StartStopWait()
        {
            // Overlay visibility and content enablement are flipped separately, so this relies on
            // them staying paired the way StartWait and StopWait set them.
            if (LoadingWait.Visibility == Visibility.Visible)
            {
                LoadingWait.Visibility = Visibility.Hidden;
            }
            else
            {
                LoadingWait.Visibility = Visibility.Visible;
            }
            content.IsEnabled = (!content.IsEnabled);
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

        public void SwitchReportOptionsPanel(bool show = false)
        {
            // Toggles only when the panel state differs from the request; Hidden and Collapsed
            // both count as closed. For example, show=true with a Collapsed panel opens it, while
            // show=false with a Hidden panel does nothing.
            if ((show && GridReportSettings.Visibility != Visibility.Visible) ||
                (!show && GridReportSettings.Visibility == Visibility.Visible))
            {
                OpenReportSettings(null, null);
            }
        }

        public void ClearSignatures()
        {
            //Signatures löschen
            foreach (var sig in pUnterschriften.FindVisualChildren<ManualSignature>())
            {
                sig.ClearSignature();
            }
        }

        /// <summary>
        /// Registriert die nötigen Events bei der Hauptansicht für den DocumentRenderService
        /// </summary>
        public void InitializeDocumentPreviewEvents()
        {
            // The callback is assigned, not added, so repeated calls replace it instead of
            // stacking handlers; content of any type other than DocumentPrintView is ignored.
            if (content != null)
            {
                if (content.Content != null)
                {
                    var pv = content.Content as DocumentPrintView;
                    if (pv != null)
                    {
                        pv.ScrollPosChangedAction = ScrollViewerOnScrollChanged;
                    }
                }
            }
        }

        private void ScrollViewerOnScrollChanged(double verticaloffset)
        {
            // Stores the preview offset on the currently selected report, so each report keeps its
            // own last scroll position.
            if (ViewModel.SelectedReport != null)
            {
                ViewModel.SelectedReport.LastVerticalScrollPosition = verticaloffset;
            }
        }

        #region Kontroll Verstoß Drag Drop

        #region Events

        private void lbKontrollpunkt_Drop(object sender, DragEventArgs e)
        {
            // A press that started outside any item leaves -1 here, so such drags are ignored.
            if (listBoxDropIndex < 0)
            {
                return;
            }
            var lb = sender as ListBox;
            var dropIndex = GetCurrentIndex(lb, e.GetPosition);
            // Dropping on no item or on the item being dragged does nothing. Dragging item 3 onto
            // item 1 sends the tuple (3, 1) as source and target indices to the sort command.
            if (dropIndex >= 0 && dropIndex != listBoxDropIndex)
            {
                if (ViewModel.SortVerstossCommand != null && ViewModel.SortVerstossCommand.CanExecute(null))
                {
                    ViewModel.SortVerstossCommand.Execute(new Tuple<int, int>(listBoxDropIndex, dropIndex));
                }
            }
        }

        private void lbKontrollpunkt_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var lb = sender as ListBox;
            listBoxDropIndex = GetCurrentIndex(lb, e.GetPosition);
            if (listBoxDropIndex < 0)
            {
                return;
            }
            lb.SelectedIndex = listBoxDropIndex;
            var data = lb.Items[listBoxDropIndex];
            if (data != null)
            {
                var effects = DragDropEffects.Move;
                // DragDrop.DoDragDrop blocks until the drag ends, so the drop handler runs inside
                // this call while listBoxDropIndex still holds the source index; afterwards the
                // dragged item is selected again.
                if (DragDrop.DoDragDrop(lb, data, effects) != DragDropEffects.None)
                {
                    lbKontrollpunkt.SelectedItem = data;
                }
            }
        }

        #endregion

        #region Private Methods

        private int GetCurrentIndex(ListBox listBox, Func<IInputElement, Point> getPosition)
        {
            // ContainerFromIndex returns null for items whose containers have not been generated,
            // such as virtualized rows off screen, so those cannot be hit and the result is -1
            // when no generated item is under the pointer.
            for (int i = 0; i < listBox.Items.Count; ++i)
            {
                var item = listBox.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                if (item != null && item.IsMouseOverTarget(getPosition))
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        #endregion

        #region Events

        private void OpenReportSettings(object sender, RoutedEventArgs e)
        {
            // Without a selected report there are no tags to show, so the panel stays in its
            // current state.
            if (ViewModel.SelectedReport == null)
            {
                return;
            }
            // Old controls are removed and detached on both paths, so closing leaves an empty
            // panel and opening always rebuilds from the current report.
            CleanReportOptions();
            if (GridReportSettings.Visibility == Visibility.Visible)
            {
                GridReportSettings.Visibility = Visibility.Collapsed;
                // Closing through this path applies the edited options by running the accept
                // command; values were already written to the stored tags by the control handlers.
                ViewModel.AcceptReportSettingsCommand.Execute(null);
            }
            else
            {
                DisplayReportOptions();
                GridReportSettings.Visibility = Visibility.Visible;
                // The bottom margin starts at the content's height and is eased to 0 over a
                // duration of 0.5 with a cubic ease, so the panel slides into place.
                GridReportSettings.Margin = new Thickness(0, 0, 0, content.ActualHeight);
                Artefact.Animation.ArtefactAnimator.AddEase(GridReportSettings, "marginbottom", 0, 0.5d, Artefact.Animation.AnimationTransitions.CubicEaseInOut);
            }
        }

        private void DisplayReportOptions()
        {
            // Each tag group becomes a heading, taken from the first tag's group name, followed by
            // one WrapPanel holding a control per tag.
            foreach (var spg in ViewModel.SelectedReport.ReportInfo.GetTagGroups())
            {
                var tags = ViewModel.SelectedReport.ReportInfo.GetTags(spg);
                var tb = new TextBlock { FontSize = 15, Margin = new Thickness(6d), Text = tags.FirstOrDefault().Group };
                spOptionsFrame.Children.Add(tb);
                var topPanel = new WrapPanel();
                var list = new List<RadioButton>();
                foreach (var rit in tags)
                {
                    switch (rit.Type)
                    {
                        // Each case sets the panel orientation, so the last tag in a group decides
                        // whether the WrapPanel is horizontal or vertical.
                        case OptionType.CheckBoxed:
                            {
                                topPanel.Orientation = Orientation.Horizontal;
                                var cb = new CheckBox();
                                cb.Margin = new Thickness(12.0d, 8.0d, 8.0d, 8.0d);
                                cb.HorizontalAlignment = HorizontalAlignment.Center;
                                cb.VerticalAlignment = VerticalAlignment.Center;
                                cb.VerticalContentAlignment = VerticalAlignment.Bottom;
                                // The control's Name carries the tag key; the change handlers use
                                // it to find the stored tag to update.
                                cb.Name = rit.Key;
                                cb.Content = rit.Title;
                                var rpt = ViewModel.GetStoredReportInfoTag(rit.Key);
                                // A checkbox is checked when a stored tag exists with a non-empty
                                // value, matching the "checked"/null values the handler writes.
                                // The state is set before the handlers are attached, so building
                                // the panel writes nothing back.
                                cb.IsChecked = rpt != null && !string.IsNullOrEmpty(rpt.Value);
                                cb.Checked += CbOnChecked;
                                cb.Unchecked += CbOnChecked;
                                topPanel.Children.Add(cb);
                                break;
                            }
                        case OptionType.RadioBoxed:
                            {
                                topPanel.Orientation = Orientation.Horizontal;
                                var style = (Style)FindResource("CustomRadioButton");
                                var rb = new RadioButton();
                                rb.Style = style;
                                rb.Margin = new Thickness(12.0d, 8.0d, 8.0d, 8.0d);
                                rb.HorizontalAlignment = HorizontalAlignment.Center;
                                rb.VerticalAlignment = VerticalAlignment.Center;
                                rb.Name = rit.Key;
                                // Radio buttons sharing a tag group get the same GroupName, so WPF
                                // keeps one checked per group.
                                rb.GroupName = rit.Group;
                                rb.Content = rit.Title;
                                var rpt = ViewModel.GetStoredReportInfoTag(rit.Key);
                                rb.IsChecked = rpt != null && !string.IsNullOrEmpty(rpt.Value);
                                rb.Checked += RbOnChecked;
                                rb.Unchecked += RbOnChecked;
                                topPanel.Children.Add(rb);
                                list.Add(rb);
                                break;
                            }
                        case OptionType.InputField:
                            {
                                topPanel.Orientation = Orientation.Horizontal;
                                var stackHorizontal = new StackPanel();
                                stackHorizontal.Orientation = Orientation.Horizontal;
                                topPanel.Children.Add(stackHorizontal);
                                var lb = new Label();
                                lb.Margin = new Thickness(8.0d, 8.0d, 0.0d, 8.0d);
                                lb.Content = rit.Title;
                                lb.HorizontalAlignment = HorizontalAlignment.Center;
                                lb.VerticalAlignment = VerticalAlignment.Center;
                                stackHorizontal.Children.Add(lb);
                                var tbox = new TextBox();
                                tbox.Margin = new Thickness(4.0d, 8.0d, 8.0d, 8.0d);
                                tbox.HorizontalAlignment = HorizontalAlignment.Center;
                                tbox.VerticalAlignment = VerticalAlignment.Center;
                                tbox.Name = rit.Key;
                                var rpt = ViewModel.GetStoredReportInfoTag(rit.Key);
                                tbox.AcceptsReturn = true;
                                tbox.MaxLines = 10;
                                // A stored tag wins even when its value is null, so a field the
                                // user emptied stays empty instead of showing the tag's default
                                // value again.
                                tbox.Text = rpt != null ? rpt.Value : rit.Value;
                                tbox.MinWidth = 100.0d;
                                // Text is saved on focus loss rather than per keystroke.
                                tbox.LostKeyboardFocus += TbOnLostFocus;
                                stackHorizontal.Children.Add(tbox);
                                break;
                            }
                        default: //Label
                            {
                                // Any other option type is shown as a read-only label of the tag's
                                // value.
                                topPanel.Orientation = Orientation.Vertical;
                                var lrow = new Label();
                                lrow.Margin = new Thickness(8.0d);
                                lrow.Content = rit.Value;
                                topPanel.Children.Add(lrow);
                                break;
                            }
                    }
                }
                if (list.Count > 0)
                {
                    //Falls kein Radiobutton geprüft ist, 1. Eintrag prüfen
                    if (list.All(btn => btn.IsChecked == false))
                    {
                        // The Checked handler is already attached at this point, so choosing this
                        // default also writes it to the stored tags as the selected option.
                        list[0].IsChecked = true;
                    }
                }
                spOptionsFrame.Children.Add(topPanel);
            }
        }

        private void RbOnChecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as RadioButton;
            if (cb == null)
            {
                return;
            }
            // Fires for both Checked and Unchecked; when another button in the group is chosen,
            // the previous one is unchecked and its stored value becomes null. The returned tag is
            // written to directly.
            var irt = ViewModel.GetStoredReportInfoTag(cb.Name, true);
            irt.Type = OptionType.RadioBoxed;
            irt.Value = cb.IsChecked == true ? "checked" : null;
        }

        private void TbOnLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var cb = sender as TextBox;
            if (cb == null)
            {
                return;
            }
            var irt = ViewModel.GetStoredReportInfoTag(cb.Name, true);
            irt.Type = OptionType.InputField;
            // An empty field is stored as null rather than an empty string.
            irt.Value = string.IsNullOrEmpty(cb.Text) ? null : cb.Text;
        }

        private void CbOnChecked(object sender, RoutedEventArgs routedEventArgs)
        {
            var cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }
            var irt = ViewModel.GetStoredReportInfoTag(cb.Name, true);
            irt.Type = OptionType.CheckBoxed;
            // "checked" marks a selected checkbox and null an unselected one, the same encoding
            // DisplayReportOptions reads back.
            irt.Value = cb.IsChecked == true ? "checked" : null;
        }

        private void CleanReportOptions()
        {
            foreach (var topChild in spOptionsFrame.Children.OfType<WrapPanel>())
            {
                foreach (var child in topChild.Children)
                {
                    // remove possible event handler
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
            // Removes the headings and WrapPanels built by DisplayReportOptions so the next build
            // starts empty.
            spOptionsFrame.Children.Clear();
        }

        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike closing through OpenReportSettings, this only hides the panel: the accept
            // command is not run and the built controls stay until the next open.
            GridReportSettings.Visibility = Visibility.Collapsed;
        }

        private void SortUp_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SelectedKontrollPunkt == null)
            {
                return;
            }
            if (ViewModel.SortUpVerstossCommand.CanExecute(ViewModel.SelectedKontrollPunkt))
            {
                ViewModel.SortUpVerstossCommand.Execute(ViewModel.SelectedKontrollPunkt);
            }
            // Scrolls after the sort so the moved entry stays visible even when the command could
            // not run.
            lbKontrollpunkt.ScrollIntoView(ViewModel.SelectedKontrollPunkt);
        }

        private void SortDown_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.SelectedKontrollPunkt == null)
            {
                return;
            }
            if (ViewModel.SortDownVerstossCommand.CanExecute(ViewModel.SelectedKontrollPunkt))
            {
                ViewModel.SortDownVerstossCommand.Execute(ViewModel.SelectedKontrollPunkt);
            }
            lbKontrollpunkt.ScrollIntoView(ViewModel.SelectedKontrollPunkt);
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

        private void SetSignature(ManualSignature ms)
        {
            if (ms != null)
            {
                var unterschrift = ms.DataContext as Domain.Unterschrift;
                if (unterschrift != null)
                {
                    // Copies the canvas's current signature into the bound signature object and
                    // notifies the selected report that a signature changed.
                    unterschrift.Signatur = ms.Signature;
                    if (ViewModel.SelectedReport != null)
                    {
                        ViewModel.SelectedReport.RaiseSignatureChanged();
                    }
                }
            }
        }

        private void PrintPreviewKontrolleView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
            InitializeDocumentPreviewEvents();
            SwitchReportOptionsPanel(false);
        }

        private void RemoveSignatureClick(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                var unterschrift = btn.DataContext as Domain.Unterschrift;
                if (unterschrift != null)
                {
                    // The model is cleared first and the report notified, then the visible strokes
                    // are removed.
                    unterschrift.Signatur = null;
                    if (ViewModel.SelectedReport != null)
                    {
                        ViewModel.SelectedReport.RaiseSignatureChanged();
                    }
                }
                // Finds the canvas by walking up from the button: the button's parent Grid, its
                // parent Border, then that Border's parent Grid, whose descendant canvas is
                // cleared. The casts depend on this exact layout in the markup.
                var border = ((Grid)btn.Parent).Parent as Border;
                var signatureDrawCanvas = (border.Parent as Grid).FindVisualChild<ManualSignature>();
                signatureDrawCanvas.ClearSignature();
            }
        }

        private void SignatureCanvas_OnLoaded(object sender, RoutedEventArgs e)
        {
            // A panel that is Hidden rather than Visible is switched to Collapsed so it no longer
            // takes layout space.
            if (ViewModel != null && GridReportSettings.Visibility != Visibility.Visible)
            {
                GridReportSettings.Visibility = Visibility.Collapsed;
            }
            var ms = ((ManualSignature)sender);
            // Every load starts with an empty canvas, and the signature dialog is enabled.
            ms.ClearSignature();
            ms.CanShowSignatureDialog = true;
        }

        private void SignatureCanvas_OnRequestSignatureDeviceManagerEvent(object sender, EventArgs<ISignatureDeviceManager> e)
        {
            // Answers the canvas's request by filling the event argument with the manager given to
            // the constructor.
            e.Value = signatureDeviceManager;
        }
        #endregion

        private void VerstossBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var lBox = sender as ListBox;
            if (lBox == null)
            {
                return;
            }
            if (ViewModel.SelectedKontrollPunkt != null)
            {
                lBox.ScrollIntoView(ViewModel.SelectedKontrollPunkt);
            }
            // The sort commands take the selected entry as their argument, so their enabled state
            // is re-evaluated after every selection change.
            ViewModel.SortDownVerstossCommand.RaiseCanExecuteChanged();
            ViewModel.SortUpVerstossCommand.RaiseCanExecuteChanged();
        }

        private void ToggleSaveReport(object sender, RoutedEventArgs e)
        {
            ViewModel.ValidatePrintPreview();
        }

        private void ScrollToSignature(object sender, RoutedEventArgs e)
        {
            // Scrolls the enclosing scroll container until the signature panel is visible.
            pUnterschriften.BringIntoView();
        }

        private void OptionScroll_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The scroll-down button is shown exactly when the options scroll viewer shows its
            // vertical scroll bar, so it only appears when the options overflow.
            btnScrollDown.Visibility = optionScroll.ComputedVerticalScrollBarVisibility;
        }
    }
}
