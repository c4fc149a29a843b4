/*
 * Adapts the pictures form to the extension form provider interface. CreateExtensionFormProvider
 * builds the view and view model, binds them to the sample and returns the view. The other members
 * then delegate to that view model, so that call has to come first. Some members check for a
 * missing view model and some do not.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpattNW.bilder
{
    public class AttachmentNWBilderProvider : IExtensionFormProvider<LmProbenahme>
    {
        private LmProbenahme domainObject;
        private AttachmentFormNWBilderViewModel viewModel;

        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.domainObject = domainObject;

            var view = new AttachmentFormNWBilderView(controlStylingService);
            viewModel = new AttachmentFormNWBilderViewModel(view, catalogEntryRepository, container.GetExportedValue<IAttachedFileRepository>());

            // Binding happens before the mode-specific setup, so InitialValues can override values
            // that were loaded.
            viewModel.BindToViewModel(domainObject);

            // Other form modes get no extra setup after binding.
            if (formMode == ExtensionFormMode.efrmNew)
                viewModel.InitialValues();
            else if (formMode == ExtensionFormMode.efrmCopy)
                viewModel.PrepareCopyValues();

            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // Switches the canvas to print styling before the view unloads, so the visual taken
            // for printing carries print styles.
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        { }

        /// <summary>
        /// The domainType argument is ignored. Results are always written into the sample captured
        /// at creation, and that same instance is returned.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainType = null)
        {
            viewModel.BindToModel(domainObject);
            return domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            return (this.viewModel != null) ? viewModel.GetPrintableVisual() : null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            // Yields no documents of its own. ExtensionImplNWBilder builds the XPS attachment from
            // this provider's printable visual.
            return null;
        }

        public void SetAccount(Account value)
        {
            if (viewModel != null)
                viewModel.CurrentAccount = value;
        }

        /// <summary>
        /// Subscriptions are forwarded to the view model. If a handler is added before the view
        /// model exists, it is dropped without notice.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { if (this.viewModel != null) this.viewModel.PropertyChanged += value; }
            remove { if (this.viewModel != null) this.viewModel.PropertyChanged -= value; }
        }

        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add { if (this.viewModel != null) this.viewModel.ViewModelValidityChanged += value; }
            remove { if (this.viewModel != null) this.viewModel.ViewModelValidityChanged -= value; }
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
