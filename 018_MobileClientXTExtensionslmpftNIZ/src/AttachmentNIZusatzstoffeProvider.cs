/*
 * Builds the attachment form for additives on a food sample record: CreateExtensionFormProvider
 * makes a view model over a new view, binds the given LmProbenahme to it and returns the view. The
 * view model and that LmProbenahme are kept in fields that the other members use, so
 * CreateExtensionFormProvider has to be called first. GetResult then copies the form's values back
 * into the same object. The two events forward their handlers to the view model once it exists.
 */
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel;
using System.Windows.Media;

namespace MobileClientXT.Extensions.lmpftNIZusatzstoffe
{
    public class AttachmentNIZusatzstoffeProvider : IExtensionFormProvider<LmProbenahme>
    {
        private AttachmentFormNIZusatzstoffeViewModel viewModel;
        private LmProbenahme lmProbenahme;

        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            // Kept so that GetResult writes into this instance, whatever object is passed to
            // GetResult later.
            lmProbenahme = domainObject;
            viewModel = new AttachmentFormNIZusatzstoffeViewModel(new DocumentLmProbenahmeNIZusatzstoffeView(controlStylingService), catalogEntryRepository);
            viewModel.BindToViewModel(domainObject);
            // New forms get initial values and copies get prepared copy values; any other mode
            // shows only the values bound from the domain object.
            if (formMode == ExtensionFormMode.efrmNew)
            {
                viewModel.InitialValues();
            }
            else if (formMode == ExtensionFormMode.efrmCopy)
            {
                viewModel.PrepareCopyValues();
            }
            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // The view model is used without a null check, so this must run only after
            // CreateExtensionFormProvider.
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// The parameter is ignored. Form values are written into the object stored at creation,
        /// and that object is returned. Calling this before CreateExtensionFormProvider fails
        /// because viewModel is still null.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            viewModel.BindToModel(lmProbenahme);
            return lmProbenahme;
        }

        public Visual CreatePrintableVisual()
        {
            // Returns null until the form has been created, so callers may receive a null visual.
            if (viewModel != null)
            {
                return viewModel.GetPrintableVisual();
            }
            else
            {
                return null;
            }
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            return new List<AttachedDocument>();
        }

        public void SetAccount(Account value)
        {
            if (viewModel != null)
                viewModel.CurrentAccount = value;
        }

        /// <summary>
        /// A handler added before the view model exists is silently dropped. It is not attached
        /// later, so subscribe only after creation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (viewModel != null)
                    viewModel.PropertyChanged += value;
            }
            remove
            {
                if (viewModel != null)
                    viewModel.PropertyChanged -= value;
            }
        }

        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add
            {
                if (viewModel != null)
                    viewModel.ViewModelValidityChanged += value;
            }
            remove
            {
                if (viewModel != null)
                    viewModel.ViewModelValidityChanged -= value;
            }
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
        }
    }
}
