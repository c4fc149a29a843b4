/*
 * Builds a zoomable risk checklist whose per-container grids are assembled in code when each Grid
 * loads, and tracks remark validation for the view model. A ScaleTransform on tvCheckList drives
 * every zoom method; the fit modes divide the scroll viewer size by a width stored in
 * tvCheckList_Loaded and a height stored once in tvCheckList_SizeChanged. That height is stored
 * only after tvCheckList_Loaded has reset the counter and each container's Grid_Loaded has
 * incremented it up to the container count. Validation errors from remark bindings land in one
 * set: a failing remark forces its row toggle on and disables it, and
 * ViewModel.IsValidFormValidation is true only while the set is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.Views.Risikobeurteilung;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared;

namespace MobileClientXT.Presentation.Views.Risikobeurteilung
{
    public partial class RiskChecklistView : IRiskChecklistView
    {
        const string DICTIONARY = "Client:Presentation.Views.Risikobeurteilung.RiskChecklistViewRes";
        private readonly I18N i18N = new I18N(DICTIONARY);

        /// <summary>
        /// Errors currently reported by child bindings; a HashSet keeps a repeated error from being
        /// counted twice, and an empty set means the form validates.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        /// <summary>
        /// Accumulates the remark boxes of every grid built since construction, so
        /// InitalizeRemarkFieldValidation revalidates all of them, not only the newest grid's.
        /// </summary>
        private readonly List<TextBox> remarkFields = new List<TextBox>();
        /// <summary>
        /// Lets ErrorChangedHandler find the row toggle that shows or hides a given remark box.
        /// </summary>
        private readonly Dictionary<TextBox, ToggleButton> remarkFieldButtonPair = new Dictionary<TextBox, ToggleButton>();
        private ScaleTransform zoomer;
        private double fixedChecklistWidth;
        private double fixedChecklistHeight;
        /// <summary>
        /// Set once the full-checklist height has been stored, so later size changes do not
        /// overwrite it until tvCheckList_Loaded clears it.
        /// </summary>
        private bool block;
        /// <summary>
        /// Number of grids built since the last tvCheckList_Loaded; compared with the container
        /// count to detect that every grid exists.
        /// </summary>
        private int containerRenderedCount;

        public RiskChecklistView()
        {
            InitializeComponent();
            // Validation.Error events bubble up from bindings that set NotifyOnValidationError,
            // which here are only the remark bindings of rows with ValidateRemarkOnModification.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
            zoomer = new ScaleTransform(1.0, 1.0);
            // As a LayoutTransform, the scale changes the measured size, so the surrounding scroll
            // viewer sees the zoomed extent and scrolls accordingly.
            tvCheckList.LayoutTransform = zoomer;
            ZoomControlView.ZoomableView = this;
        }

        private RiskChecklistViewModel ViewModel
        {
            get { return this.GetMobilViewModel<RiskChecklistViewModel>(); }
        }

        public void ZoomIn()
        {
            // Each step multiplies by 1.1 (1.0, 1.1, 1.21); one ZoomOut afterwards gives 1.1 * 0.9
            // = 0.99, not 1.0, so the two steps are not exact inverses.
            zoomer.ScaleX = zoomer.ScaleX*1.1;
            zoomer.ScaleY = zoomer.ScaleY*1.1;
            ViewModel.DocumentZoomLevel = ZoomLevel.standard;
        }

        public void ZoomOut()
        {
            zoomer.ScaleX = zoomer.ScaleX *0.9;
            zoomer.ScaleY = zoomer.ScaleY *0.9;
            ViewModel.DocumentZoomLevel = ZoomLevel.standard;
        }

        public void SetZoom(double scale)
        {
            zoomer.ScaleX = scale;
            zoomer.ScaleY = scale;
            // Only an exact scale of 1 is reported as original; every other value counts as a free
            // zoom.
            ViewModel.DocumentZoomLevel = scale == 1 ? ZoomLevel.original : ZoomLevel.standard;
        }

        public void SetZoomLevel(ZoomLevel zoom)
        {
            var zoomLevel = (ZoomLevel) zoom;
            // Values other than the three listed, such as standard, match no case and leave the
            // current scale untouched.
            switch (zoomLevel)
            {
                case ZoomLevel.fitSize:
                    FitSizeToPresenter();
                    break;
                case ZoomLevel.fitWidth:
                    FitWidthToPresenter();
                    break;
                case ZoomLevel.original:
                    SetZoom(1);
                    break;
            }
        }

        public void Zoom(double scale)
        {
            // The factor is multiplied onto the current scale, e.g. 2 applied to 0.5 gives 1.0,
            // and the reported level depends on the factor alone.
            zoomer.ScaleX *= scale;
            zoomer.ScaleY *= scale;
            ViewModel.DocumentZoomLevel = scale == 1 ? ZoomLevel.original : ZoomLevel.standard;
        }

        public void FitWidthToPresenter()
        {
            // 24 pixels are held back from the viewport width; e.g. a viewport 824 wide and a
            // checklist 800 wide give a ratio of 1.0. This relies on fixedChecklistWidth from
            // tvCheckList_Loaded, which is 0 before that handler runs.
            var ratio = (scrollChecklist.ActualWidth - 24)/fixedChecklistWidth;
            zoomer.ScaleX = ratio;
            zoomer.ScaleY = ratio;
            // Forces a synchronous layout pass so the scroll viewer reflects the new scale before
            // the level is reported.
            scrollChecklist.UpdateLayout();
            ViewModel.DocumentZoomLevel = ZoomLevel.fitWidth;
        }

        public void FitSizeToPresenter()
        {
            scrollChecklist.InvalidateMeasure();
            tvCheckList.InvalidateMeasure();
            // InvalidateMeasure only marks elements dirty, so both ratios read the sizes from the
            // last completed layout.
            var ratio1 = scrollChecklist.ActualWidth / fixedChecklistWidth;
            var ratio2 = scrollChecklist.ActualHeight / fixedChecklistHeight;
            // The smaller ratio makes the whole checklist fit: a 1000x600 viewport and an 800x1200
            // checklist give 1.25 and 0.5, so 0.5. While fixedChecklistHeight is still 0, ratio2
            // becomes positive infinity for a visible viewport and the width ratio wins.
            var ratio = Math.Min(ratio1, ratio2);
            zoomer.ScaleX = ratio;
            zoomer.ScaleY = ratio;
            scrollChecklist.UpdateLayout();
            ViewModel.DocumentZoomLevel = ZoomLevel.fitSize;
        }

        public void RemoveErrors()
        {
            // Cleared before the null check, so the set is emptied even without a view model;
            // toggle buttons disabled by earlier errors stay disabled.
            errors.Clear();

            if (ViewModel == null)
            {
                return;
            }

            ViewModel.IsValid = true;
            ViewModel.IsValidFormValidation = true;
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as Grid;
            var viewType = grid.DataContext as RiskCheckListGridViewType;
            // The flag lives on the row data, so a grid that fires Loaded again is not given a
            // second set of columns, children or remark registrations.
            if (viewType.IsLoaded)
            {
                return;
            }
            viewType.IsLoaded = true;

            // Column 0 holds the remark toggle and shrinks to 1 pixel when remarks are off; column
            // 1 holds the row title and takes the freed width.
            var col1 = new ColumnDefinition { Width = new GridLength(ViewModel.HasRemarkFields ? 40 : 1, GridUnitType.Pixel) };
            grid.ColumnDefinitions.Add(col1);

            var col2 = new ColumnDefinition { Width = new GridLength(ViewModel.HasRemarkFields ? 230 : 269, GridUnitType.Pixel)};
            grid.ColumnDefinitions.Add(col2);

            var row1 = new RowDefinition();
            grid.RowDefinitions.Add(row1);

            var tbTitle = new TextBlock
            {
                Text = ViewModel.IsFooterVisible ? i18N.Loc("Risikomerkmale") : "",
                Style = Resources["GridHeaderTextBlockStyle"] as Style,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(8, 0, 0, 0)
            };
            tbTitle.SetValue(Grid.RowProperty, 0);
            tbTitle.SetValue(Grid.ColumnProperty, 0);
            tbTitle.SetValue(Grid.ColumnSpanProperty, 2);
            tbTitle.SetValue(Panel.ZIndexProperty, 1);
            grid.Children.Add(tbTitle);

            // Data columns start at index 2 after the toggle and title columns; after the loop
            // colIdx points at the column where the points header goes.
            var colIdx = 2;
            foreach (var column in viewType.Columns)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                var tbColumnTitle = new TextBlock { Text = column.Header, Style = Resources["GridHeaderTextBlockStyle"] as Style };
                tbColumnTitle.SetValue(Grid.RowProperty, 0);
                tbColumnTitle.SetValue(Grid.ColumnProperty, colIdx);
                tbColumnTitle.SetValue(Panel.ZIndexProperty, 1);
                grid.Children.Add(tbColumnTitle);
                colIdx++;
            }

            var borderHeader = Resources["GridHeaderBorderStyle"] as Style;
            var header = new Border { Style = borderHeader };
            header.SetValue(Grid.RowProperty, 0);
            header.SetValue(Grid.ColumnProperty, 0);
            header.SetValue(Grid.ColumnSpanProperty, colIdx + 2);
            header.SetValue(Panel.ZIndexProperty, 0);
            grid.Children.Add(header);

            var colPoints = new ColumnDefinition { MaxWidth = 90 };
            grid.ColumnDefinitions.Add(colPoints);

            var tbColPoints = new TextBlock { Text = i18N.Loc("Punkte"), Style = Resources["GridHeaderTextBlockStyle"] as Style };
            tbColPoints.SetValue(Grid.RowProperty, 0);
            tbColPoints.SetValue(Grid.ColumnProperty, colIdx);
            tbColPoints.SetValue(Panel.ZIndexProperty, 1);
            grid.Children.Add(tbColPoints);

            // Each checklist row occupies three grid rows starting at 1: the main row, the remark
            // row and an auto-height description row, so the second row starts at 4.
            var rowIdx = 1;
            foreach (var row in viewType.Rows)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var rowBorderStyle = Resources["GridRowBorderStyle"] as Style;
                var rowBorder = new Border { Style = rowBorderStyle };
                // Matches the first grid row of the last checklist row, e.g. 7 for three rows, so
                // the final row drops its border.
                if (rowIdx == (viewType.Rows.Count - 1) * 3 + 1)
                {
                    rowBorder.BorderThickness = new Thickness(0);
                }
                rowBorder.SetValue(Grid.RowProperty, rowIdx);
                rowBorder.SetValue(Grid.RowSpanProperty, 3);
                rowBorder.SetValue(Grid.ColumnProperty, 0);
                rowBorder.SetValue(Grid.ColumnSpanProperty, viewType.Columns.Count + 3);
                rowBorder.SetValue(Panel.ZIndexProperty, 0);
                grid.Children.Add(rowBorder);

                var hyperlink = new Hyperlink();
                hyperlink.Inlines.Add(row.Title);
                hyperlink.Style = Resources["TitleHyperlinkStyle"] as Style;

                hyperlink.Click += HyperLinkOnClick;

                var rowTitle = new TextBlock { Style = Resources["GridRowTitleTextBlockStyle"] as Style };
                rowTitle.SetValue(Grid.RowProperty, rowIdx);
                rowTitle.SetValue(Grid.ColumnProperty, 1);
                rowTitle.Inlines.Add(hyperlink);
                grid.Children.Add(rowTitle);

                var toggleButton = new ToggleButton
                {
                    Width = 30,
                    Height = 30,
                    Style = (Style)Application.Current.FindResource("SimpleToggleButtonStyle2"),
                };
                toggleButton.SetValue(Grid.RowProperty, rowIdx);
                toggleButton.SetValue(Grid.ColumnProperty, 0);
                toggleButton.HorizontalContentAlignment = HorizontalAlignment.Center;
                toggleButton.VerticalContentAlignment = VerticalAlignment.Center;
                toggleButton.Margin = new Thickness(6, 0, 4, 0);
                // A row with an existing remark starts expanded so the text is visible.
                if (!string.IsNullOrEmpty(row.Remark))
                {
                    toggleButton.IsChecked = true;
                }
                // The hyperlink carries its toggle as DataContext so HyperLinkOnClick can flip it
                // without a lookup.
                hyperlink.DataContext = toggleButton;
                var imageInToggleButton = new Image {Width = 20, Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/MobileClientXT.UI.Shared;component/Resources/Images/process_step_small.png"))};
                toggleButton.Content = imageInToggleButton;
                grid.Children.Add(toggleButton);

                // One binding instance is shared by the remark label, remark box and description
                // border, so all three show and hide together with the toggle.
                var multiBinding = new Binding { Path = new PropertyPath("IsChecked"), Source = toggleButton, Converter = Resources["visibilityConverter"] as System.Windows.Data.IValueConverter };

                var lbl = new TextBlock() { Text = i18N.Loc("Begruendung"), Style = Resources["GridRowTitleTextBlockStyle"] as Style };
                lbl.SetValue(Grid.RowProperty, rowIdx + 1);
                lbl.SetValue(Grid.ColumnProperty, 1);
				lbl.SetBinding(UIElement.VisibilityProperty, multiBinding);
                grid.Children.Add(lbl);

                var remark = new TextBox();
                remark.SetValue(Grid.RowProperty, rowIdx + 1);
                remark.SetValue(Grid.ColumnProperty, 2);
                remark.SetValue(Grid.ColumnSpanProperty, viewType.Columns.Count);
                remark.Margin = new Thickness(2, 0, 2, 4);
                remark.Height = 40;
                remark.AcceptsReturn = true;
				remark.SetBinding(UIElement.VisibilityProperty, multiBinding);

                var remarkBinding = new Binding
                {
                    Path = new PropertyPath("Remark"),
                    Source = row
                };
                // Only these rows write back on every keystroke and raise validation events; other
                // remarks use the TextBox default update trigger and never reach
                // ErrorChangedHandler.
                if (row.ValidateRemarkOnModification)
                {
                    remarkBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    remarkBinding.NotifyOnValidationError = true;
                    remarkBinding.ValidatesOnDataErrors = true;
                    remarkBinding.ValidatesOnExceptions = true;
                }

                remark.SetBinding(TextBox.TextProperty, remarkBinding);
                remarkFields.Add(remark);
                remarkFieldButtonPair.Add(remark, toggleButton);

                grid.Children.Add(remark);

                if (!string.IsNullOrEmpty(row.Description))
                {
                    var lblDescrBorder = new Border();
                    lblDescrBorder.SetValue(Grid.RowProperty, rowIdx + 2);
                    lblDescrBorder.SetValue(Grid.ColumnProperty, 0);
                    lblDescrBorder.SetValue(Grid.ColumnSpanProperty, viewType.Columns.Count + 3);
					lblDescrBorder.SetBinding(UIElement.VisibilityProperty, multiBinding);

                    lblDescrBorder.Style = Resources["RowDescriptionBorderStyle"] as Style;
                    var lblDescr = new TextBlock();
                    lblDescr.SetBinding(TextBlock.TextProperty, new Binding
                    {
                        Path = new PropertyPath("Description"),
                        Source = row
                    });

                    lblDescr.Height = Double.NaN;
                    lblDescr.TextWrapping = TextWrapping.Wrap;
                    lblDescrBorder.Child = lblDescr;
                    grid.Children.Add(lblDescrBorder);
                }

                var cIdx = 2;
                // A fresh group name per checklist row makes its radio buttons mutually exclusive
                // within that row only, across all grids.
                var cCheck = Guid.NewGuid().ToString();
                foreach (var cell in row.Cells)
                {
                    // Placement follows the column's index, not the cell order; a cell whose
                    // ColumnTypeId matches no column gets no radio button.
                    var dc = viewType.Columns.Find(val => val.TypeId == cell.ColumnTypeId);
                    if (dc != null)
                    {
                        var check = new RadioButton();
                        check.GroupName = cCheck;
                        check.HorizontalAlignment = HorizontalAlignment.Center;
                        check.VerticalAlignment = VerticalAlignment.Center;
                        check.SetValue(Grid.RowProperty, rowIdx);
                        check.SetValue(Grid.ColumnProperty, viewType.Columns.IndexOf(dc) + cIdx);
                        // The view model hears every change of a cell, including the IsChecked
                        // updates made through the radio button binding below.
                        cell.PropertyChanged += ViewModel.HandleCellPropertyChanged;

                        var cBinding = new Binding
                        {
                            Path = new PropertyPath("IsChecked"),
                            Source = cell
                        };

                        check.SetBinding(ToggleButton.IsCheckedProperty, cBinding);

                        grid.Children.Add(check);
                    }
                }

                // Rows without cells get no points box.
                if (row.Cells.Count > 0)
                {
                    var pointsBorder = new Border { Style = Resources["GridPointsBorderStyle"] as Style };
                    pointsBorder.SetValue(Grid.RowProperty, rowIdx);
                    pointsBorder.SetValue(Grid.ColumnProperty, viewType.Columns.Count + 3);

                    var lblPoints = new TextBlock
                    {
                        Style = Resources["GridPointsTextBlockStyle"] as Style,
                        Text = "15"
                    };
                    lblPoints.SetBinding(TextBlock.TextProperty, new Binding
                    {
                        Path = new PropertyPath("RiskPoints"),
                        Source = row
                    });
                    pointsBorder.Child = lblPoints;
                    grid.Children.Add(pointsBorder);
                }

                rowIdx = rowIdx + 3;
            }

            // Feeds the completeness check in tvCheckList_SizeChanged.
            containerRenderedCount++;
            // Pushes the current text of every remark field back to its source so existing invalid
            // remarks raise errors at once and lock their rows open.
            InitalizeRemarkFieldValidation();
        }

        private void HyperLinkOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            var hyperlink = sender as Hyperlink;
            var toggleButton = hyperlink?.DataContext as ToggleButton;
            if (toggleButton != null)
            {
                // IsChecked is a nullable bool, so a null state stays null when negated.
                toggleButton.IsChecked = !toggleButton.IsChecked;
            }
        }

        private void tvCheckList_Loaded(object sender, RoutedEventArgs e)
        {
            // Resetting both fields lets the grids built after this load recount and store a fresh
            // checklist height.
            block = false;
            containerRenderedCount = 0;
            Keyboard.Focus(tvCheckList);
            // Reads the explicitly set Width, not ActualWidth, so the fit ratios use a
            // zoom-independent base width.
            fixedChecklistWidth = tvCheckList.Width;
            // Reapplies the zoom level kept in the view model, so the view opens in its last fit
            // mode.
            SetZoomLevel(ViewModel.DocumentZoomLevel);
        }

        private void tvCheckList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The handled check stops a wheel event that is already consumed from being forwarded
            // again.
            if (e.Handled == false)
            {
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = MouseWheelEvent,
                    Source = sender
                };
                // Re-raised as MouseWheel on the outer scroll viewer so the wheel scrolls the
                // whole checklist instead of being taken by the tree view.
                scrollChecklist.RaiseEvent(eventArg);
            }
        }

        private void tvCheckList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Count() enumerates the containers on every size change until the height is stored.
            if (ViewModel != null 
                && ViewModel.RiskCheckListContainers != null
                && containerRenderedCount == ViewModel.RiskCheckListContainers.Count() 
                && !block)
            {
                // The height is stored once, after every grid exists, and is taken while the
                // current scale is applied.
                fixedChecklistHeight = tvCheckList.ActualHeight;
                block = true;
            }
        }

        public Visual GetPrintableVisual()
        {
            // Invoking an empty delegate synchronously at Render priority waits until queued
            // layout and render work at higher priority has run, so the returned visual is
            // current.
            tvCheckList.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
            return tvCheckList;
        }

        private static Action EmptyDelegate = delegate() { };

        public void InitalizeRemarkFieldValidation()
        {
            foreach (var remarkField in remarkFields)
            {
                var expr = remarkField.GetBindingExpression(TextBox.TextProperty);
                // Each remark box was bound in Grid_Loaded, so the expression exists; updating the
                // source reruns validation and reports failures through ErrorChangedHandler.
                expr.UpdateSource();
            }
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                errors.Add(e.Error);

                if (e.OriginalSource is TextBox)
                {
                    ToggleButton button;
                    remarkFieldButtonPair.TryGetValue(e.OriginalSource as TextBox, out button);
                    if (button != null)
                    {
                        // An invalid remark keeps its row expanded and the toggle disabled, so the
                        // box cannot be hidden while the error stands.
                        button.IsChecked = true;
                        button.IsEnabled = false;
                    }
                }
            }
            else
            {
                errors.Remove(e.Error);
                if (e.OriginalSource is TextBox)
                {
                    ToggleButton button;
                    remarkFieldButtonPair.TryGetValue(e.OriginalSource as TextBox, out button);
                    if (button != null)
                    {
                        // Removing the error only re-enables the toggle; the row stays expanded
                        // until the user collapses it.
                        button.IsEnabled = true;
                    }
                }
            }
            // Recomputed after every added or removed error, so the flag follows the set exactly.
            ViewModel.IsValidFormValidation = !errors.Any();
        }

        private void RiskChecklistView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
