/*
 * Represents one checklist definition offered for selection, with bindable name, selection, group
 * and loaded checklist. Identity and the selection condition are fixed at construction. IsValid,
 * ChecklistResult and the CellErrors list are plain state with no change notification, so bindings
 * do not see their updates.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Applications.ViewTypes
{
    public class AvailableChecklistDefinitionViewType : INotifyPropertyChanged
    {
        private string name;
        private bool isSelected;
        private string groupName;
        private LoadedChecklistViewType loadedChecklist;
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts valid with an empty error list; the name and group are assigned later through the
        /// notifying setters.
        /// </summary>
        public AvailableChecklistDefinitionViewType(string id, string externalId, string initialSelectionCondition)
        {
            Id = id;
            ExternalId = externalId;
            IsValid = true;
            InitialSelectionCondition = initialSelectionCondition;
            // The list is created once and cannot be replaced from outside; callers add or clear
            // entries in place, with no notification.
            CellErrors = new List<CheckListEntryCellViewType>();
        }

        public List<CheckListEntryCellViewType> CellErrors { get; private set; }

        public string Id { get; private set; }

        public string ExternalId { get; private set; }

        /// <summary>
        /// Identifies the checklist (its definition id).
        /// </summary>
        public string Identifier { get { return Id; } }

        /// <summary>
        /// The definition's external id, which reports name in their supported checklist ids.
        /// </summary>
        public string DefinitionIdentifier { get { return ExternalId; } }

        public string InitialSelectionCondition { get; private set; }
        
        /// <summary>
        /// Auto property without notification, so bound views are not told when it changes.
        /// </summary>
        public bool IsValid { get; set; }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Notifies only on a real change, so setting true twice raises once.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public string GroupName
        {
            get { return groupName; }
            set
            {
                if (groupName != value)
                {
                    groupName = value;
                    RaisePropertyChanged("GroupName");
                }
            }
        }

        public LoadedChecklistViewType LoadedChecklist
        {
            get { return loadedChecklist; }
            set
            {
                if (loadedChecklist != value)
                {
                    loadedChecklist = value;
                    RaisePropertyChanged("LoadedChecklist");
                }
            }
        }

        /// <summary>
        /// Plain auto property; assigning a result does not notify bindings.
        /// </summary>
        public ChecklistResult ChecklistResult { get; set; }

        private void RaisePropertyChanged(string propertyName)
        {
            // Copying to a local keeps the handler from becoming null between the check and the
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
