/*
 * Code-behind for a WPF checklist view that builds the value editors for each checklist entry when
 * that entry's grid first loads. Each editor is bound two-way, with validation, to a cell view
 * type: check boxes, free-text boxes, date pickers, spin editors and auto-complete catalog boxes.
 * The view also expands and collapses the whole tree, widens or narrows the title column, and
 * copies a check box state down an entry's subtree. It also walks the flattened checklist to find
 * the next or previous violation, missing required value or title match. All these searches share
 * the `lastSelectedEntry` cursor, so each search continues from the last hit of any other. A wait
 * overlay is shown during long work, and empty dispatcher invokes force it to render before the UI
 * thread stays busy.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.ExtensionInterface.EventArguments;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Adorners;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.FilterEvaluators;
using MobileClientXT.UI.Shared.UIElements;
using NLog;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
	public partial class DocumentKontrolleBaseChecklistView : IDocumentKontrolleBaseChecklistView
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Doing nothing is the point: invoking it synchronously at a lower dispatcher priority
		/// makes WPF first process the queued higher-priority work, such as layout and rendering.
		/// </summary>
		private static Action EmptyDelegate = delegate { };

		/// <summary>
		/// Localized strings used for the progress message and the restart-search question are
		/// looked up through this instance.
		/// </summary>
		private I18N i18N = new I18N(DICTIONARY);
		private const string DICTIONARY = "Client:Presentation.Views.Kontrolle.DocumentKontrolleBaseChecklistViewRes";
		private const int DEFAULT_ELEMENT_LEFT_MARGIN = 8;
		private const int DEFAULT_ELEMENT_TOP_MARGIN = 4;
		private const int ENTRY_DETAIL_GRID_MIN_WIDTH = 620;
		/// <summary>
		/// Pixel amount that the title buttons add to or subtract from every entry's caption column
		/// width, e.g. 200 becomes 184 after one reduce click.
		/// </summary>
		private int TITLE_COLUMN_WIDTH_STEP = 16;

		readonly IMessageWindowService messageWindowService;
		private readonly IConfigurationService configurationService;
		/// <summary>
		/// Shared navigation cursor: the entry last found by any of the next/previous/search
		/// buttons. It is cleared when the checklist selection changes, so the next search starts
		/// at the first entry.
		/// </summary>
		private ChecklistEntryViewType lastSelectedEntry;

		public DocumentKontrolleBaseChecklistView(
			IMessageWindowService messageWindowService, IConfigurationService configurationService)
		{
			InitializeComponent();
			this.messageWindowService = messageWindowService;
			this.configurationService = configurationService;
		}
		private DocumentKontrolleBaseChecklistViewModel ViewModel => DataContext as DocumentKontrolleBaseChecklistViewModel;

		#region IWaitableView Members
		/// <summary>
		/// Shows the loading overlay and pumps the dispatcher at Render priority, so the overlay is
		/// drawn before the caller blocks the UI thread.
		/// </summary>
		public void StartWait()
		{
			LoadingWait.Visibility = Visibility.Visible;
			Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
		}
		public void StopWait()
		{
			// Clears the progress text that the open-all loop writes, so the next wait does not
			// show a stale counter.
			LoadingWait.TextBlockProgressMessage.Text = "";
			LoadingWait.Visibility = Visibility.Collapsed;
			Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
		}
		
		#endregion
		/// <summary>
		/// Width of the checklist tree as a whole number of pixels; the fractional part of
		/// ActualWidth is dropped.
		/// </summary>
		public int GetViewPortWidth()
		{
			return (int)tvCheckList.ActualWidth;
		}
		#region GUI Events/Handlers
		private void DocumentKontrolleBaseChecklistView_OnLoaded(object sender, RoutedEventArgs e)
		{
			CommonUtils.CanContinueLoading(GetType(), DataContext);
		}
		/// <summary>
		/// Builds the per-entry editor controls in code once the entry's row grid is loaded,
		/// because each entry has its own set of cell types. It works on three sibling grids under
		/// the same parent: the row itself, the detail grid and the value grid that holds the large
		/// free-text fields.
		/// </summary>
		private void GridLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is Grid gr)
			{
				var entryViewType = gr.DataContext as ChecklistEntryViewType;

				if (entryViewType != null && entryViewType.GuiInitialized)
				{
					return;
				}
				// Markieren dieses Tree Items als initialisiert, damit es beim zuklappen und neu öffnen nicht ein weiteres mal
				// aufgerufen wird
				entryViewType.GuiInitialized = true;

				// One behaviour instance per entry, so every check box of an exclusive entry is
				// registered with the same object.
				var radioButtonEmulation = new RadioButtonEmulationBehavior();

				// Hier nutzen wir gr.Parent für Grid -> dann über den Visual Tree für den Expander und der GridEntryDetail suchen.
				var grWert = VisualTreeHelper.GetChild(gr.Parent, 3) as Grid; // 3 Wird der Wert-Zeile in der Entry GUI Liste sein
				var grEntryDetail = VisualTreeHelper.GetChild(gr.Parent, 2) as Grid; // 2 Wird der GridMitEntryDetails sein
				var checkRowIndex = 0; // Wird der die aktuell anzulegenden Zeilenindex des Row-Grids sein. Wird bei spezial Felder


				// Hinzufügen von zusätzlichen Spalten Für das Dynamische Bestimmen der MaxWidth des ToolTips.
				var colTool = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

				// The extra star column is counted in the width sum further down with a Value of
				// 1.
				gr.ColumnDefinitions.Add(colTool);

				// Hinzufügen des WrapPanels für die Checkboxen (sinngemäß eine ObservableCollection der Cells)
				var wrapPanel = new WrapPanel();
				// All generated controls go into this single panel in column 3 of row 0, and they
				// wrap when the row is narrower than the controls.
				wrapPanel.SetValue(Grid.RowProperty, 0);
				wrapPanel.SetValue(Grid.ColumnProperty, 3);
				wrapPanel.VerticalAlignment = VerticalAlignment.Center;
				wrapPanel.Orientation = Orientation.Horizontal;
				gr.Children.Add(wrapPanel);

				// Cells are processed in collection order, and that order decides the order of the
				// controls in the wrap panel and of the rows in the value grid.
				foreach (var celldataContext in entryViewType.Cells)
				{
					var dataContext = celldataContext;
					var cell = dataContext.CellDefinition;

					// --- CheckEntryHandling (Checkbox)
					if (cell is CheckCellType)
					{
						var margin1 = new StackPanel();
						margin1.Orientation = Orientation.Horizontal;

						// Label "regular" Text...
						var labelCheckboxEntry = new TextBlock();
						// The caption comes from the checklist column whose Pos equals the cell's
						// ColumnIndex; when no column matches, the label stays empty.
						var labelContent = entryViewType.Entry.ChecklistDefinition.Columns.FirstOrDefault(c => c.Pos == cell.ColumnIndex);
						if (labelContent != null)
						{
							labelCheckboxEntry.Text = labelContent.Caption;
						}
						
						labelCheckboxEntry.VerticalAlignment = VerticalAlignment.Center;
						labelCheckboxEntry.HorizontalAlignment = HorizontalAlignment.Right;
						labelCheckboxEntry.Width = 50;

						labelCheckboxEntry.Margin = new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);
						labelCheckboxEntry.FontWeight = FontWeights.Bold;
						margin1.Children.Add(labelCheckboxEntry);

						// Checkbox selbst.
						var cb = new System.Windows.Controls.CheckBox();
						cb.HorizontalAlignment = HorizontalAlignment.Center;
						cb.VerticalAlignment = VerticalAlignment.Center;
						cb.Width = 50;
						cb.Margin = new Thickness(0, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);
						cb.DataContext = dataContext;

						// Only entries flagged for exclusive selection get the behaviour; for the
						// others every check box toggles on its own.
						if (entryViewType.Entry.IsExclusiveCheckboxSelection)
						{
							radioButtonEmulation.AddBehaviorToCheckBox(cb);
						}

						// Each editor binds to a named property of the cell view type, with
						// PropertyChanged updates and with data-error and exception validation
						// raising validation events.
						var bindingObj = new Binding
						{
							Source = dataContext,
							Path = new PropertyPath("IsChecked"),
							UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
							ValidatesOnDataErrors = true,
							ValidatesOnExceptions = true,
							NotifyOnValidationError = true,
						};

						cb.SetBinding(ToggleButton.IsCheckedProperty, bindingObj);
						// The cell view type receives the expression of the control built for it,
						// so the binding can be reached from the cell view type.
						dataContext.BindingExpression = cb.GetBindingExpression(ToggleButton.IsCheckedProperty);

						// Floating Panel füllen
						margin1.Children.Add(cb);
						wrapPanel.Children.Add(margin1);

						// merken, falls Checkboxen einen Einfluss auf die Mangelbeschreibung haben.
						if ((cell as CheckCellType).BeanstandungIfSelected || (cell as CheckCellType).KontrolliertIfSelected)
						{
							entryViewType.IsKontrollPunktAttached = true;
						}
					}
					// --- Wert handling

					var margin2 = new StackPanel();
					margin2.Orientation = Orientation.Horizontal;
					// The bold label is created only for cells with a caption; it shares margin2
					// with the value editor of a date, numeric, catalog or normal string cell.
					if (!String.IsNullOrEmpty(cell.LabelCaption))
					{
						// Label "regular" Text...
						var lblCell = new TextBlock();
						lblCell.VerticalAlignment = VerticalAlignment.Center;
						lblCell.HorizontalAlignment = HorizontalAlignment.Right;
						lblCell.Width = 100;
						lblCell.Margin = new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);
						lblCell.FontWeight = FontWeights.Bold;
						lblCell.Text = cell.LabelCaption;
						lblCell.TextWrapping = TextWrapping.Wrap;

						margin2.Children.Add(lblCell);
					}

					if (cell is StringValueCellType)
					{
						// The roles of ColumnId are reversed here: for string cells a non-empty
						// ColumnId marks a special design field, while date, numeric and catalog
						// cells get an editor only when ColumnId is empty.
						var def = entryViewType.Entry.ChecklistDefinition.Columns.FirstOrDefault(c => c.Pos == cell.ColumnIndex);
						var isSpecialdesignField = def != null && !string.IsNullOrEmpty(def.ColumnId);
						entryViewType.HasAdditionalValueFields = isSpecialdesignField;

						if (isSpecialdesignField)
						{
							// Each special field reserves two rows in the value grid: an
							// Auto-height row for its caption and a default star row for the text
							// box.
							grWert.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
							grWert.RowDefinitions.Add(new RowDefinition());
						}

						
						var tb = new PredefinedTextBox();

						tb.VerticalAlignment = VerticalAlignment.Center;
						// Special fields sit in their own grid row, so they get right and bottom
						// padding; inline boxes only get the standard left and top margin.
						tb.Margin = isSpecialdesignField ? new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN + 2, DEFAULT_ELEMENT_TOP_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN) : new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);
						tb.IsSpellCheck = isSpecialdesignField && configurationService.GetUserSettings().SpellCheck;
						tb.AcceptsReturn = true;

						var bindingObj = new Binding
						{
							Source = dataContext,
							Path = new PropertyPath("StringValue"),
							UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
							ValidatesOnDataErrors = true,
							ValidatesOnExceptions = true,
							NotifyOnValidationError = true,
						};
						tb.SetBinding(TextBox.TextProperty, bindingObj);
						dataContext.BindingExpression = tb.GetBindingExpression(TextBox.TextProperty);

						// Inline text boxes are limited to 512 characters, while special fields
						// further down allow 2000 characters in an 80-pixel multi-line box with a
						// scroll bar.
						if (!isSpecialdesignField)
						{
							tb.MinWidth = 100;
							tb.MaxLength = 512;

							margin2.Children.Add(tb);
						}
						else
						{
							// SpecialDesignTextboxes will be placed in new rows because the would otherwise very long (Text stretching).
							dataContext.StringValueSetAction = value => entryViewType.IsAdditionalFieldFilled = !string.IsNullOrEmpty(value);
							// IsAdditionalFieldFilled follows the text: it becomes true as soon as
							// the value is non-empty and false again when it is cleared.
							var label = new TextBlock();

							label.VerticalAlignment = VerticalAlignment.Center;
							label.SetValue(Grid.RowProperty, checkRowIndex);
							label.SetValue(Grid.ColumnProperty, 0);
							label.FontWeight = FontWeights.DemiBold;
							label.FontSize = 13;
							label.Margin = new Thickness(4);
							// A colon is appended only when the trimmed caption does not already
							// end with one: "Note" becomes "Note:", while "Note:" and "Note: "
							// stay as they are. A null or empty caption is used unchanged.
							label.Text = !string.IsNullOrEmpty(def.Caption) && !def.Caption.Trim().EndsWith(":") ?
								def.Caption + ':' : def.Caption;
							grWert.Children.Add(label);

							// Wenn Freitextspalte ist, dann immer in eine eigene Zeile auslagern mit +1 (Entry-Wert-GUI) GridZeile "unter".
							// Das Bedeutet Es gibt für jede Entry eine Grid im "Wert-Bereich" in dem Entries-Gui-Liste, welche selbst jedes mal ein Grid mit 2 Zeilen hinzufügen kann.
							tb.Height = 80;
							tb.MaxLength = 2000;
							tb.TextWrapping = TextWrapping.Wrap;
							tb.AcceptsReturn = true;
							tb.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;

							// The box goes into the row right below its caption. Example: with two
							// special fields the captions use rows 0 and 2 and the boxes rows 1
							// and 3, because the index advances by 2 each time.
							tb.SetValue(Grid.RowProperty, checkRowIndex + 1);
							tb.SetValue(Grid.ColumnProperty, 0);

							tb.IsSpellCheck = configurationService.GetUserSettings().SpellCheck;
							tb.IsSelectAll = false;
							
							grWert.Children.Add(tb);
							checkRowIndex += 2;
						}

					}
					// Date, numeric and catalog cells only get an editor when their column is
					// found and has no ColumnId; otherwise the cell adds nothing besides the
					// optional label.
					if (cell is DateValueCellType)
					{
						// im Falle, dass die Spalte bereits einer globalen Definition entstammt, kann diese nicht bearbeitet oder angelegt werden.
						var def = entryViewType.Entry.ChecklistDefinition.Columns.FirstOrDefault(c => c.Pos == cell.ColumnIndex);
						// Anlegen der Felder

						if (def != null && string.IsNullOrEmpty(def.ColumnId))
						{
							var dpic = new DatePicker();
							dpic.VerticalAlignment = VerticalAlignment.Center;
							dpic.Width = 100;
							dpic.Margin = new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);

							var bindingObj = new Binding
							{
								Source = dataContext,
								Path = new PropertyPath("DateValue"),
								UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
								ValidatesOnDataErrors = true,
								ValidatesOnExceptions = true,
								NotifyOnValidationError = true,
							};
							dpic.SetBinding(DatePicker.SelectedDateProperty, bindingObj);
							dataContext.BindingExpression = dpic.GetBindingExpression(DatePicker.SelectedDateProperty);

							margin2.Children.Add(dpic);
						}
					}
					if (cell is NumericValueCellType)
					{
						var def = entryViewType.Entry.ChecklistDefinition.Columns.FirstOrDefault(c => c.Pos == cell.ColumnIndex);
						if (def != null && string.IsNullOrEmpty(def.ColumnId))
						{

							// im Falle, dass die Spalte bereits einer globalen Definition entstammt, kann diese nicht bearbeitet oder angelegt werden.
							var sc = new SpinEdit();
							sc.VerticalAlignment = VerticalAlignment.Center;
							sc.Margin = new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);
							sc.Width = 120;
							// A configured bound of exactly 0 is read as unbounded. Example:
							// MinValue 5 with MaxValue 0 yields the range 5 to double.MaxValue.
							sc.MaxValue = (cell as NumericValueCellType).MaxValue != 0 ?
								(cell as NumericValueCellType).MaxValue : double.MaxValue;
							sc.MinValue = (cell as NumericValueCellType).MinValue != 0 ?
								(cell as NumericValueCellType).MinValue : double.MinValue;

							var bindingObj = new Binding
							{
								Source = dataContext,
								Path = new PropertyPath("NumericValue"),
								UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
								ValidatesOnDataErrors = true,
								ValidatesOnExceptions = true,
								NotifyOnValidationError = true,
							};
							sc.SetBinding(SpinEdit.ValueProperty, bindingObj);
							dataContext.BindingExpression = sc.GetBindingExpression(SpinEdit.ValueProperty);

							margin2.Children.Add(sc);
						}
					}
					// A catalog cell needs three things before an editor is created: a local
					// column, at least one catalog entry and a catalog type that can be resolved
					// by name.
					if (cell is CatalogValueCellType)
					{
						var def = entryViewType.Entry.ChecklistDefinition.Columns.FirstOrDefault(c => c.Pos == cell.ColumnIndex);
						if (def != null && string.IsNullOrEmpty(def.ColumnId))
						{
							// im Falle, dass die Spalte bereits einer globalen Definition entstammt, kann diese nicht bearbeitet oder angelegt werden.
							if (dataContext.CatalogEntries != null && dataContext.CatalogEntries.Any())
							{
								var cellDef = cell as CatalogValueCellType;

								Type t;
								// The catalog type is looked up by name inside the catalog
								// namespace; if it cannot be found, t stays null and the cell gets
								// no editor and no log entry.
								CommonUtils.TryFindType("MobileClientXT.Domain.Catalogs." + cellDef.CatalogName, out t);
								if (t != null)
								{
									// The item template is built in code because the shown fields
									// depend on the cell definition. With one display field the
									// text block sizes to its content (NaN width); with two fields
									// each one is 150 pixels wide.
									var dt = new DataTemplate();
									dt.DataType = t;
									var spFactory = new FrameworkElementFactory(typeof(StackPanel));
									spFactory.Name = "catElementFactory";
									spFactory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

									if (!string.IsNullOrEmpty(cellDef.DisplayField1))
									{
										var textboxBindingField1 = new FrameworkElementFactory(typeof(TextBlock));
										var displayTemplateBinding = new Binding(cellDef.DisplayField1);
										textboxBindingField1.SetBinding(TextBlock.TextProperty, displayTemplateBinding);
										textboxBindingField1.SetValue(WidthProperty,
											string.IsNullOrEmpty(cellDef.DisplayField2) ? double.NaN : 150);
										textboxBindingField1.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
										spFactory.AppendChild(textboxBindingField1);
									}
									if (!string.IsNullOrEmpty(cellDef.DisplayField2))
									{
										var textboxBindingField2 = new FrameworkElementFactory(typeof(TextBlock));
										var displayTemplateBinding2 = new Binding(cellDef.DisplayField2);
										textboxBindingField2.SetBinding(TextBlock.TextProperty, displayTemplateBinding2);
										textboxBindingField2.SetValue(WidthProperty, 150.0);
										textboxBindingField2.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
										spFactory.AppendChild(textboxBindingField2);
									}
									dt.VisualTree = spFactory;

									var els = new AutoCompleteTextBox
									{
										Style = FindResource("xtAutoCompleteStyle") as Style,
										ItemTemplate = dt,
										MaxCompletions = 10,
										FontSize = 12,
										FontWeight = FontWeights.SemiBold,
										Binding = cellDef.GetValueField(),
										VerticalAlignment = VerticalAlignment.Center,
										HorizontalAlignment = HorizontalAlignment.Left,
										MinWidth = 150
									};

									// The filter evaluator is a generic type closed over the
									// runtime catalog type, so it has to be created by reflection.
									var multipleFieldEvalExponent = typeof(MultipleFieldFilterEvaluator<>).MakeGenericType(t);
									var currentValueEval =
										Activator.CreateInstance(multipleFieldEvalExponent) as ICustomPropertiesFilterEvaluator;
									// The evaluator receives the display field names joined by
									// ';', so typed text is matched against those properties.
									currentValueEval.SetCustomProperties(string.Join(";", cellDef.ListDisplayFields()));
									els.FilterEvaluator = currentValueEval;

									els.Width = 150;
									els.Margin = new Thickness(DEFAULT_ELEMENT_LEFT_MARGIN, DEFAULT_ELEMENT_TOP_MARGIN, 0, 0);

									els.ItemsSource = dataContext.CatalogEntries;

									var bindingObj = new Binding
									{
										Source = dataContext,
										Path = new PropertyPath("CatalogEntryValue"),
										UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
										ValidatesOnDataErrors = true,
										ValidatesOnExceptions = true,
										NotifyOnValidationError = true,
									};
									// The selected catalog item and the typed text are bound to
									// two separate properties, so text that matches no item is
									// still kept in CatalogValueText.
									els.SetBinding(AutoCompleteTextBox.SelectedItemProperty, bindingObj);

									var bindingObjUserText = new Binding
									{
										Source = dataContext,
										Path = new PropertyPath("CatalogValueText"),
										UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
										ValidatesOnDataErrors = true,
										ValidatesOnExceptions = true,
										NotifyOnValidationError = true,
									};

									els.SetBinding(TextBox.TextProperty, bindingObjUserText);

									// Only the selected-item binding is handed to the cell view
									// type; the text binding is not stored.
									dataContext.BindingExpression = els.GetBindingExpression(AutoCompleteTextBox.SelectedItemProperty);

									margin2.Children.Add(els);
								}
							}
							else
							{
								// Logged only when the cell has no catalog entries; in that case
								// no editor is added for the cell.
								logger.Info($"Der Katalogtyp '{(cell as CatalogValueCellType).CatalogName}' " +
											"konnte nicht geladen werden, die Checkliste" +
											$" {entryViewType.Entry.ChecklistDefinition.Name} ist nicht vollständig.");
							}

						}
					}

					// Ist irgendwas entstanden, dann in das Panel übertragen...
					if (margin2.Children.Count > 0)
					{
						// An empty margin2 is dropped, so cells without a label or an editor leave
						// no gap in the wrap panel.
						wrapPanel.Children.Add(margin2);
					}
					// Hier noch schnell die neue Spaltenleiste ausgerechnet
					var newColumnWidth = gr.ColumnDefinitions.Sum(c => c.Width.Value);

					// Sum of the row grid's column widths taken as raw values. Example: columns of
					// 200 and 300 plus the star column give 501, which is below 620, so the detail
					// grid gets 620.
					if (grEntryDetail != null)
					{
						grEntryDetail.Width = ENTRY_DETAIL_GRID_MIN_WIDTH > newColumnWidth ?
							ENTRY_DETAIL_GRID_MIN_WIDTH : newColumnWidth;

						(grEntryDetail.FindName("TextBoxFestestellungsText") as PredefinedTextBox).IsSpellCheck =
							configurationService.GetUserSettings().SpellCheck;

						// Mit der Verstoss-Textbox muss auch die Behebungstextbox aktualisiert werden
						var textBoxVerstoss = (grEntryDetail.FindName("TextBoxVerstossText") as PredefinedTextBox);
						textBoxVerstoss.IsSpellCheck = configurationService.GetUserSettings().SpellCheck;
						var txtBehebung = grEntryDetail.FindName("TextBoxBehebungsText") as PredefinedTextBox;
						txtBehebung.IsSpellCheck = configurationService.GetUserSettings().SpellCheck;
						// When the violation text box reports that the user continues after a text
						// block, its AdditionalText is copied into the remedy text box; null
						// arguments are ignored.
						textBoxVerstoss.SetContinueAfterTextblockAction(texteventargs =>
						{
							if (texteventargs != null) txtBehebung.Text = texteventargs.AdditionalText;
						}, txtBehebung);
					}

					// The value grid gets the same width as the detail grid, so the free-text rows
					// line up with the detail area.
					if (grWert != null)
					{
						grWert.Width = ENTRY_DETAIL_GRID_MIN_WIDTH > newColumnWidth ?
							ENTRY_DETAIL_GRID_MIN_WIDTH : newColumnWidth;
					}
				}
			}

		}

		private void EventSetter_OnHandler(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Expands every top-level entry together with its children, one entry at a time, while the
		/// overlay shows a "n of count" progress message.
		/// </summary>
		private void btnOpenAll_Click(object sender, RoutedEventArgs e)
		{
			if (ViewModel.LoadedChecklist == null) return;

			StartWait();

			var count = ViewModel.LoadedChecklist.Count;
			var progressIndex = 1;

			foreach (var entry in ViewModel.LoadedChecklist)
			{
				LoadingWait.TextBlockProgressMessage.Text = i18N.Loc("ChecklistLoadingProgress", progressIndex.ToString(), count.ToString());
				// The ContextIdle invoke lets the dispatcher render the updated progress text
				// before the next expansion blocks the thread again.
				LoadingWait.Dispatcher.Invoke(new Action(delegate { }), DispatcherPriority.ContextIdle, null);
				entry.ExpandChildren(true);
				progressIndex++;
			}

			StopWait();
		}

		private void btnCloseAll_Click(object sender, RoutedEventArgs e)
		{
			if (ViewModel.LoadedChecklist == null) return;

			foreach (var entry in ViewModel.LoadedChecklist)
			{
				// Collapses each top-level entry and, through the true argument, its children; no
				// wait overlay is used here.
				entry.CloseAllChildren(true);
			}
		}

		private void ChecklistChanged(object sender, SelectionChangedEventArgs e)
		{
			// A new checklist invalidates the navigation cursor, so the next search starts from
			// the first entry.
			lastSelectedEntry = null;
		}

		private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only a left double click is handled; single clicks and other buttons pass through
			// unhandled.
			if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
			{
				// Die TextBlock liegt direkt im Expander, wenn jetzt die Children den IsExpanded-Zustand
				// wie der Expander übernehmen, dann reichts.
				var ber = sender as TextBlock;
				var exp = UIUtils.FindParent<Expander>(ber);

				if (exp != null)
				{
					// The enclosing expander is toggled, and then every nested expander takes the
					// same state, so the whole branch opens or closes together.
					exp.IsExpanded = !exp.IsExpanded;

					exp.SetChildren<Expander>((expander) =>
					{
						expander.IsExpanded = exp.IsExpanded;
						return;
					});
				}
				e.Handled = true;
			}
		}
		private void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			// Marking the request as handled stops ancestors such as the tree's scroll viewer from
			// scrolling on their own when an element asks to be brought into view. The navigation
			// code scrolls explicitly instead.
			e.Handled = true;
		}



		/// <summary>
		/// Extended edit mode stays on as long as at least one toggle button under the same parent
		/// panel as the clicked button is checked.
		/// </summary>
		private void ExtendedEntryFunctionBtnClickHandler(object sender, RoutedEventArgs e)
		{
			// in von sender aus nach oben im visual tree navigieren
			var senderPanel = (sender as ToggleButton).Parent;
			var toggleButtons = UIUtils.FindVisualChildren<ToggleButton>(senderPanel);

			// Ist einer der Toggle Buttons wieder selectiert? dann ist der  extended Editmode wieder an.
			var td = (sender as ToggleButton).DataContext as ChecklistEntryViewType;
			td.ExtendedEditMode = toggleButtons.Any(tb => tb.IsChecked == true);
		}
		#endregion

		/// <summary>
		/// Hands the configuration service, which the view received through its constructor, to
		/// each BehebungsZeitraumControl when it loads.
		/// </summary>
		private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			var bzControl = sender as BehebungsZeitraumControl;
			bzControl.ConfigurationService = configurationService;
		}

		#region Title Column Width
		/// <summary>
		/// Applies the step to every entry in the flattened list, not just the top level, and
		/// passes the current tree width along with the new caption width.
		/// </summary>
		private void ButtonReduceTitleWidth_OnClick(object sender, RoutedEventArgs e)
		{
			if (ViewModel.LoadedChecklist == null) return;

			ViewModel.LoadedChecklist.Flatten(false).ForEach(ce =>
			{
				ce.CurrentViewPortWidth = (int)tvCheckList.ActualWidth;
				ce.DefaultEntryCaptionColWidth = ce.DefaultEntryCaptionColWidth - TITLE_COLUMN_WIDTH_STEP;
			});
		}
		private void ButtonIncreaseTitleWidth_OnClick(object sender, RoutedEventArgs e)
		{
			if (ViewModel.LoadedChecklist == null) return;

			ViewModel.LoadedChecklist.Flatten(false).ForEach(ce =>
			{
				ce.CurrentViewPortWidth = (int)tvCheckList.ActualWidth;
				ce.DefaultEntryCaptionColWidth = ce.DefaultEntryCaptionColWidth + TITLE_COLUMN_WIDTH_STEP;
			});
		}
		#endregion
		#region Checklist Navigation
		/// <summary>
		/// Returns false without any side effect when the entry fails the condition or is not
		/// visible. On a match it makes the entry visible, selects it, lets layout settle and then
		/// scrolls its container to the top of the viewport.
		/// </summary>
		private bool ExpandElementAndFocus(ChecklistEntryViewType entry, Func<ChecklistEntryViewType, bool> condition)
		{
			if (condition.Invoke(entry) && entry.IsVisible)
			{
				entry.EnsureElementIsVisible();

				entry.IsSelected = true;

				// Dirty, aber wir braucht irgendwie ein Dispatcher.Invoke.
				// Durch das dispatcher Invoke wird die Oberfläche aktualisiert, bevor weitergemacht wird.
				Dispatcher.Invoke(new Action(delegate { }), DispatcherPriority.ContextIdle, null);

				// Assumes the tree template contains a ScrollViewer; its offset is used to turn
				// the item's position into an absolute scroll position.
				var sv = UIUtils.FindVisualChild<ScrollViewer>(tvCheckList);

				tvCheckList.SetChildren<TreeViewItem>((treeViewItem) =>
				{
					if (treeViewItem.DataContext == entry)
					{
						// Viewport scrollen
						var newLocation = treeViewItem.TransformToAncestor(sv).Transform(new Point(0, 0));
						// The transformed point is relative to the visible viewport, so the
						// current offset is added. Example: an item drawn at y=120 while the
						// offset is 300 scrolls to 420, which puts the item at the top.
						sv.ScrollToVerticalOffset(newLocation.Y + sv.VerticalOffset);
					}
				});
				return true;
			}
			return false;
		}


		/// <summary>
		/// Scans the flattened entry list from just after lastEntry, forward or backward, and stops
		/// at the first entry that ExpandElementAndFocus accepts; lastEntry is then updated through
		/// the ref parameter.
		/// </summary>
		private void FindAndExpandChecklistEntry(bool next, Func<ChecklistEntryViewType, bool> condition, ref ChecklistEntryViewType lastEntry, bool autoReset = false)
		{
			if (ViewModel.LoadedChecklist == null) return;

			var flatten = ViewModel.LoadedChecklist.Flatten(false);
			if (!next)
			{
				// Reversing the list lets the same forward scan below walk backwards through the
				// checklist.
				flatten.Reverse();
			}

			var entryIndex = flatten.IndexOf(lastEntry);
			// A missing cursor (IndexOf returns -1) starts at index 0; otherwise the scan starts
			// one past it. Example: in [A,B,C,D] with cursor B the scan checks C and D; reversed
			// to [D,C,B,A] it checks only A.
			entryIndex = entryIndex < 0 ? 0 : entryIndex + 1;

			var found = false;
			foreach (var entry in flatten.Skip(entryIndex))
			{
				if (ExpandElementAndFocus(entry, condition))
				{
					// ResetSelection clears the entry stored in the lastSelectedEntry field. All
					// callers pass that field as lastEntry, so the previous hit is deselected
					// before the cursor moves.
					ResetSelection();
					lastEntry = entry;
					found = true;
					break;
				}
			}

			// wenn nichts gefunden wurde, wird die Suche ggf. neu gestartet, sonst wird der letzte Fund wieder selektiert.
			if (!found && lastEntry != null)
			{
				// With autoReset the user is asked whether to restart. On yes the cursor is
				// cleared and the search runs again from the start; that nested run cannot ask
				// again, because a run with a null cursor skips this block.
				if (autoReset)
				{
					if (messageWindowService.ShowQuestionYesNo(i18N.Loc("RestartSearch_Title"), i18N.Loc("RestartSearch")))
					{
						lastEntry.IsSelected = false;
						lastEntry = null;
						FindAndExpandChecklistEntry(next, condition, ref lastEntry, autoReset);
					}
				}
				else
				{
					// Without autoReset the previous hit is selected and scrolled to again through
					// an always-true condition, provided it is still visible.
					ExpandElementAndFocus(lastEntry, entry_ => true);
				}
			}
		}
		/// <summary>
		/// Only deselects the entry; the cursor itself is kept, and the caller overwrites it.
		/// </summary>
		private void ResetSelection()
		{
			if (lastSelectedEntry != null)
			{
				lastSelectedEntry.IsSelected = false;
			}
		}
		// Sucht vor und zurück
		private void ButtonNextVerstoss_OnClick(object sender, RoutedEventArgs e)
		{
			// The next-violation search offers a restart at the end of the list, while the
			// previous-violation search below does not.
			FindAndExpandChecklistEntry(true, (el) => el.IsVerstoss, ref lastSelectedEntry, true); // RestartSearch kann hier true sein.
		}

		private void ButtonPreviousVerstoss_OnClick(object sender, RoutedEventArgs e)
		{
			FindAndExpandChecklistEntry(false, (el) => el.IsVerstoss, ref lastSelectedEntry, false);
		}

		private void ButtonPreviousPflichtSoll_OnClick(object sender, RoutedEventArgs e)
		{
			// An entry counts as missing when it has a validation rule but no value, or when any
			// of its cells reports itself invalid. The forward variant further down uses the same
			// condition but offers a restart at the end.
			FindAndExpandChecklistEntry(false, (ent) => (ent.EntryValidationRule != ChecklistEntryValidationRule.None &&
				!ent.IsValueSet) || ent.Cells.Any(c => !c.IsValid), ref lastSelectedEntry, false);
		}

		private void ButtonNextPflichtSoll_OnClick(object sender, RoutedEventArgs e)
		{
			// Ein PflichtSoll kann nur vorliegen, wenn a) statische Pflicht und Soll.
			// b) aktiv nicht abgefüllt wurde
			FindAndExpandChecklistEntry(true, (ent) => (ent.EntryValidationRule != ChecklistEntryValidationRule.None &&
				!ent.IsValueSet) || ent.Cells.Any(c => !c.IsValid), ref lastSelectedEntry, true);
		}

		private void ButtonSearchInTitle_OnClick(object sender, RoutedEventArgs e)
		{
			SearchInTitle();
		}

		/// <summary>
		/// Does nothing for an empty box. Otherwise it searches forward from the cursor and offers
		/// a restart when nothing more is found.
		/// </summary>
		private void SearchInTitle() 
		{
			if (!string.IsNullOrEmpty(TextBoxTitelSearch.Text))
			{
				FindAndExpandChecklistEntry(true, (ent) =>
				{
					// The search text is read again on every entry, so the terms match the box at
					// the moment each entry is checked.
					var terms = TextBoxTitelSearch.Text.Split(' ');
					// Every non-empty term must occur in the entry name, compared in lower case.
					// Example: "pump valve" matches "Valve of pump 3". A text of only spaces
					// yields no terms, so the seed value true matches every entry.
					return terms.Where(condition => !String.IsNullOrEmpty(condition))
						.Aggregate(true, (current, condition) => current & ent.Entry.Name.ToLower().Contains(condition.ToLower()));
				}, ref lastSelectedEntry, true);
			}
		}

		#endregion Checklist Navigation

		private void TextBoxTitelSearch_OnKeyUp(object sender, KeyEventArgs e)
		{
			// Return triggers the same search as the button and is marked handled, so the key is
			// not processed further.
			if (e.Key == Key.Return)
			{
				e.Handled = true;
				SearchInTitle();
			}
		}

		private void OpenBeschreibungPopup(object sender, RoutedEventArgs e)
		{
			var button = sender as AnimatableButton;
			if (button != null)
			{
				// The popup is searched inside the button's own visual tree; when the button has
				// none, nothing opens.
				var popup = button.FindVisualChild<Popup>();

				if (popup != null)
				{
					popup.IsOpen = true;
				}
			}
		}

		private void PopupDescription_OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			var popup = sender as Popup;
			if (popup != null)
			{
				// A mouse-up anywhere on the popup closes it.
				popup.IsOpen = false;
			}
		}

		/// <summary>
		/// A right click on an entry row expands its children and toggles the check box under the
		/// mouse. The new state is then copied to the check cell with the same column index in
		/// every descendant entry.
		/// </summary>
		private void GrEntry_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			var grEntry = sender as Grid;
			if (grEntry == null) { return; }
			if (grEntry.DataContext == null) { return; }

			var viewType = grEntry.DataContext as ChecklistEntryViewType;
			if (viewType == null) { return; }

			// Children are expanded first, so the user sees the descendants whose check boxes
			// change.
			viewType.ExpandChildren(true);

			// IsMouseOver picks the clicked check box from all check boxes found in the row's
			// visual tree.
			var checkBoxes = grEntry.FindVisualChildren<System.Windows.Controls.CheckBox>();

			foreach (var cb in checkBoxes)
			{
				if (cb.IsMouseOver && cb.DataContext != null)
				{
					var dataContext = cb.DataContext as CheckListEntryCellViewType;

					if (dataContext == null) continue;

					// Aktueller CheckBox wurde geclickt, nun auf alles andere das Selbe anwenden.
					var toggle = !dataContext.IsChecked;
					// The toggle is computed once, so all descendants receive the same value even
					// if their own state differed before.
					dataContext.IsChecked = toggle;
					var columnIndex = dataContext.CellDefinition.ColumnIndex;

					foreach (var childEntry in viewType.Children)
					{
						SetCheckedStateToAllChildren(toggle, columnIndex, childEntry);
					}
				}
			}
		}

		/// <summary>
		/// Recursively sets the first check cell whose ColumnIndex matches in this entry and in
		/// every descendant. Entries without such a cell are left unchanged, but their children are
		/// still visited.
		/// </summary>
		private void SetCheckedStateToAllChildren(bool value, int columnIndex, ChecklistEntryViewType entry)
		{
			// Direkte Checkbox finden wo entsprechende Spalten Index(!) vorkommen 
			var cellIsChecked = entry.Cells.FirstOrDefault(c => c.CellDefinition is CheckCellType && c.CellDefinition.ColumnIndex == columnIndex);

			if (cellIsChecked != null) cellIsChecked.IsChecked = value;

			// Ggf. Childs vorhandne?
			foreach (var child in entry.Children)
			{
				SetCheckedStateToAllChildren(value, columnIndex, child);
			}
		}
	}
}
