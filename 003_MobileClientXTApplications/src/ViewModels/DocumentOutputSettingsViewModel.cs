/*
 * Holds the state behind a view for choosing how documents are output: a collection of
 * DocumentOutputSettingViewType entries, two DelegateCommands supplied from outside, and a set of
 * flags. IsMultiAction gates four action flags, whose getters report true only while it is on, so
 * their stored choices survive switching it off and back on. Setting IsMultiAction also
 * re-announces those four flags and refreshes the can-execute state of ToggleSelectionCommand.
 */
using System.Collections.ObjectModel;
using System.Waf.Applications;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels
{
    public class DocumentOutputSettingsViewModel : ViewModel<IDocumentOutputSettingsView>
    {
        private ObservableCollection<DocumentOutputSettingViewType> documentOutputSettings;
        private DelegateCommand processSelected;
        private DelegateCommand toggleSelectionCommand;

        private bool isMultiAction;
        private bool isManyChoices;

        private bool isPrintDocument;
        private bool isSaveDocument;
        private bool isSendEmail;
        private bool isExternalEdit;

        public DocumentOutputSettingsViewModel(IDocumentOutputSettingsView view)
            : base(view)
        {
        }

        public ObservableCollection<DocumentOutputSettingViewType> DocumentOutputSettings
        {
            get { return documentOutputSettings; }
            set
            {
                if (documentOutputSettings != value)
                {
                    documentOutputSettings = value;
                    RaisePropertyChanged("DocumentOutputSettings");
                }
            }
        }

        /// <summary>
        /// Supplied from outside; this view model only exposes it and announces when the instance
        /// is replaced.
        /// </summary>
        public DelegateCommand ProcessSelected
        {
            get { return processSelected; }
            set
            {
                if (processSelected != value)
                {
                    processSelected = value;
                    RaisePropertyChanged("ProcessSelected");
                }
            }
        }

        public DelegateCommand ToggleSelectionCommand
        {
            get { return toggleSelectionCommand; }
            set
            {
                if (toggleSelectionCommand != value)
                {
                    toggleSelectionCommand = value;
                    RaisePropertyChanged("ToggleSelectionCommand");
                }
            }
        }

        public bool IsMultiAction
        {
            get { return isMultiAction; }
            // All four action getters depend on this flag, so they are announced together with it.
            set
            {
                if (isMultiAction != value)
                {
                    isMultiAction = value;
                    RaisePropertyChanged("IsMultiAction");
                    RaisePropertyChanged("IsPrintDocument");
                    RaisePropertyChanged("IsSaveDocument");
                    RaisePropertyChanged("IsSendEmail");
                    RaisePropertyChanged("IsExternalEdit");
                }

                // Runs on every assignment, even an unchanged one, and needs
                // ToggleSelectionCommand assigned beforehand, or the call throws
                // NullReferenceException.
                ToggleSelectionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Plain flag with no effect on the other properties here.
        /// </summary>
        public bool IsManyChoices
        {
            get { return isManyChoices; }
            set
            {
                if (isManyChoices != value)
                {
                    isManyChoices = value;
                    RaisePropertyChanged("IsManyChoices");
                }
            }
        }

        public bool IsPrintDocument
        {
            // Example: with the stored value true and IsMultiAction false this reads false;
            // switching IsMultiAction on makes it read true without touching the field.
            get { return isPrintDocument && IsMultiAction; }
            // Compares against the stored field, not the gated value, so it can store and announce
            // a change while the getter still reads false.
            set
            {
                if (isPrintDocument != value)
                {
                    isPrintDocument = value;
                    RaisePropertyChanged("IsPrintDocument");
                }
            }
        }

        public bool IsSaveDocument
        {
            get 
            {
                // Gated the same way: the stored choice is kept but hidden while IsMultiAction is
                // off.
                return isSaveDocument && IsMultiAction;
            }
            set
            {
                if (isSaveDocument != value)
                {
                    isSaveDocument = value;
                    RaisePropertyChanged("IsSaveDocument");
                }
            }
        }

        public bool IsSendEmail
        {
            get 
            {
                // Same gating; the stored choice is reported only while IsMultiAction is on.
                return isSendEmail && IsMultiAction; 
            }
            set
            {
                if (isSendEmail != value)
                {
                    isSendEmail = value;
                    RaisePropertyChanged("IsSendEmail");
                }
            }
        }

        public bool IsExternalEdit
        {
            get 
            { 
                // Same gating; a stored true stays in the field and reappears once IsMultiAction
                // is switched on again.
                return isExternalEdit && IsMultiAction; 
            }
            set
            {
                if (isExternalEdit != value)
                {
                    isExternalEdit = value;
                    RaisePropertyChanged("IsExternalEdit");
                }
            }
        }
    }
}
