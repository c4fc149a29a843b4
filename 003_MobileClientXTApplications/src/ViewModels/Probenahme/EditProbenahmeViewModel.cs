/*
 * Holds the state a sampling edit screen binds to: the embedded document view, status texts,
 * displayed counts of selected pictures and files, and commands. Nothing here creates these
 * commands or values; they are assigned through public setters, and each setter notifies only on
 * change. MEF creates the class through the importing constructor and injects the view.
 * FocusDocument forwards focus handling to that view.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using MobileClientXT.Applications.Views.Probenahme;

namespace MobileClientXT.Applications.ViewModels.Probenahme
{
    /// <summary>
    /// The Export attribute registers the class for MEF composition; the ImportingConstructor below
    /// tells MEF which constructor to use when supplying the view.
    /// </summary>
    [Export]
    public class EditProbenahmeViewModel : System.Waf.Applications.ViewModel<IEditProbenahmeView>
    {
        /// <summary>
        /// Typed as object so that any view instance can be embedded; the setter compares it by
        /// reference.
        /// </summary>
        private object documentView;
        private ICommand backCommand;
        private ICommand storeCommand;
        private string infoMessage;
        private string versionInfo;
        /// <summary>
        /// Counts are kept as strings because they are shown as text; no arithmetic is done on them
        /// here.
        /// </summary>
        private string anzahlSelectedPics;
        private string anzahlSelectedFiles;
        private ICommand abortProcessCommand;
        private ICommand showAttachmentConnfigurationCommand;
        private ICommand selectPicsCommand;
        private ICommand selectFilesCommand;

        [ImportingConstructor]
        public EditProbenahmeViewModel(IEditProbenahmeView view)
            : base(view)
        {
        }

        public object DocumentView
        {
            get { return documentView; }
            set
            {
                if (documentView == value) return;
                documentView = value;
                // Notifications use string literals here, so renaming a property also requires
                // changing the matching literal, or bindings stop updating.
                RaisePropertyChanged("DocumentView");
            }
        }

        public string InfoMessage
        {
            get { return infoMessage; }
            set
            {
                if (infoMessage == value) return;
                infoMessage = value;
                RaisePropertyChanged("InfoMessage");
            }
        }

        public string VersionInfo
        {
            get { return versionInfo; }
            set
            {
                if (versionInfo == value) return;
                versionInfo = value;
                RaisePropertyChanged("VersionInfo");
            }
        }

        public string AnzahlSelectedPics
        {
            get { return anzahlSelectedPics; }
            set
            {
                if (anzahlSelectedPics == value) return;
                anzahlSelectedPics = value;
                RaisePropertyChanged("AnzahlSelectedPics");
            }
        }

        public string AnzahlSelectedFiles
        {
            get { return anzahlSelectedFiles; }
            set
            {
                if (anzahlSelectedFiles == value) return;
                anzahlSelectedFiles = value;
                RaisePropertyChanged("AnzahlSelectedFiles");
            }
        }

        /// <summary>
        /// Commands are plain settable properties; the view model does not execute anything itself
        /// and only passes the assigned command objects on to bindings.
        /// </summary>
        public ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (backCommand == value) return;
                backCommand = value;
                RaisePropertyChanged("BackCommand");
            }
        }

        public ICommand StoreCommand
        {
            get { return storeCommand; }
            set
            {
                if (storeCommand == value) return;
                storeCommand = value;
                RaisePropertyChanged("StoreCommand");
            }
        }

        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set
            {
                if (abortProcessCommand == value) return;
                abortProcessCommand = value;
                RaisePropertyChanged("AbortProcessCommand");
            }
        }

        /// <summary>
        /// Bindings must use the property name exactly as spelled here, including the double n.
        /// </summary>
        public ICommand ShowAttachmentConnfigurationCommand
        {
            get { return showAttachmentConnfigurationCommand; }
            set
            {
                if (showAttachmentConnfigurationCommand == value) return;
                showAttachmentConnfigurationCommand = value;
                RaisePropertyChanged("ShowAttachmentConnfigurationCommand");
            }
        }
        public ICommand SelectPicsCommand
        {
            get { return selectPicsCommand; }
            set
            {
                if (selectPicsCommand == value) return;
                selectPicsCommand = value;
                RaisePropertyChanged("SelectPicsCommand");
            }
        }
        public ICommand SelectFilesCommand
        {
            get { return selectFilesCommand; }
            set
            {
                if (selectFilesCommand == value) return;
                selectFilesCommand = value;
                RaisePropertyChanged("SelectFilesCommand");
            }
        }

        /// <summary>
        /// Delegates straight to the view behind ViewCore; the view model holds no focus state
        /// itself.
        /// </summary>
        public void FocusDocument()
        {
            ViewCore.FocusDocument();
        }
    }
}
