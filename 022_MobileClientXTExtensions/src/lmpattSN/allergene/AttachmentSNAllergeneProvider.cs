/*
 * Builds the allergene form for one sample and forwards the host's later calls to its view model.
 * CreateExtensionFormProvider creates the view and view model, copies the domain object into the
 * view model and applies mode-specific setup. It returns the view and keeps the domain object so
 * that GetResult can write edits back into it. The other members rely on the view model created
 * there; event subscriptions made before that call have no effect.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpattSN.allergene
{
    public class AttachmentSNAllergeneProvider : IExtensionFormProvider<LmProbenahme>
    {
        private LmProbenahme domainObject;
        private DocumentSNAllergeneViewModel viewModel;

        public object CreateExtensionFormProvider(CompositionContainer container,
            ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService,
            IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            // Kept so that GetResult writes into this same instance.
            this.domainObject = domainObject;

            DocumentSNAllergeneView view = new DocumentSNAllergeneView(controlStylingService);

            viewModel = new DocumentSNAllergeneViewModel(view, catalogEntryRepository);

            // Binding comes before the mode switch, so InitialValues and PrepareCopyValues work on
            // values already loaded from the domain object.
            viewModel.BindToViewModel(domainObject);

            // Modes other than new and copy keep the bound values unchanged.
            switch (formMode)
            {
                case ExtensionFormMode.efrmNew:
                    {
                        viewModel.InitialValues();
                    }
                    break;
                case ExtensionFormMode.efrmCopy:
                    {
                        viewModel.PrepareCopyValues();
                    }
                    break;
            }

            return viewModel.View;
        }

        /// <summary>
        /// Switches the form to print styling before the view unloads.
        /// </summary>
        public void InvokeActionsBeforeViewUnloads()
        {
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// The domainType argument is ignored; the result is always the object passed to
        /// CreateExtensionFormProvider.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainType = null)
        {
            viewModel.BindToModel(domainObject);

            return domainObject;
        }

        /// <summary>
        /// Returns null if CreateExtensionFormProvider has not run yet.
        /// </summary>
        public Visual CreatePrintableVisual()
        {
            if (viewModel != null)
            {
                return viewModel.GetPrintableVisual();
            }

            return null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            // Orginalbeleg soll nur für den Inspektor verfügbar sein
            return null;
        }

        public void SetAccount(Account value)
        {
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        /// <summary>
        /// Handlers are attached directly to the view model, so the sender that subscribers receive
        /// is the view model.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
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

        /// <summary>
        /// This has no null check, so it needs CreateExtensionFormProvider to have run first.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
