/*
 * Wraps one extension's ExtensionInfo as a bindable row that says whether an attachment is created
 * and whether its document is generated. The constructor copies fixed data from the info and works
 * out the starting selection. It also combines the info's generation flag with the user setting.
 * IsGenerateDocument is only true while IsCreateAttachment is, and ToggleSaveAttachment refreshes
 * it after the create flag changes.
 */
using System.ComponentModel;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.ViewTypes
{
    public class AvailableAttachmentViewType : INotifyPropertyChanged
    {
        private readonly string identifier;
        private readonly IConfigurationService configurationService;
        
        private string title;
        private bool isCreateAttachment;
        private bool isCreateAttachmentEnabled;
        private bool isGenerateDocument;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// info must not be null; its fields are read at once.
        /// </summary>
        public AvailableAttachmentViewType(ExtensionInfo info, IConfigurationService configurationService, bool allowPreselection = false)
        {
            identifier = info.Identifier;
            Info = info;
            Version = info.Version.ToString();
            AttachedDocumentClass = info.DocumentClass;
            // Set before any handler can exist, so this notification reaches no one.
            IsCreateAttachmentEnabled = info.UserCanChangeSelection;
            // Preselected only when the user cannot change it or preselection is allowed. For
            // example, changeable, allowPreselection false and IsPreselected true gives false.
            isCreateAttachment = (!info.UserCanChangeSelection || allowPreselection) && info.IsPreselected;
            this.configurationService = configurationService;

            // Both the info's flag and the user setting must be true for generation to start on.
            isGenerateDocument = info.GeneratesAttachedDocuments && configurationService.GetUserSettings().IsAutoGenerateAttachmentDocument;
        }

        public ExtensionInfo Info { get; private set; }
        public AttachedDocumentClass AttachedDocumentClass { get; private set; }

        public string Identifier
        {
            get { return identifier; }
        }

        public string Version { get; private set; }

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsCreateAttachment
        {
            get { return isCreateAttachment; }
            set
            {
                // Changing this flag does not notify IsGenerateDocument, although that value
                // depends on it; ToggleSaveAttachment raises that notification.
                if (isCreateAttachment != value)
                {
                    isCreateAttachment = value;
                    RaisePropertyChanged("IsCreateAttachment");
                }
            }
        }

        public bool IsCreateAttachmentEnabled
        {
            get { return isCreateAttachmentEnabled; }
            set
            {
                if (isCreateAttachmentEnabled != value)
                {
                    isCreateAttachmentEnabled = value;
                    RaisePropertyChanged("IsCreateAttachmentEnabled");
                }
            }
        }

        public bool IsGenerateDocument
        {
            // Gated by IsCreateAttachment, so the stored flag is kept but hidden while no
            // attachment is created.
            get { return IsCreateAttachment && isGenerateDocument; }
            set
            {
                // Stores and notifies on every assignment, with no equality check.
                isGenerateDocument = value;
                RaisePropertyChanged("IsGenerateDocument");
            }
        }

        public void ToggleSaveAttachment()
        {
            // Reads the user setting afresh each call and combines it with the current
            // IsCreateAttachment only, without Info.GeneratesAttachedDocuments.
            isGenerateDocument = IsCreateAttachment && configurationService.GetUserSettings().IsAutoGenerateAttachmentDocument;
            RaisePropertyChanged("IsGenerateDocument");
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
