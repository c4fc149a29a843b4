/*
 * Builds the fee form for one LmKontrolle and mediates between the host and its view model.
 * CreateExtensionFormProvider must run first. It creates the view and view model, binds the domain
 * object in, and applies new-form or copy handling before returning the view. Most other members
 * work on the stored view model. GetResult writes the form back into the domain object that was
 * passed at creation.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain;

namespace MobileClientXT.Extensions.lmkattNW.gebuehren
{
    public class AttachmentNWGebuehrenProvider : IExtensionFormProvider<LmKontrolle>
    {
        private LmKontrolle domainObject;
        private AttachmentFormLmKontrolleNWGebuehrenViewModel viewModel;

        public AttachmentNWGebuehrenProvider()
            : base()
        {
        }

        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmKontrolle domainObject, ExtensionFormMode formMode)
        {
            // Stored so that GetResult writes into and returns this same instance.
            this.domainObject = domainObject;

            AttachmentFormLmKontrolleNWGebuehrenView view = new AttachmentFormLmKontrolleNWGebuehrenView(controlStylingService);
            this.viewModel = new AttachmentFormLmKontrolleNWGebuehrenViewModel(view, catalogEntryRepository);

            // Binding happens before InitialValues or PrepareCopyValues, so those run on a view
            // model already filled from the domain object.
            this.viewModel.BindToViewModel(domainObject);

            if (formMode == ExtensionFormMode.efrmNew)
            {
                this.viewModel.InitialValues();
            }
            else if (formMode == ExtensionFormMode.efrmCopy)
            {
                this.viewModel.PrepareCopyValues();
            }

            return this.viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            this.viewModel.SetPrintStyle();
        }

        public void SetValues(LmKontrolle domainObject)
        {
        }

        /// <summary>
        /// The parameter is ignored. The object stored at creation is filled and returned.
        /// </summary>
        public LmKontrolle GetResult(LmKontrolle domainType = null)
        {
            this.viewModel.BindToModel(this.domainObject);
            return this.domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            if (this.viewModel != null)
            {
                return this.viewModel.GetPrintableVisual();
            }
            return null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            return null;
        }

        /// <summary>
        /// Subscriptions are forwarded to the view model. Before CreateExtensionFormProvider has
        /// run there is none, and added handlers are dropped without notice.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (this.viewModel != null)
                {
                    this.viewModel.PropertyChanged += value;
                }
            }
            remove
            {
                if (this.viewModel != null)
                {
                    this.viewModel.PropertyChanged -= value;
                }
            }
        }

        /// <summary>
        /// Forwards to the view model in the same way, with the same handling before creation.
        /// </summary>
        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add
            {
                if (this.viewModel != null)
                {
                    this.viewModel.ViewModelValidityChanged += value;
                }
            }
            remove
            {
                if (this.viewModel != null)
                {
                    this.viewModel.ViewModelValidityChanged -= value;
                }
            }
        }

        public void SetAccount(Account value)
        {
            // Has no effect before the form is created. Afterwards, BindToModel writes this
            // account to the domain object.
            if (this.viewModel != null) this.viewModel.CurrentAccount = value;
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Forwards to the view model, which replaces the domain object's Betrieb.
            this.viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
