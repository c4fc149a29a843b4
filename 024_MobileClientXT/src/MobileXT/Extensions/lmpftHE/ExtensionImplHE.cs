/*
 * Supplies a food sampling form as a pluggable extension: it describes itself through ProvideInfo,
 * and CreateExtensionFormProvider builds the view and view model and binds them to the given
 * LmProbenahme. That call stores the view model, domain object and XPS service in fields that
 * later calls rely on, so it must come first. GetResult copies the form's values back into the
 * stored object. CreateAttachedDocuments renders the form to XPS with a barcode of the sample
 * number.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Extensions.MobilXT.lmpftHE;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows.Media;

namespace MobileXT.Extensions.lmpftHE
{
    public class ExtensionImplHE : IExtensionFormProvider<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// This identifier is used both as the extension's info identifier and as the
        /// SourceExtension of every attached document it produces.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpftHE";

        private LmProbenahme lmProbenahme;
        private IXpsHelperService xpsHelperService;
        private DocumentLmProbenahmeHEViewModel viewModel;

        #region IExtensionInfoProvider Implementation

        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo()
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Probenahme Lebensmittel - Hessen",
                Description = "Diese Erweiterung enthält das Formular für Probenahme Lebensmittel (Hessen)",
                Version = Assembly.GetExecutingAssembly().GetName().Version,
            };
        }

        #endregion

        #region IExtensionFormProvider Implementation

        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme lmProbenahme, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            this.lmProbenahme = lmProbenahme;

            DocumentLmProbenahmeHEView view = new DocumentLmProbenahmeHEView(controlStylingService);
            // GetExportedValue throws if the container has no single export of the requested
            // service, so both services must be registered before the form is created.
            viewModel = new DocumentLmProbenahmeHEViewModel(view, catalogEntryRepository, container.GetExportedValue<INumberValidationService>(), container.GetExportedValue<INumberProvider>());

            // Binding always runs first. Only new and copy modes then run their extra step; every
            // other mode just shows the bound values.
            viewModel.BindToViewModel(lmProbenahme);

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

        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// The parameter is ignored: values are written into the object stored at creation, and
        /// that same instance is returned.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            viewModel.BindToModel(lmProbenahme);

            return lmProbenahme;
        }

        #endregion

        public Visual CreatePrintableVisual()
        {
            // Returns null when no form has been created yet.
            return viewModel?.GetPrintableVisual();
        }

        private AttachedDocument CreateAttachedDocumentWithMetaInfo()
        {
            return new AttachedDocument
            {
                Name = string.Format("Probe_{0}_{1}", viewModel.Probenummer, this.lmProbenahme.Betrieb.BetriebNr),
                Remark = "Lebensmittel - Probenahmebeleg Hessen",
                Class = AttachedDocumentClass.adcProbenahmeForm,
                SourceExtension = EXTENSION_IDENTIFIER
            };
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            List<AttachedDocument> result = new List<AttachedDocument>();

            // A single Code128 barcode carrying the sample number is placed on page 1 at fixed
            // coordinates matching the printed form's layout.
            var vectorPlacements = new VectorBarcodePlacement[]
            {
                new VectorBarcodePlacement
                {
                    BarcodeData = viewModel.Probenummer,
                    Top = 43,
                    Left = 395,
                    Height = 27,
                    Width = 160,
                    PageNumber = 1,
                    VectorBarcodeType = VectorBarcodeType.vbtCode128
                }
            };

            var xpsBytes = xpsHelperService.CreateXpsBinaryFromVisuals(new List<Visual> { CreatePrintableVisual() }, new VectorBarcodePlacements() { Placements = vectorPlacements });

            // If rendering yields no bytes, the result is an empty list rather than an error.
            if (xpsBytes != null)
            {
                AttachedDocument attachedDocument = CreateAttachedDocumentWithMetaInfo();
                attachedDocument.AddDocumentInstance(xpsBytes, AttachedDocumentFormat.adfXPS);
                result.Add(attachedDocument);
            }

            return result;
        }

        public void SetAccount(Account value)
        {
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers added before the view model exists are dropped without notice. Handlers
            // added to one view model are not carried over if CreateExtensionFormProvider runs
            // again.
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

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Relies on the view model created by CreateExtensionFormProvider.
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
