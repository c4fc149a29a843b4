/*
 * A tree node view model for one checklist entry that raises INotifyPropertyChanged so bound views
 * refresh. Each node holds its entry definition, its cells, its Children and a Parent
 * back-reference. The class does not link Parent and Children itself, so callers must set both.
 * Recursive methods walk down Children to expand, collapse, enable, disable, reset GUI flags or
 * clear cell bindings, while VerstossChildrenStateChanged walks up through Parent. Setting
 * IsVerstoss or IsKontrolliert fills empty texts from the entry's KontrollPunktTyp and re-raises
 * the computed properties that depend on them. Children reach DeferredLoadedChildren only after
 * the node has first been expanded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using System.Windows;

namespace MobileClientXT.Applications.ViewTypes
{
    public class ChecklistEntryViewType : INotifyPropertyChanged
    {
        /// <summary>
        /// Added to or subtracted from the caption width in TitleWidth, once per tree level below
        /// the first and once for a leaf entry.
        /// </summary>
        public const int DEFAULT_EXPANDER_TOGGLE_BUTTON_WIDTH = 20;
        /// <summary>
        /// Added to TitleWidth instead of the toggle width when the entry has children.
        /// </summary>
        public const int DEFAULT_CHILD_ICON_WIDTH = 24;
        /// <summary>
        /// Multiplied by MaxTreeLevel to get the lower bound that the DefaultEntryCaptionColWidth
        /// setter enforces.
        /// </summary>
        private const int MIN_CAPTION_COL_WIDTH_PER_LEVEL = 60;


        /// <summary>
        /// Called at the end of the IsVerstoss setter, after its change notifications, and only
        /// when the value actually changed.
        /// </summary>
        public Action ValidateIsVerstossAction { get; set; }
        private List<ChecklistEntryViewType> children = new List<ChecklistEntryViewType>();

        public List<ChecklistEntryViewType> Children
        {
            get { return children; }
            set
            {
                if (children != value)
                {
                    children = value;
                    RaisePropertyChanged("Children");
                }
            }
        }


        public bool HasChildren
        {
            // Checks for null because the Children setter accepts null.
            get { return children != null && children.Any(); }
        }

        private bool canLoadChilds;
        
        public List<ChecklistEntryViewType> DeferredLoadedChildren
        {
            get
            {
                // Returns null until the entry has been expanded once, so a binding on this
                // property sees no children before that.
                if (!canLoadChilds) return null;
                return children;
            }
        }

        public bool CanLoadChilds
        {
            get { return canLoadChilds; }
            set
            {
                if (canLoadChilds != value)
                {
                    canLoadChilds = value;
                    RaisePropertyChanged("CanLoadChilds");
                    // DeferredLoadedChildren depends on canLoadChilds, so it must be re-raised
                    // here or the bound tree would keep showing no children.
                    RaisePropertyChanged("DeferredLoadedChildren");
                }
            }
        }

        private bool isEntryExpanded;

        public bool IsEntryExpanded
        {
            get { return isEntryExpanded; }
            set
            {
                if (isEntryExpanded != value)
                {
                    // On a disabled entry any expand or collapse request is dropped silently, with
                    // no notification. Callers that must collapse a subtree have to do so before
                    // disabling it.
                    if (!isEnabled) return;

                    isEntryExpanded = value;
                    RaisePropertyChanged("IsEntryExpanded");

                    // CanLoadChilds is only ever turned on here and is not reset on collapse, so
                    // children stay available after the first expansion.
                    if (isEntryExpanded)
                        CanLoadChilds = true;
                }
            }
        }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        private bool isVisible = true;
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged("IsVisible");
                }
            }
        }



        private ChecklistEntryDefintion entry;

        public ChecklistEntryDefintion Entry
        {
            get { return entry; }
            set
            {
                if (entry != value)
                {
                    entry = value;
                    RaisePropertyChanged("Entry");
                    // TextblockContext is read from Entry, so it must be refreshed whenever Entry
                    // changes.
                    RaisePropertyChanged("TextblockContext");
                }
            }
        }


        private List<CheckListEntryCellViewType> cells = new List<CheckListEntryCellViewType>();

        public List<CheckListEntryCellViewType> Cells
        {
            get { return cells; }
            set
            {
                if (cells != value)
                {
                    cells = value;
                    RaisePropertyChanged("Cells");
                }
            }
        }



        private bool isKontrollPunktAttached;
        public bool IsKontrollPunktAttached
        {
            get { return isKontrollPunktAttached; }
            set
            {
                if (isKontrollPunktAttached != value)
                {
                    isKontrollPunktAttached = value;
                    RaisePropertyChanged("IsKontrollPunktAttached");
                }
            }
        }

        private bool isVerstoss;

        public bool IsVerstoss
        {
            get { return isVerstoss; }
            set
            {
                if (isVerstoss != value)
                {
                    isVerstoss = value;
                    // Dereferences entry on every change, so Entry must be set before IsVerstoss
                    // is toggled. The default text is copied only when VerstossText is empty, so
                    // text a user already entered is kept.
                    if (entry.KontrollPunktTyp != null && isVerstoss && string.IsNullOrEmpty(VerstossText))
                        VerstossText = entry.KontrollPunktTyp.VerstossText;


                    // Clearing the flag replaces BehebungsZeitraumResult with a fresh instance,
                    // but VerstossText and BehebungsText are left as they are.
                    if (!isVerstoss)
                        BehebungsZeitraumResult = new BehebungsZeitraumResult();

                    RaisePropertyChanged("IsVerstoss");
                    RaisePropertyChanged("IsKontrolliertOrVerstoss");
                    RaisePropertyChanged("IsKontrollTextChanged");
                    // Runs after the notifications, so handlers observe the new flag and the texts
                    // that were already filled in.
                    if (ValidateIsVerstossAction != null)
                        ValidateIsVerstossAction();
                }
            }
        }

        private bool isKontrolliert;

        public bool IsKontrolliert
        {
            get { return isKontrolliert; }
            set
            {
                if (isKontrolliert != value)
                {
                    isKontrolliert = value;
                    // Entry must be set before this flag changes. The default FestestellungsText
                    // is copied only when the current text is empty.
                    if (entry.KontrollPunktTyp != null && isKontrolliert && string.IsNullOrEmpty(FestestellungsText))
                        FestestellungsText = entry.KontrollPunktTyp.FeststellungsText;

                    RaisePropertyChanged("IsKontrolliert");
                    RaisePropertyChanged("IsKontrolliertOrVerstoss");
                    RaisePropertyChanged("IsKontrollTextChanged");
                }
            }
        }

        /// <summary>
        /// Despite its name it reflects only isVerstoss, although both the IsVerstoss and
        /// IsKontrolliert setters raise it.
        /// </summary>
        public bool IsKontrolliertOrVerstoss {
            get {
                return isVerstoss;
            }
        }

        public bool IsKontrollTextChanged {
            get {
              // && binds tighter than ||. With isKontrolliert true and FestestellungsText "x" the
              // result is true. With isVerstoss true and only BehebungsText set it is also true.
              // With both flags false it is false whatever the texts hold.
              return (isKontrolliert && !string.IsNullOrEmpty(FestestellungsText) 
                        || isVerstoss && (!string.IsNullOrEmpty(verstossText) || !string.IsNullOrEmpty(behebungsText))); 
           
            }
        }

        private bool isPictureAttached;
        public bool IsPictureAttached
        {
            get { return isPictureAttached; }
            set
            {
                if (isPictureAttached != value)
                {
                    isPictureAttached = value;
                    RaisePropertyChanged("IsPictureAttached");
                }
            }
        }



        private bool hasAdditionalValueFields;


        public bool HasAdditionalValueFields
        {
            get { return hasAdditionalValueFields; }
            set
            {
                if (hasAdditionalValueFields != value)
                {
                    hasAdditionalValueFields = value;
                    RaisePropertyChanged("HasAdditionalValueFields");
                }
            }
        }

        private bool isAdditionalFieldFilled;

        public bool IsAdditionalFieldFilled
        {
            get { return isAdditionalFieldFilled; }
            set
            {
                if (isAdditionalFieldFilled != value)
                {
                    isAdditionalFieldFilled = value;                    
                    RaisePropertyChanged("IsAdditionalFieldFilled");
                }
            }
        }


        public string TextblockContext
        {
            get
            {
                // Gives null when there is no entry or no KontrollPunktTyp, so bindings receive
                // null instead of throwing.
                if (Entry == null || Entry.KontrollPunktTyp == null) return null;
                return Entry.KontrollPunktTyp.Code;
            }
        }

        private string festestellungsText;
        public string FestestellungsText
        {
            get { return festestellungsText; }
            set
            {
                if (festestellungsText != value)
                {
                    festestellungsText = value;
                    RaisePropertyChanged("FestestellungsText");
                    RaisePropertyChanged("IsKontrollTextChanged");
                }
            }
        }

        private string verstossText;

        public string VerstossText
        {
            get { return verstossText; }
            set
            {
                if (verstossText != value)
                {
                    verstossText = value;
                    RaisePropertyChanged("VerstossText");
                    RaisePropertyChanged("IsKontrollTextChanged");
                }
            }
        }

        private string behebungsText;

        public string BehebungsText
        {
            get { return behebungsText; }
            set
            {
                if (behebungsText != value)
                {
                    behebungsText = value;
                    RaisePropertyChanged("BehebungsText");
                    RaisePropertyChanged("IsKontrollTextChanged");
                }
            }
        }


        public bool AnyChildHasVerstoss
        {
            get
            {
                // A direct child counts only when it is both in Verstoss and enabled. Otherwise
                // the check recurses into each child's subtree, where the same rule applies at
                // every level.
                bool isVerstosswithChildrenVerstoss = children.Any(e => e.IsVerstoss && e.IsEnabled);
                if (isVerstosswithChildrenVerstoss)
                {
                    return true;
                }
                else
                {
                    return children.Any(e => e.AnyChildHasVerstoss);
                }
            }
        }

        /// <summary>
        /// Call this after a descendant's IsVerstoss or IsEnabled changes. It re-raises
        /// AnyChildHasVerstoss on this node and on every ancestor up to the root.
        /// </summary>
        public void VerstossChildrenStateChanged()
        {
            RaisePropertyChanged("AnyChildHasVerstoss");
            // Update parents 
            if (Parent != null)
            {
                Parent.VerstossChildrenStateChanged();
            }
        }


        private ChecklistEntryValidationRule entryValidationRule;

        
        public ChecklistEntryValidationRule EntryValidationRule
        {
            get { return entryValidationRule; }
            set
            {
                if (entryValidationRule != value)
                {
                    entryValidationRule = value;
                    RaisePropertyChanged("EntryValidationRule");
                }
            }
        }


        private ChecklistEntryViewType parent;


        public ChecklistEntryViewType Parent
        {
            get { return parent; }
            set
            {
                if (parent != value)
                {
                    parent = value;
                    RaisePropertyChanged("Parent");
                }
            }
        }

        private bool extendedEditMode;

        public bool ExtendedEditMode
        {
            get { return extendedEditMode; }
            set
            {
                if (extendedEditMode != value)
                {
                    extendedEditMode = value;
                    RaisePropertyChanged("ExtendedEditMode");
                }
            }
        }


        private BehebungsZeitraumResult behebungsZeitraumResult;

        public BehebungsZeitraumResult BehebungsZeitraumResult
        {
            get { return behebungsZeitraumResult; }
            set
            {
                if (behebungsZeitraumResult != value)
                {
                    behebungsZeitraumResult = value;
                    RaisePropertyChanged("BehebungsZeitraumResult");
                }
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }


        public bool IsValueSet
        {
            get
            {
                // if i have cells, one must be set
                // if i have cells, all must be valid
                bool anySet = cells.Any(ce => ce.IsValueSet());
                // An entry with no cells, or with no cell set, is not value-set. Once one cell is
                // set, every cell must also be valid.
                if (!anySet) return false;
                return cells.All(ce => ce.IsValid);
            }
        }

        /// <summary>
        /// IsValueSet is computed and has no setter, so callers invoke this after a cell value
        /// changes to refresh bindings.
        /// </summary>
        public void PropagateValueSetChanged()
        {
            RaisePropertyChanged("IsValueSet");
        }

        public void SetValidationErrorForMandatoryCells()
        {
            // Does nothing until the GUI has flagged this node as initialized.
            if (!GuiInitialized) return;
            // Get All mandatory on parent cell value set cells
            bool requireSetValue = !IsValueSetInAnyMandatoryCell() && IsAnySubEntryValidationTriggerCellSet();
            foreach (var childentry in Children)
            {
                foreach (var childcell in childentry.Cells)
                {
                    if (childcell.CellDefinition.IsMandatoryOnParentCellSelection)
                    {
                        childcell.MustSetValue = requireSetValue;
                    }
                }
            }
        }

        private bool IsValueSetInAnyMandatoryCell()
        {
            // Flattens the cells of the direct children, keeps only the
            // mandatory-on-parent-selection ones, and reports whether any of them holds a value.
            return Children.SelectMany(childentry => childentry.Cells, (childentry, childcell) => new { childentry, childcell }).Where(a => a.childcell.CellDefinition.IsMandatoryOnParentCellSelection).Select(a => a.childcell).Any(childcell => childcell.IsValueSet());
        }

        private bool IsAnySubEntryValidationTriggerCellSet()
        {
            bool anySubEntryValidationTriggerCellSet = false;
            foreach (var cell in this.Cells)
            {
                if (cell.CellDefinition is CheckCellType)
                {
                    var checkCell = cell.CellDefinition as CheckCellType;
                    // Only CheckCellType cells can trigger. The loop does not stop at the first
                    // match, but one set trigger is enough to return true.
                    if (checkCell.TriggersSubentryValidation && cell.IsValueSet())
                        anySubEntryValidationTriggerCellSet = true;
                }
            }
            return anySubEntryValidationTriggerCellSet;
        }

        private int defaultEntryCaptionColWidth = 500;
        public int DefaultEntryCaptionColWidth
        {
            get
            {
                return defaultEntryCaptionColWidth;
            }
            set
            {
                
                // cant be longer than min per level times max tree level
                int maxLengthByTreeLevel = MaxTreeLevel * MIN_CAPTION_COL_WIDTH_PER_LEVEL;
                // cant be longer than view port (minus tree buttons)
                int maxLengthByViewPort = this.CurrentViewPortWidth - (this.MaxTreeLevel * 30);

                // Example with MaxTreeLevel 3 and a viewport of 1000: the bounds are 180 and 910.
                // A value of 500 is stored, 100 becomes 180 and 1000 becomes 910. A value exactly
                // equal to either bound matches no branch and leaves the old width unchanged.
                if (value > maxLengthByTreeLevel && value < maxLengthByViewPort)
                {
                    defaultEntryCaptionColWidth = value;
                }
                else if (value < maxLengthByTreeLevel)
                {
                    defaultEntryCaptionColWidth = maxLengthByTreeLevel;
                }
                else if (value > maxLengthByViewPort)
                {
                    defaultEntryCaptionColWidth = maxLengthByViewPort;
                }

                // Raised even when the stored width did not change. DefaultEntryCaptionColWidth
                // itself is never raised.
                RaisePropertyChanged("TitleWidth");
            }
        }

        public int MaxTreeLevel { get; set; }
        public int CurrentViewPortWidth { get; set; }

        public double TitleWidth
        {
            get
            {
                
                // Example: width 500 at level 3 gives 500 - 2*20 = 460. A leaf then adds 20 for
                // 480, and an entry with children adds 24 for 484. Needs non-null Entry and
                // Children.
                return defaultEntryCaptionColWidth - ((Entry.GetLevel() - 1) * DEFAULT_EXPANDER_TOGGLE_BUTTON_WIDTH) + (!Children.Any() ? DEFAULT_EXPANDER_TOGGLE_BUTTON_WIDTH : DEFAULT_CHILD_ICON_WIDTH);
            }
        }

        private string resultId;
        public string ResultId
        {
            get
            {
                // A persisted result Id always wins over the generated one.
                if (EntryResult != null && !string.IsNullOrEmpty(EntryResult.Id))
                {
                    return EntryResult.Id;
                }
                // Generates a GUID once and caches it, so repeated reads return the same Id until
                // EntryResult supplies its own.
                resultId = resultId ?? CommonUtils.GenerateGUID();
                return resultId;
            }
        }

        public ChecklistResultEntry EntryResult { get; set; }

        public bool GuiInitialized { get; set; }
        /// <summary>
        /// With affectsSelf false only the descendants are reset. Every child always resets itself
        /// and then its own subtree.
        /// </summary>
        public void ResetGuiInitialized(bool affectsSelf = true)
        {
            if (affectsSelf)
                GuiInitialized = false;

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.ResetGuiInitialized(true);
                }
            }
        }
        /// <summary>
        /// Disabled entries ignore the expand request but are still recursed into. Each expanded
        /// entry also unlocks its DeferredLoadedChildren.
        /// </summary>
        public void ExpandChildren(bool affectsSelf = true)
        {
            if (affectsSelf)
                IsEntryExpanded = true;

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.ExpandChildren(true);
                }
            }
        }
        /// <summary>
        /// Like ExpandChildren, disabled entries keep their expanded state, because the
        /// IsEntryExpanded setter refuses changes on them.
        /// </summary>
        public void CloseAllChildren(bool affectsSelf = true)
        {
            if (affectsSelf)
                IsEntryExpanded = false;

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.CloseAllChildren(true);
                }
            }
        }

        private bool childsEnabled = true;
        public bool ChildsEnabled
        {
            get { return childsEnabled; }
            set
            {
                if (childsEnabled != value)
                {
                    childsEnabled = value;
                    RaisePropertyChanged("ChildsEnabled");
                }
            }
        }
        public void EnableAllChildren()
        {
            // Enables only descendants, then notifies AnyChildHasVerstoss up the ancestors,
            // because that result depends on the children's IsEnabled.
            InnerEnableAllChildren(false);

            VerstossChildrenStateChanged();
            ChildsEnabled = true;
        }

        
        private void InnerEnableAllChildren(bool affectsSelf = true)
        {
            if (affectsSelf)
            {
                IsEnabled = true;
                // Each cell is revalidated after the entry's enabled flag is set.
                Cells.ForEach(cell => cell.RevalidateCell());
            }

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.InnerEnableAllChildren(true);
                }
            }
        }

        public void DisableAllChildren()
        {
            // Collapsing must come before disabling, because the IsEntryExpanded setter ignores
            // disabled entries. This entry collapses too, but stays enabled.
            CloseAllChildren(true);
            InnerDisableAllChildren(false);
            VerstossChildrenStateChanged();
            RaisePropertyChanged("IsEntryExpanded");
            ChildsEnabled = false;
        }

        private void InnerDisableAllChildren(bool affectsSelf = true)
        {
            if (affectsSelf)
            {
                IsEnabled = false;
                Cells.ForEach(cell => cell.RevalidateCell());
            }

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.InnerDisableAllChildren(true);
                    
                }
            }
        }

        /// <summary>
        /// Walks up to the root, expanding and showing every ancestor. A disabled ancestor stays
        /// collapsed, but it is still made visible and the walk continues.
        /// </summary>
        public void EnsureElementIsVisible()
        {
            if (Parent != null)
            {
                Parent.IsEntryExpanded = true;
                Parent.IsVisible = true;
                Parent.EnsureElementIsVisible();
            }
        }

        /// <summary>
        /// Clears BindingExpression on the cells of this entry, unless self is false, and on the
        /// cells of every descendant.
        /// </summary>
        public void RemoveAllBindingExpressions(bool self = true)
        {
            if (self)
            {
                Cells.ForEach(cell => cell.BindingExpression = null);
            }
            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.RemoveAllBindingExpressions(true);
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        

        private void RaisePropertyChanged(string propertyName)
        {
            // When no handler is attached, nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        
    }
}
