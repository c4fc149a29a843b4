using MobileClientXT.Applications.Views.Probenahme;
using System;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Probenahme
{
    /// <summary>
    /// viewmodel used by the view, handle all data for the view (gui)
    /// </summary>
    [Export]
    public class EditProbenahmeAttachmentViewModel : ViewModel<IEditProbenahmeAttachmentView>
    {
        /// <summary>
        /// switching element on the view
        /// </summary>
        private object documentView;

        /// <summary>
        /// logical command for back button
        /// </summary>
        private ICommand backCommand;

        /// <summary>
        /// logical command for store button
        /// </summary>
        private ICommand storeCommand;

        /// <summary>
        /// docinfo text
        /// </summary>
        private string infoMessage;

        /// <summary>
        /// docinfo version number
        /// </summary>
        private string versionInfo;

        /// <summary>
        /// logical command for abort current process
        /// </summary>
        private ICommand abortProcessCommand;

        /// <summary>
        /// logical command for next button
        /// </summary>
        private ICommand nextCommand;

        /// <summary>
        /// viewmodel constructor, used by mef
        /// </summary>
        /// <param name="view">parent view</param>
        [ImportingConstructor]
        public EditProbenahmeAttachmentViewModel(IEditProbenahmeAttachmentView view)
            : base(view)
        { }

        /// <summary>
        /// switching element on the view
        /// </summary>
        public object DocumentView
        {
            get
            {
                return this.documentView;
            }

            set
            {
                // Reference comparison means assigning the same view object again does not raise a
                // notification, so the view is not re-rendered.
                if (this.documentView != value)
                {
                    this.documentView = value;
                    this.RaisePropertyChanged("DocumentView");
                }
            }
        }

        /// <summary>
        /// docinfo text
        /// </summary>
        public string InfoMessage
        {
            get
            {
                return this.infoMessage;
            }

            set
            {
                // String inequality here compares by value, so setting identical text again raises
                // no notification.
                if (this.infoMessage != value)
                {
                    this.infoMessage = value;
                    this.RaisePropertyChanged("InfoMessage");
                }
            }
        }

        /// <summary>
        /// Version number for document
        /// </summary>
        public string VersionInfo
        {
            get
            {
                return versionInfo;
            }
            set
            {
                // Null and empty strings count as different values, so switching between them
                // raises a notification.
                if (this.versionInfo != value)
                {
                    this.versionInfo = value;
                    this.RaisePropertyChanged("VersionInfo");
                }
            }
        }
     
        /// <summary>
        /// logical command for back button
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return this.backCommand;
            }
            set
            {
                if (this.backCommand != value)
                {
                    this.backCommand = value;
                    this.RaisePropertyChanged("BackCommand");
                }
            }
        }

        /// <summary>
        /// logical command for store button
        /// </summary>
        public ICommand StoreCommand
        {
            get
            {
                return this.storeCommand;
            }
            set
            {
                if (this.storeCommand != value)
                {
                    this.storeCommand = value;
                    this.RaisePropertyChanged("StoreCommand");
                }
            }
        }

        /// <summary>
        /// logical command for abort current process
        /// </summary>
        public ICommand AbortProcessCommand
        {
            get
            {
                return this.abortProcessCommand;
            }
            set
            {
                if (this.abortProcessCommand != value)
                {
                    this.abortProcessCommand = value;
                    this.RaisePropertyChanged("AbortProcessCommand");
                }
            }
        }

        /// <summary>
        /// logical command for next button
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                return this.nextCommand;
            }
            set
            {
                if (this.nextCommand != value)
                {
                    this.nextCommand = value;
                    // The notification name must match the property name exactly, or bindings to
                    // NextCommand are not refreshed.
                    this.RaisePropertyChanged("NextCommand");
                }
            }
        }

        /// <summary>
        /// set focus on document
        /// </summary>
        public void FocusDocument()
        {
            // Focus is handed straight to the view; the call only makes sense once the view and
            // its document element exist.
            this.ViewCore.FocusDocument();
        }
    }
}
