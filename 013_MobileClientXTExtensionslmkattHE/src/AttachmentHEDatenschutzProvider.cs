/*
 * Builds the view and view model for one control record, loads the record's stored values into the
 * view model and later writes them back. CreateExtensionFormProvider must run first: it stores the
 * record and creates the view model that the other members use. Members that check for a null view
 * model do nothing before that call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmkattHE.datenschutz
{
    public class AttachmentHEDatenschutzProvider : IExtensionFormProvider<LmKontrolle>
    {
        private AttachmentFormHEDatenschutzViewModel viewModel;
        private LmKontrolle domainObject;

        public object CreateExtensionFormProvider(CompositionContainer container,
            ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService,
            IControlStylingService controlStylingService, LmKontrolle domainObject, ExtensionFormMode formMode)
        {
            // Kept so that GetResult writes back into the record that was loaded.
            this.domainObject = domainObject;
            var view = new AttachmentFormHEDatenschutzView(controlStylingService);
            // The view goes to the view model, which exposes it as View for the caller.
            viewModel = new AttachmentFormHEDatenschutzViewModel(view, catalogEntryRepository,null);
            // Stored values are loaded first, so InitialValues or PrepareCopyValues run afterwards
            // and can overwrite them.
            viewModel.BindToViewModel(domainObject);
            if (formMode == ExtensionFormMode.efrmNew)
            {
                viewModel.InitialValues();
            }
            else if (formMode == ExtensionFormMode.efrmCopy)
            {
                viewModel.PrepareCopyValues();
            }

            // This view object is what the container pairs with this provider.
            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // Asks the view model for print styling before the view unloads.
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmKontrolle domainObject)
        {
            
        }

        public LmKontrolle GetResult(LmKontrolle domainObject = null)
        {
            // Serializes into the record stored at creation; the domainObject parameter is not
            // used, and the same stored instance is returned.
            viewModel.BindToModel(this.domainObject);
            return this.domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            // Returns null when no view model has been created yet.
            if (viewModel != null)
            {
                return viewModel.GetPrintableVisual();
            }

            return null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            return null;
        }

        public void SetAccount(Account value)
        {
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Subscriptions are forwarded to the view model. A handler added before
            // CreateExtensionFormProvider is not kept, because there is nothing to attach it to.
            add
            {
                if (viewModel != null)
                {
                    viewModel.PropertyChanged += value;
                }
            }

            remove
            {
                if (viewModel != null)
                {
                    viewModel.PropertyChanged -= value;
                }
            }
        }

        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            // Same forwarding as PropertyChanged, so validity changes reach only handlers added
            // after the view model exists.
            add
            {
                if (viewModel != null)
                {
                    viewModel.ViewModelValidityChanged += value;
                }
            }

            remove
            {
                if (viewModel != null)
                {
                    viewModel.ViewModelValidityChanged -= value;
                }
            }
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // ignorieren
        }
    }
}
