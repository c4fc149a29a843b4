/*
 * Form provider that builds the view and view model for one LmProbenahme and serves as the bridge
 * to them afterwards. CreateExtensionFormProvider must be called first: it stores the domain
 * object and view model that GetResult, printing, account changes and the business handler use
 * later. Loading always happens before the mode-specific setup, and GetResult writes the edited
 * values back into the same domain object instance. The two events forward subscriptions to the
 * view model, so handlers added before creation are not stored.
 */
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;

namespace MobileClientXT.Extensions.lmpattSN.zusatzangabenprobe
{
    public class AttachmentSNZusatzAngabenProbeProvider : IExtensionFormProvider<LmProbenahme>
    {
        private LmProbenahme domainObject;
        private AttachmentFormSNZusatzAngabenProbeViewModel viewModel;

        public object CreateExtensionFormProvider(CompositionContainer container, 
            ICatalogEntryRepository catalogEntryRepository, 
            IXpsHelperService xpsHelperService, 
            IControlStylingService controlStylingService,
            LmProbenahme domainObject, 
            ExtensionFormMode formMode)
        {
            // Kept so GetResult later writes into this same instance rather than into the argument
            // it receives.
            this.domainObject = domainObject;

            var view = new AttachmentFormSNZusatzAngabenProbeView(controlStylingService);
            // The view is handed to the view model, whose View property later returns it as the
            // form object.
            this.viewModel = new AttachmentFormSNZusatzAngabenProbeViewModel(view, catalogEntryRepository);
            // Binding comes before mode setup, so for example in copy mode the loaded values are
            // in place before PrepareCopyValues assigns a new number.
            this.viewModel.BindToViewModel(domainObject);

            // Modes other than new and copy keep the bound values unchanged.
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
            // Switches the canvas to print styling before the view unloads.
            this.viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
            
        }

        public LmProbenahme GetResult(LmProbenahme domainType = null)
        {
            // Applies the view model's values to the domain object stored at creation and returns
            // that same instance.
            this.viewModel.BindToModel(this.domainObject);
            return this.domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            // Null when no view model has been created yet.
            return viewModel != null ? viewModel.GetPrintableVisual() : null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            // The printed document for this form is built by the container's
            // CreateCombinedAttachedDocuments from CreatePrintableVisual.
            return null;
        }

        public void SetAccount(Account value)
        {
            if(viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Forwards to the view model's event; when no view model exists yet the handler is not
            // kept anywhere.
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

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Needs CreateExtensionFormProvider to have run, since viewModel is dereferenced
            // without a check.
            this.viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
