/*
 * Provides the allergen attachment form for a sample-taking record (LmProbenahme) by pairing a
 * view with its view model. CreateExtensionFormProvider must run first, because it stores the
 * domain object and creates the view model that every later member relies on. After that, the host
 * reads values back through GetResult, prints through CreatePrintableVisual, and passes account,
 * establishment and event subscriptions on to the view model.
 */
namespace MobileClientXT.Extensions.braroRo.allergene
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows.Media;
    using MobileClientXT.Domain;
    using MobileClientXT.ExtensionInterface;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Persistence.Repositories;

    public class AttachmentHEAllergeneProvider : IExtensionFormProvider<LmProbenahme>
    {
        private LmProbenahme domainObject;
        private AttachmentFormHEAllergeneViewModel viewModel;

        /// <summary>
        /// Creates the view using the signature device manager from the composition container, then
        /// fills the view model from the domain object. New forms then get initial values and
        /// copies get copy preparation. Any other mode keeps the values just bound. The returned
        /// object is the view.
        /// </summary>
        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.domainObject = domainObject;
            AttachmentFormHEAllergeneView view = new AttachmentFormHEAllergeneView(controlStylingService, container.GetExportedValue<ISignatureDeviceManager>());

            this.viewModel = new AttachmentFormHEAllergeneViewModel(view, catalogEntryRepository);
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

        /// <summary>
        /// Needs CreateExtensionFormProvider to have run, because it uses the view model without a
        /// null check.
        /// </summary>
        public void InvokeActionsBeforeViewUnloads()
        {
            this.viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// The parameter is ignored: the view model writes back into the instance stored at
        /// creation, and that same instance is returned.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainType = null)
        {
            this.viewModel.BindToModel(this.domainObject);
            return this.domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            // Before CreateExtensionFormProvider has run there is no view model, so the result is
            // null.
            if (this.viewModel != null)
            {
                return this.viewModel.GetPrintableVisual();
            }

            return null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            // No documents come from here; ExtensionImplHEAllergene builds the combined XPS
            // attachment from CreatePrintableVisual instead.
            return null;
        }

        public void SetAccount(Account value)
        {
            if (this.viewModel != null)
            {
                this.viewModel.CurrentAccount = value;
            }
        }
        #region IExtensionFormProvider event implementations
        /// <summary>
        /// Implements the PropertyChanged event from IExtensionFormProvider.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // A handler added before the view model exists is dropped and is not attached
                // later, so subscribe only after CreateExtensionFormProvider.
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
        /// Implements the ViewModelValidityChanged event from IExtensionFormProvider.
        /// </summary>
        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add
            {
                // As with PropertyChanged, a subscription made before the view model exists is
                // lost.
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
        #endregion

        /// <summary>
        /// Notify the view model of a change of the active establishment via implementing
        /// IExtensionFormProvider.HandleBetriebModified.
        /// </summary>
        /// <param name="modifiedBetrieb"></param>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Like GetResult, this uses the view model without a null check, so the form must have
            // been created first.
            this.viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
