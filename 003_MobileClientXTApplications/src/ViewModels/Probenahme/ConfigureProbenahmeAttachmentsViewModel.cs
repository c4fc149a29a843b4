using MobileClientXT.Applications.Views.Probenahme;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using MobileClientXT.Applications.ViewTypes;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Probenahme
{
    /// <summary>
    /// viewmodel used by the view, handle all data for the view (gui)
    /// </summary>
    [Export]
    public class ConfigureProbenahmeAttachmentsViewModel : ViewModel<IConfigureProbenahmeAttachmentsView>
    {
        /// <summary>
        /// logical command for next button
        /// </summary>
        private ICommand nextCommand;

        /// <summary>
        /// logical command for back button
        /// </summary>
        private ICommand backCommand;

        /// <summary>
        /// logical command for abort button
        /// </summary>
        private ICommand abortCommand;

        /// <summary>
        /// logical command for store button
        /// </summary>
        private ICommand storeCommand;

        /// <summary>
        /// available attachments
        /// </summary>
        private List<AvailableAttachmentViewType> availableAttachments;

        /// <summary>
        /// available reports
        /// </summary>
        private List<ReportViewType> availableReports;

        /// <summary>
        /// viewmodel constructor, used by mef
        /// </summary>
        /// <param name="view">parent view</param>
        [ImportingConstructor]
        public ConfigureProbenahmeAttachmentsViewModel(IConfigureProbenahmeAttachmentsView view)
            : base(view)
        { }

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
                // The setter skips the change notification when the same command instance is
                // assigned again, so bound buttons are not re-queried for nothing.
                if (this.nextCommand != value)
                {
                    this.nextCommand = value;
                    // Property names are passed as string literals, so renaming a property without
                    // updating its string silently breaks the binding.
                    this.RaisePropertyChanged("NextCommand");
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
        /// logical command for abort button
        /// </summary>
        public ICommand AbortProcessCommand
        {
            get
            {
                return this.abortCommand;
            }
            set
            {
                if (this.abortCommand != value)
                {
                    this.abortCommand = value;
                    this.RaisePropertyChanged("AbortProcessCommand");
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
        /// avaiable attachments
        /// </summary>
        public List<AvailableAttachmentViewType> AvailableAttachments
        {
            get
            {
                return this.availableAttachments;
            }

            set
            {
                // The comparison is by reference: changing items inside the same list raises no
                // notification, so the view only refreshes when a new list instance is assigned.
                if (this.availableAttachments != value)
                {
                    this.availableAttachments = value;
                    this.RaisePropertyChanged("AvailableAttachments");
                }
            }
        }

        /// <summary>
        /// avaiable reports
        /// </summary>
        public List<ReportViewType> AvailableReports
        {
            get
            {
                return this.availableReports;
            }

            set
            {
                // As with the attachments, only assigning a different list instance updates the
                // binding; items added to the current list stay invisible to the view.
                if (this.availableReports != value)
                {
                    this.availableReports = value;
                    this.RaisePropertyChanged("AvailableReports");
                }
            }
        }
    }
}
