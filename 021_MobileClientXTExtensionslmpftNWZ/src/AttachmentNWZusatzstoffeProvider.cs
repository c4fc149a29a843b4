/*
 * Hosts the NW Zusatzstoffe form for one LmProbenahme. CreateExtensionFormProvider builds an
 * AttachmentFormNWZusatzstoffeView and its view model, binds the sample into it and returns the
 * view. GetResult writes the edits back into the same sample. All other members delegate to the
 * view model and have no effect before creation. ExtensionImplNWZusatzstoffe prints
 * CreatePrintableVisual into the attachment, so CreateAttachedDocuments returns an empty list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpftNWZusatzstoffe
{
    /// <summary>
    /// Formular-Bereitstellung der Anlage Zusatzstoffe (NW); aufgebaut wie die Provider der
    /// übrigen NW-Anlagen.
    /// </summary>
    public class AttachmentNWZusatzstoffeProvider : IExtensionFormProvider<LmProbenahme>
    {
        /// <summary>
        /// The sample from creation; GetResult binds into and returns this object and ignores its
        /// own argument.
        /// </summary>
        private LmProbenahme domainObject;
        private AttachmentFormNWZusatzstoffeViewModel viewModel;

        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.domainObject = domainObject;

            var view = new AttachmentFormNWZusatzstoffeView(controlStylingService);
            viewModel = new AttachmentFormNWZusatzstoffeViewModel(view, catalogEntryRepository);

            viewModel.BindToViewModel(domainObject);

            // Runs after BindToViewModel: new forms get InitialValues and copies get
            // PrepareCopyValues, while other modes keep the sample's values.
            if (formMode == ExtensionFormMode.efrmNew)
                viewModel.InitialValues();
            else if (formMode == ExtensionFormMode.efrmCopy)
                viewModel.PrepareCopyValues();

            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // viewModel is used unchecked here, so this may only be called after
            // CreateExtensionFormProvider.
            viewModel.SetPrintStyle();
        }

        /// <summary>
        /// No-op. Values move only through BindToViewModel at creation and BindToModel in
        /// GetResult.
        /// </summary>
        public void SetValues(LmProbenahme domainObject)
        { }

        public LmProbenahme GetResult(LmProbenahme domainType = null)
        {
            viewModel.BindToModel(domainObject);
            return domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            // Returns null until a form exists; otherwise it returns the view model's printable
            // visual, which the container converts to XPS.
            return (this.viewModel != null) ? viewModel.GetPrintableVisual() : null;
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Handlers added before the view model exists are dropped, so subscribe only after
            // CreateExtensionFormProvider.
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
        }
    }
}
