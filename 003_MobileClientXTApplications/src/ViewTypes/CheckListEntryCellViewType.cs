/*
 * Acts as the view model for one checklist cell, holding a single typed value (check, catalog,
 * date, numeric or string) picked by the runtime type of its cell definition. Type-keyed dispatch
 * tables built in the constructor supply the per-type behaviour: defaults, loading a stored result
 * cell, building one and registering a validation rule. Setting CellDefinition rebuilds the
 * DataErrorSupport with that type's rule. Writing CellResult copies the stored values into the
 * properties, and reading it copies the current values back into a result cell. Every value setter
 * calls Entry.PropagateValueSetChanged, so Entry must be assigned before any value is set,
 * including through SetDefault or CellResult.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Domain.Catalogs;
using WPFLocalizeExtension.Extensions;
using WPFLocalizeExtension.Providers;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Reflection;
using System.Windows.Data;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes
{
    public partial class CheckListEntryCellViewType : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Constants

        /// <summary>
        /// Resource dictionary passed to LocTextExtension when ValidateIsChecked resolves its
        /// localized messages.
        /// </summary>
        protected const string DICTIONARY = "MobileClientXT.Applications:Loc.CheckListEntryCellViewTypeRes";

        #endregion

        #region Fields

        /// <summary>
        /// Dispatch tables filled once in the constructor. Three are keyed by the cell definition
        /// type and switchSetResult by the result type. Lookups use ContainsKey on the exact
        /// runtime type, so a type with no entry turns that operation into a no-op.
        /// </summary>
        private readonly Dictionary<Type, Action> switchSetDefault;
        private readonly Dictionary<Type, Action<ChecklistEntryCellDefinition>> switchSetResult;
        private readonly Dictionary<Type, Action<ChecklistEntryCellDefinition>> switchCreateResult;
        private readonly Dictionary<Type, Action<DataErrorSupport>> switchValidationRule;

        /// <summary>
        /// Replaced whenever the cell definition changes, so it holds only the rule registered for
        /// the current cell type.
        /// </summary>
        private DataErrorSupport dataErrorSupport;

        private bool isChecked;
        private DateTime? dateValue;
        /// <summary>
        /// Optional callback that receives the current string when it is assigned and again on each
        /// StringValue change.
        /// </summary>
        private Action<string> stringValueSetAction = null;
        private string stringValue;
        private double? numericValue;
        private CommonCatalogEntry catalogEntryValue;
        private string catalogValueText;

        private ChecklistEntryViewType entry;

        private ChecklistEntryCellDefinition cellDefinition;

        /// <summary>
        /// Starts true. ValidateIsChecked changes it through the IsValid property, which raises
        /// CellValidityChanged.
        /// </summary>
        private bool isValid = true;

        private bool mustSetValue;
        private bool anyNeighbourChecked;

        /// <summary>
        /// Backing result cell. It is reused by ConstructResultType when CellResult is read, or
        /// created there if it is missing or of another result type.
        /// </summary>
        private ChecklistResultCell cellResult;

        #endregion

        #region Properties

        #region UI changed
        /// <summary>
        /// When set, AnyNeighbourChecked and MustSetValue call UpdateTarget on every assignment,
        /// even an unchanged one, so the bound target reads the value again.
        /// </summary>
        public BindingExpression BindingExpression;
        #endregion

        #region CellValidityChanged
        /// <summary>
        /// Invoked with this cell, its current validity and an empty string.
        /// </summary>
        public ViewModelValidityChangedEventHandler CellValidityChanged;
        #endregion

        #region IsPflicht
        private bool isPflicht;
        #endregion

        #region CellDefinition
        public ChecklistEntryCellDefinition CellDefinition
        {
            get { return cellDefinition; }
            set
            {
                // Assigning the same instance does nothing, so existing validation rules are only
                // rebuilt for a new definition.
                if (cellDefinition != value)
                {
                    cellDefinition = value;
                    RaisePropertyChanged("CellDefinition");
                    // Runs after the notification and discards the old DataErrorSupport together
                    // with any rule registered on it.
                    SetValidationRules();
                }
            }
        }
        #endregion CellDefinition

        #region Entry
        public ChecklistEntryViewType Entry
        {
            get { return entry; }
            set
            {
                if (entry != value)
                {
                    entry = value;
                    RaisePropertyChanged("Entry");
                }
            }
        }
        #endregion Entry

        #region CatalogEntries
        /// <summary>
        /// Must be filled before SetDefault or CellResult for catalog cells, because both catalog
        /// lambdas return early while it is null.
        /// </summary>
        public IEnumerable<CommonCatalogEntry> CatalogEntries { get; set; }
        #endregion CatalogEntries

        #region CatalogValueText
        public string CatalogValueText
        {
            get { return catalogValueText; }
            set
            {
                if (catalogValueText != value)
                {
                    catalogValueText = value;
                    RaisePropertyChanged("CatalogValueText");
                    // Lets the owning entry react to a value change. This needs a non-null Entry.
                    Entry.PropagateValueSetChanged();
                }
            }
        }
        #endregion CatalogValueText

        #region CatalogEntryValue
        public CommonCatalogEntry CatalogEntryValue
        {
            get { return catalogEntryValue; }
            set
            {
                if (catalogEntryValue != value)
                {
                    catalogEntryValue = value;
                    RaisePropertyChanged("CatalogEntryValue");
                    Entry.PropagateValueSetChanged();
                }
            }
        }
        #endregion CatalogEntryValue

        #region NumericValue
        public double? NumericValue
        {
            get { return numericValue; }
            set
            {
                if (numericValue != value)
                {
                    numericValue = value;
                    RaisePropertyChanged("NumericValue");
                    Entry.PropagateValueSetChanged();
                }
            }
        }
        #endregion NumericValue

        #region StringValue
        /// <summary>
        /// Assigning a callback runs it at once with the current string, so the receiver starts in
        /// sync. Assigning null detaches it.
        /// </summary>
        public Action<string> StringValueSetAction { set { stringValueSetAction = value; if (stringValueSetAction != null) stringValueSetAction(stringValue); } }
        public string StringValue
        {
            get { return stringValue; }
            set
            {
                if (stringValue != value)
                {
                    stringValue = value;
                    RaisePropertyChanged("StringValue");
                    Entry.PropagateValueSetChanged();
                    // The callback runs after the entry has been told about the change.
                    if (stringValueSetAction != null) stringValueSetAction(stringValue);
                }
            }
        }
        #endregion StringValue

        #region DateValue
        public DateTime? DateValue
        {
            get { return dateValue; }
            set
            {
                if (dateValue != value)
                {
                    dateValue = value;
                    RaisePropertyChanged("DateValue");
                    Entry.PropagateValueSetChanged();
                }
            }
        }
        #endregion DateValue

        #region IsChecked
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    // On a cell whose definition isn't a CheckCellType, the assignment is dropped:
                    // the field keeps its value and no notification is raised.
                    if (!(CellDefinition is CheckCellType))
                    {
                        return;
                    }
                    isChecked = value;
                    var def = CellDefinition as CheckCellType;

                    // Each flag on the check definition cascades into the owning entry
                    // independently, and several can apply at once.
                    if (def.BeanstandungIfSelected)
                    {
                        Entry.IsVerstoss = isChecked;
                        Entry.VerstossChildrenStateChanged();
                        // Reports the stored validity without recomputing it, and only once the
                        // entry's GUI is initialized.
                        if (Entry.GuiInitialized)
                        {
                            TriggerCellValidityChanged();
                        }
                    }
                    if (def.KontrolliertIfSelected)
                    {
                        Entry.IsKontrolliert = isChecked;
                    }

                    // A check disables all child entries and an uncheck enables them again. The
                    // else branch runs only when this flag is off.
                    if (def.ChildsDisabledIfSelected)
                    {
                        if (isChecked)
                        {
                            Entry.DisableAllChildren();
                        }
                        else
                        {
                            Entry.EnableAllChildren();
                        }
                    }
                    else
                    {
                        // Normaler CheckCell
                        if (def.TriggersSubentryValidation)
                        {
                            // Zeige die Validierungsfehler der Subentry an
                            if (isChecked)
                                Entry.IsEntryExpanded = true;
                            // Mandatory cells are re-evaluated on both check and uncheck; the
                            // entry is expanded only on a check.
                            Entry.SetValidationErrorForMandatoryCells();
                        }
                        if (def.IsMandatoryOnParentCellSelection && Entry.Parent != null)
                        {
                            // Muss der parent validativ neu geprüft werden?
                            Entry.Parent.SetValidationErrorForMandatoryCells();
                        }
                    }

                    // isChecked was already assigned above, so this cell counts in Any. Example:
                    // with two check cells, checking one sets AnyNeighbourChecked true on both;
                    // unchecking it again makes Any false, and both get false.
                    if (Entry.Entry.ValidationRule != ChecklistEntryValidationRule.None)
                        SetNeighbourChecked(Entry.Cells.Any(neighbour => neighbour.IsChecked));

                    // Raised only after all cascades, so listeners see the entry already updated.
                    RaisePropertyChanged("IsChecked");
                    Entry.PropagateValueSetChanged();
                }
            }
        }
        #endregion IsChecked

        #region AnyNeighbourChecked

        public bool AnyNeighbourChecked
        {
            get { return anyNeighbourChecked; }
            set
            {
                if (anyNeighbourChecked != value)
                {
                    anyNeighbourChecked = value;
                    RaisePropertyChanged("AnyNeighbourChecked");
                }

                // Runs even when the value didn't change, so the view re-reads it and its
                // validation on every assignment.
                if (BindingExpression != null)
                {
                    BindingExpression.UpdateTarget();
                }
            }
        }
        #endregion
        #region MustSetValue
        public bool MustSetValue
        {
            get { return mustSetValue; }
            set
            {
                if (mustSetValue != value)
                {
                    mustSetValue = value;

                    // Becoming mandatory makes the entry visible; clearing the flag does not hide
                    // it again.
                    if (mustSetValue)
                        Entry.IsVisible = true;

                    RaisePropertyChanged("MustSetValue");
                }

                if (BindingExpression != null)
                {
                    BindingExpression.UpdateTarget();
                }
            }
        }
        #endregion MustSetValue
        #region DataErrorSupport
        protected DataErrorSupport DataErrorSupport { get { return dataErrorSupport; } }

        /// <summary>
        /// Returns the combined message or null. As a side effect it updates IsValid and IsPflicht,
        /// and the local isValid shadows the field. A disabled entry yields null, IsValid true and
        /// IsPflicht false. With MustSetValue set, the Optional rule and no neighbour checked, both
        /// messages are joined and the cell is invalid. The Mandatory rule adds its message but
        /// leaves isValid true.
        /// </summary>
        private string ValidateIsChecked(object instance, string membername)
        {
            string msg = null;
            bool isValid = true;
            if (Entry.IsEnabled)
            {
                if (MustSetValue)
                {
                    isValid = false;
                    // Appending to a null string yields just the appended text, so msg needs no
                    // initial value.
                    msg += new LocTextExtension(DICTIONARY, "IsCheckedMandatory").ResolveValue() + System.Environment.NewLine;
                }
                if (!AnyNeighbourChecked && Entry.Entry.ValidationRule != ChecklistEntryValidationRule.None)
                {
                    if (Entry.Entry.ValidationRule == ChecklistEntryValidationRule.Optional)
                    {
                        isValid = false;
                        msg += new LocTextExtension(DICTIONARY, "ValidationRulePflicht").ResolveValue();
                    }
                    if (Entry.Entry.ValidationRule == ChecklistEntryValidationRule.Mandatory)
                    {
                        msg += new LocTextExtension(DICTIONARY, "ValidationRuleSoll").ResolveValue();
                    }
                }
            }

            IsValid = isValid;

            IsPflicht = !isValid;
            // TrimEnd removes trailing CR/LF characters, for example when only the mandatory line
            // with its NewLine was added.
            return msg == null ? null : msg.TrimEnd(Environment.NewLine.ToCharArray());
        }

        /// <summary>
        /// Like the string, numeric and catalog validators below, it returns its message whenever
        /// MustSetValue is true on an enabled entry, whatever the current value. Otherwise it
        /// returns null.
        /// </summary>
        private string ValidateDateValue(object instance, string membername)
        {
            if (!MustSetValue || !Entry.IsEnabled)
                return null;
            return "Ein Datum muss eingegeben werden";
        }

        private string ValidateStringValue(object instance, string membername)
        {
            if (!MustSetValue || !Entry.IsEnabled)
                return null;
            return "Es muss Text eingegeben werden";
        }

        private string ValidateNumericValue(object instance, string membername)
        {
            if (!MustSetValue || !Entry.IsEnabled)
                return null;
            return "Ein Wert muss eingegeben werden";
        }

        private string ValidateCatalogEntryValue(object instance, string membername)
        {
            if (!MustSetValue || !Entry.IsEnabled)
                return null;
            return "Ein Katalog muss ausgewählt werden";
        }

        public bool IsValid
        {
            get { return isValid; }
            set
            {
                // CellValidityChanged fires only on an actual change; TriggerCellValidityChanged
                // below fires it unconditionally.
                if (isValid != value)
                {
                    isValid = value;
                    if (CellValidityChanged != null)
                    {
                        CellValidityChanged(this, isValid, "");
                    }
                }
            }
        }
        private void TriggerCellValidityChanged()
        {
            if (CellValidityChanged != null)
            {
                CellValidityChanged(this, isValid, "");
            }
        }

        #endregion DataErrorSupport

        #endregion Properties

        #region Constructors

        public CheckListEntryCellViewType()
        {
            // Created with no rules, so every member reports no error until a CellDefinition is
            // assigned.
            dataErrorSupport = new DataErrorSupport(this);

            switchSetDefault = new Dictionary<Type, Action>
            {   { typeof(CheckCellType),
                        () =>
                        {
                            var cell = CellDefinition as CheckCellType;
                            if(cell == null)
                                return;
                            IsChecked = cell.DefaultCheckValue;
                        }
                },
                { typeof(CatalogValueCellType),
                        () =>
                        {
                            var catCell = CellDefinition as CatalogValueCellType;
                            if(catCell == null || this.CatalogEntries == null)
                                return;

                            // The first catalog entry whose Code equals DefaultCatalogValue
                            // (case-sensitive) becomes the value. Without a match
                            // CatalogEntryValue stays unchanged, and CatalogValueText is never
                            // touched here.
                            foreach (var cat in CatalogEntries.OfType<CommonCatalogEntry>().Select(catEntry => (CommonCatalogEntry) catEntry)
                                                                 .Where(catValue => String.Equals(catValue.Code, catCell.DefaultCatalogValue)))
                            {
                                CatalogEntryValue = cat;
                                break;
                            }
                        }
                },
                {
                        typeof(DateValueCellType),
                        () =>
                        {
                            var cell = CellDefinition as DateValueCellType;
                            if(cell == null)
                                return;
                            DateValue = cell.DefaultDateValue;
                        }
                },
                {
                        typeof(NumericValueCellType),
                        () =>
                        {
                            var cell = CellDefinition as NumericValueCellType;
                            // A missing numeric default leaves the current value. The date and
                            // string lambdas instead assign their default even when it is null.
                            if(cell?.DefaultNumericValue == null)
                                return;
                            NumericValue = cell.DefaultNumericValue.Value;
                        }
                },
                {
                        typeof(StringValueCellType),
                        () =>
                        {
                            var cell = CellDefinition as StringValueCellType;
                            if(cell == null)
                                return;
                            StringValue = cell.DefaultStringValue;
                        }
                }
            };

            // Keyed by result type. Each lambda reads the cellResult field, and only the catalog
            // lambda uses the definition passed in.
            switchSetResult = new Dictionary<Type, Action<ChecklistEntryCellDefinition>>
            {   { typeof(CheckCellResult),
                        celldef =>
                        {
                            var cellres = cellResult as CheckCellResult;
                            if(cellres == null)
                                return;
                            IsChecked = cellres.IsChecked;
                        }
                },
                { typeof(CatalogValueCellResult),
                        celldef =>
                        {
                            var catCellres = cellResult as CatalogValueCellResult;
                            if(catCellres == null  || this.CatalogEntries == null)
                                return;
                            var catCellDef = celldef as CatalogValueCellType;
                            // Finds the catalog entry whose id property, named by GetIdField and
                            // read through CommonUtils.GetProperty, matches SelectedEntryId as a
                            // string. No match gives null, and the text from the result is still
                            // applied.
                            CatalogEntryValue = CatalogEntries.FirstOrDefault(entry => entry != null && String.Equals(CommonUtils.GetProperty(entry, catCellDef.GetIdField()).ToString(), catCellres.SelectedEntryId));
                            CatalogValueText = catCellres.SelectedEntryValue;
                        }
                },
                {
                        typeof(DateValueCellResult),
                        celldef =>
                        {
                            var cellres = cellResult as DateValueCellResult;
                            if(cellres == null)
                                return;
                            DateValue = cellres.DateValue;
                        }
                },
                {
                        typeof(NumericValueCellResult),
                        celldef =>
                        {
                            var cellres = cellResult as NumericValueCellResult;
                            // A null number in the stored result keeps the current NumericValue. A
                            // null string result does overwrite StringValue.
                            if(cellres?.NumericValue == null)
                                return;
                            NumericValue = cellres.NumericValue.Value;
                        }
                },
                {
                        typeof(StringValueCellResult),
                        celldef =>
                        {
                            var cellres = cellResult as StringValueCellResult;
                            if(cellres == null)
                                return;
                            StringValue = cellres.StringValue;
                        }
                }
            };

            // Each lambda reuses the existing result if it already has the right type, or else
            // starts one for this column. It then copies the current value in and stores the
            // result back in cellResult, so later reads update the same instance.
            switchCreateResult = new Dictionary<Type, Action<ChecklistEntryCellDefinition>>
            {   { typeof(CheckCellType),
                        celldef =>
                        {
                            var cres = ConstructResultType<CheckCellResult>(cellResult as CheckCellResult);
                            cres.IsChecked = IsChecked;
                            cellResult = cres;
                        }
                },
                { typeof(CatalogValueCellType),
                        celldef =>
                        {
                            var cellDef = celldef as CatalogValueCellType;
                            var cres = ConstructResultType<CatalogValueCellResult>(cellResult as CatalogValueCellResult);
                            // An empty catalog selection is stored as a null id. Otherwise the
                            // selection's id property is stored as a string.
                            cres.SelectedEntryId = CatalogEntryValue == null ? null : (CommonUtils.GetProperty(CatalogEntryValue, cellDef.GetIdField())).ToString();
                            cres.SelectedEntryValue = CatalogValueText;
                            cellResult = cres;
                        }
                },
                {
                        typeof(DateValueCellType),
                        celldef =>
                        {
                            var cres = ConstructResultType<DateValueCellResult>(cellResult as DateValueCellResult);
                            cres.DateValue = DateValue;
                            cellResult = cres;
                        }
                },
                {
                        typeof(NumericValueCellType),
                        celldef =>
                        {
                            var cres = ConstructResultType<NumericValueCellResult>(cellResult as NumericValueCellResult);
                            cres.NumericValue = NumericValue;
                            cellResult = cres;
                        }
                },
                {
                        typeof(StringValueCellType),
                        celldef =>
                        {
                            var cres = ConstructResultType<StringValueCellResult>(cellResult as StringValueCellResult);
                            cres.StringValue = StringValue;
                            cellResult = cres;
                        }
                }
            };

            // Each cell type registers one rule, under the property name that the IDataErrorInfo
            // indexer is queried with.
            switchValidationRule = new Dictionary<Type, Action<DataErrorSupport>>
            {   { typeof(CheckCellType), des => des.AddValidationRule("IsChecked", ValidateIsChecked) },
                { typeof(CatalogValueCellType), des => des.AddValidationRule("CatalogEntryValue", ValidateCatalogEntryValue) },
                { typeof(DateValueCellType), des => des.AddValidationRule("DateValue", ValidateDateValue) },
                { typeof(NumericValueCellType), des => des.AddValidationRule("NumericValue", ValidateNumericValue) },
                { typeof(StringValueCellType), des => des.AddValidationRule("StringValue", ValidateStringValue) },
            };
        }


        #endregion Constructors

        #region IDataErrorInfo
        string IDataErrorInfo.Error
        {
            // Delegates to whichever DataErrorSupport is current, which changes when
            // CellDefinition is reassigned.
            get { return dataErrorSupport.Error; }
        }

        string IDataErrorInfo.this[string memberName]
        {
            get { return dataErrorSupport[memberName]; }
        }
        #endregion IDataErrorInfo

        #region Methods

        public void RevalidateCell()
        {
            // Raising a notification for every value property makes bound targets read them again
            // and query the error indexer, so rules re-run after outside state changes.
            RaisePropertyChanged("IsChecked");
            RaisePropertyChanged("DateValue");
            RaisePropertyChanged("StringValue");
            RaisePropertyChanged("NumericValue");
            RaisePropertyChanged("CatalogEntryValue");
            RaisePropertyChanged("CatalogValueText");
        }

        public bool IsValueSet()
        {
            // Any non-empty value counts, and a whitespace-only string counts as set. An unchecked
            // cell with every other value null or empty reports false.
            if (IsChecked || DateValue != null || !String.IsNullOrEmpty(StringValue) || NumericValue != null || CatalogEntryValue != null)
                return true;
            return false;
        }

        /// <summary>
        ///   "Catched" prüft, ob die Parentzelle zu der Subentry (this), die gecheckt ist.
        ///   Parameter (this) ist eine Subzelle des Childs, also der Subentry.
        /// </summary>
        /// <returns>triggerSubentryValidation</returns>
        public bool IsSubentryValidationTriggerParentSet()
        {
            // Searches the parent entry's cells for the check cell in this cell's column that has
            // TriggersSubentryValidation set, and returns its checked state from the first match.
            // Example: if this cell is in column 2 and the parent's column-2 trigger cell is
            // checked, the result is true. With no parent or no match it returns false.
            if (Entry != null && Entry.Parent != null && Entry.Parent.Cells != null)
            {
                foreach (var cell in Entry.Parent.Cells)
                {
                    if (cell.CellDefinition.ColumnIndex == CellDefinition.ColumnIndex && cell.CellDefinition is CheckCellType && ((cell.CellDefinition as CheckCellType).TriggersSubentryValidation) == true)
                        return cell.isChecked;
                }
            }
            return false;
        }

        private void SetNeighbourChecked(bool cellChecked)
        {
            // Every cell of the entry is updated, including this one, so all share one flag.
            foreach (var cell in Entry.Cells)
            {
                cell.AnyNeighbourChecked = cellChecked;
            }
        }

        private void SetValidationRules()
        {
            // With a null definition the previous DataErrorSupport and its rules are kept.
            if (this.CellDefinition == null)
                return;
            this.dataErrorSupport = new DataErrorSupport(this);
            if (switchValidationRule.ContainsKey(this.CellDefinition.GetType()))
            {
                this.switchValidationRule[this.CellDefinition.GetType()](this.dataErrorSupport);
            }
        }

        #endregion Methods

        #region Cell Methods
        public bool IsPflicht
        {
            get { return isPflicht; }
            set
            {
                if (isPflicht != value)
                {
                    // Written by ValidateIsChecked as the inverse of the computed validity.
                    isPflicht = value;
                    RaisePropertyChanged("IsPflicht");
                }
            }
        }
        public void SetDefault()
        {
            // CellDefinition must be set, since GetType is called on it. A type without a default
            // lambda changes nothing.
            if (switchSetDefault.ContainsKey(this.CellDefinition.GetType()))
            {
                this.switchSetDefault[this.CellDefinition.GetType()]();
            }
        }

        private void SetResult()
        {
            // A null result leaves all values as they are.
            if (this.cellResult == null)
                return;
            // Typ der CellResult bestimmen
            Type celltype = ObjectContext.GetObjectType(this.cellResult.GetType());
            if (this.switchSetResult.ContainsKey(celltype))
            {
                this.switchSetResult[celltype](this.CellDefinition);
            }
        }
        /// <summary>
        /// Reuses the cell's existing result of the matching type; otherwise starts a new one for
        /// the column of the cell definition (ColumnIndex must match, see
        /// ChecklistEntryCellDefinition).
        /// </summary>
        private T ConstructResultType<T>(T existing) where T : ChecklistResultCell, new()
        {
            return existing ?? new T { ColumnIndex = this.CellDefinition.ColumnIndex };
        }

        private ChecklistResultCell GetResult()
        {
            // For an unknown definition type nothing is built, and whatever cellResult held,
            // possibly null, is returned.
            if (this.switchCreateResult.ContainsKey(this.CellDefinition.GetType()))
            {
                this.switchCreateResult[this.CellDefinition.GetType()](this.CellDefinition);
            }
            return this.cellResult;
        }

        #endregion
        #region CellResult
        public ChecklistResultCell CellResult
        {
            // Reading is not side-effect free: it rebuilds the result cell from the current values
            // on every access.
            get { return GetResult(); }
            set
            {
                this.cellResult = value;
                // The stored result is applied right away, so the value properties reflect it as
                // soon as the setter returns.
                SetResult();
            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handlers = this.PropertyChanged;

            if (handlers != null)
            {
                var args = new PropertyChangedEventArgs(propertyName);
                handlers(this, args);
            }
        }
        #endregion INotifyPropertyChanged
    }
}
