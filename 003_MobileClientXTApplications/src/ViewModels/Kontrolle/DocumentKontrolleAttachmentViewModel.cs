/*
 * Holds the state of a view for picking an attachment and a page of it, plus a frame view object,
 * version text and a validity flag. Each setter writes its field and raises a property change only
 * when the new value differs, so bound views update on real changes. The IsValid setter also calls
 * the ViewModelValidityChanged delegate on every assignment, passing a localized message. The
 * model starts out valid.
 */
using System.Collections.Generic;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain.Catalogs;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public class DocumentKontrolleAttachmentViewModel : ViewModel<IDocumentKontrolleAttachmentView>
    {
        #region Attributes

        private bool isValid;
        /// <summary>
        /// A public delegate field rather than an event, so any holder can invoke or replace it;
        /// IsValid calls it with this model, the current flag and a localized message.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;

        private object documentFrameView;
        private List<AvailableAttachmentViewType> availableAttachments;
        private AvailableAttachmentViewType selectedAttachment;
        private List<int> attachmentPages;
        private int selectedPage;

        private string versionInfo;

        /// <summary>
        /// Resource lookup used only to build the message handed to ViewModelValidityChanged.
        /// </summary>
        private I18N i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");

        #endregion

        #region Construction and Initialization

        public DocumentKontrolleAttachmentViewModel(IDocumentKontrolleAttachmentView view)
            : base(view)
        {
            // Sets the field directly, so neither a property change nor the validity callback
            // fires during construction.
            this.isValid = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines if wizard page is valid or not. If not the page won't be shown in navigation bar and 
        /// next step is !enabled
        /// <returns>
        /// Returns bool value if models is valid or not
        /// </returns>
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    RaisePropertyChanged("IsValid");
                }
                // The callback runs on every assignment, even when the value did not change, and
                // passes the same message whether the page became valid or invalid.
                if (this.ViewModelValidityChanged != null)
                {
                    this.ViewModelValidityChanged(this, this.isValid, i18N.Loc("FalscheAngabenAttachments"));
                } 
            }
        }

        public object DocumentFrameView
        {
            get { return documentFrameView; }
            set
            {
                // Reference comparison on object: assigning the same view instance again raises
                // nothing.
                if (documentFrameView != value)
                {
                    documentFrameView = value;
                    RaisePropertyChanged("DocumentFrameView");
                }
            }
        }

        public List<AvailableAttachmentViewType> AvailableAttachments
        {
            get { return availableAttachments; }
            set
            {
                // Lists are compared by reference, so adding to or removing from the current list
                // raises no change; assign a new list to refresh the view.
                if (availableAttachments != value)
                {
                    availableAttachments = value;
                    RaisePropertyChanged("AvailableAttachments");
                }
            }
        }

        public AvailableAttachmentViewType SelectedAttachment
        {
            get { return selectedAttachment; }
            set
            {
                if (selectedAttachment != value)
                {
                    selectedAttachment = value;
                    RaisePropertyChanged("SelectedAttachment");
                }
            }
        }

        public List<int> AttachmentPages
        {
            get { return attachmentPages; }
            set
            {
                if (attachmentPages != value)
                {
                    attachmentPages = value;
                    RaisePropertyChanged("AttachmentPages");
                }
            }
        }

        public int SelectedPage
        {
            get { return selectedPage; }
            set
            {
                // Assigning the same page number again is ignored; no range check is made against
                // AttachmentPages.
                if (selectedPage != value)
                {
                    selectedPage = value;
                    RaisePropertyChanged("SelectedPage");
                }
            }
        }

        public string VersionInfo 
        {
            get { return versionInfo; }
            set
            {
                if (versionInfo != value)
                {
                    versionInfo = value;
                    RaisePropertyChanged("VersionInfo");
                }
            }
        }

        #endregion
    }
}
