using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Services;
using MobileXT.syveVel.untersuchungsauftrag;

namespace MobileXT.syveVel.untersuchungsauftrag
{
    /// <summary>
    /// Provider for the single form; it holds the view model and the sample it was created for.
    /// </summary>
    public class AttachmentBBUntersuchungsauftragProvider : IExtensionFormProvider<FmProbenahme>
    {
        private AttachmentFormBBUntersuchungsauftragViewModel viewModel;
        private FmProbenahme fmProbenahme;
        
        public object CreateExtensionFormProvider(CompositionContainer container,
                                                   MobileClientXT.Persistence.Repositories.ICatalogEntryRepository
                                                       catalogEntryRepository,
                                                   IXpsHelperService xpsHelperService,
                                                   IControlStylingService controlStylingService,
                                                   FmProbenahme domainObject, ExtensionFormMode formMode)
        {
            fmProbenahme = domainObject;
            var view = new AttachmentFormBBUntersuchungsauftragView(controlStylingService, catalogEntryRepository, container.GetExportedValue<IConfigurationService>());
            viewModel = new AttachmentFormBBUntersuchungsauftragViewModel(view, catalogEntryRepository);
            // Binding comes before InitialValues and PrepareCopyValues, since copy mode clears
            // lists that the binding created.
            viewModel.BindToViewModel(domainObject);

            if (formMode == ExtensionFormMode.efrmNew)
            {
                viewModel.InitialValues();
            }

            if (formMode == ExtensionFormMode.efrmCopy)
            {
                viewModel.PrepareCopyValues();
            }

            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            viewModel.SetPrintStyle();
        }

        public void SetValues(FmProbenahme domainObject)
        {
           
        }

        /// <summary>
        /// The parameter is ignored; the sample passed at creation is filled and returned.
        /// </summary>
        public FmProbenahme GetResult(FmProbenahme domainObject = null)
        {
            // return the bound view model properties
            viewModel.BindToModel(fmProbenahme);
            return fmProbenahme;
        }

        public Visual CreatePrintableVisual()
        {
            // avoid null ref exception when this extension is disabled - Jira XT-8273
            if (viewModel != null)
            {
                return viewModel.GetPrintableVisual();
            }

            return null;
        }

        public System.Collections.Generic.List<AttachedDocument> CreateAttachedDocuments()
        {
            // The container builds the combined attachment; the single form adds none of its own.
            return new System.Collections.Generic.List<AttachedDocument>();
        }
        
        public void SetAccount(Account value)
        {
            // avoid null ref exception when this extension is disabled - Jira XT-8273
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        /// <see cref="INotifyPropertyChanged.PropertyChanged"/>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Subscriptions made before the view model exists are silently dropped, not queued.
            add
            {
                // avoid null ref exception when this extension is disabled - Jira XT-8273
                if (viewModel != null)
                {
                    viewModel.PropertyChanged += value;
                }
            }
            remove
            {
                // avoid null ref exception when this extension is disabled - Jira XT-8273
                if (viewModel != null)
                {
                    viewModel.PropertyChanged -= value;
                }
            }
        }

        /// <see cref="ViewModelBase.ViewModelValidityChanged"/>
        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add
            {
                // avoid null ref exception when this extension is disabled - Jira XT-8273
                if (viewModel != null)
                {
                    viewModel.ViewModelValidityChanged += value;
                }
            }
            remove
            {
                // avoid null ref exception when this extension is disabled - Jira XT-8273
                if (viewModel != null)
                {
                    viewModel.ViewModelValidityChanged -= value;
                }
            }
        }

        /// <summary>
        /// Only the sample's EntnahmeBetrieb changes; the address already shown in Betriebsadresse
        /// stays as it was set in InitialValues.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            fmProbenahme.EntnahmeBetrieb = modifiedBetrieb;
        }
    }

}
