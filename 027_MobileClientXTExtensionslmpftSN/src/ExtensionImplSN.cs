/*
 * Provides a food-sampling form for Saxony as a plug-in. ProvideInfo describes the extension.
 * CreateExtensionFormProvider resolves services from the composition container, builds a view and
 * its view model, loads the given LmProbenahme into them and returns the view. Later calls work
 * through that one view model: GetResult copies form values back into the same LmProbenahme
 * instance, and CreateAttachedDocuments renders the printable visual to XPS with a barcode.
 * Methods that use viewModel without a null check need CreateExtensionFormProvider to have run
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System.ComponentModel.Composition;
using System.ComponentModel;

namespace MobileClientXT.Extensions.lmpftSN
{
    public class ExtensionImplSN : ExtensionInterface.IExtensionFormProvider<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Serves both as the extension's identifier in ProvideInfo and as SourceExtension on every
        /// attached document, tying the documents back to this extension.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpftSN";

        /// <summary>
        /// Set by CreateExtensionFormProvider; GetResult writes into and returns this same object,
        /// and the attached document name reads its Betrieb.
        /// </summary>
        private LmProbenahme lmProbenahme; // local reference

        private IXpsHelperService xpsHelperService;

        private DocumentLmProbenahmeSNViewModel viewModel;

        public ExtensionInfo ProvideInfo()
        {
            var result = new ExtensionInfo
                             {
                                 Identifier = EXTENSION_IDENTIFIER,
                                 Title = "Formular Probenahme Lebensmittel - Sachsen",
                                 Description = "Diese Erweiterung enthält das Formular für Probenahme Lebensmittel (Sachsen)",
                                 Version = Assembly.GetExecutingAssembly().GetName().Version
                             };

            return result;
        }

        public object CreateExtensionFormProvider(
            CompositionContainer container,
            ICatalogEntryRepository catalogEntryRepository,
            IXpsHelperService xpsHelperService,
            IControlStylingService controlStylingService,
            LmProbenahme lmProbenahme, 
            ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;

            this.lmProbenahme = lmProbenahme;

            var gtinProvider = container.GetExportedValue<IGtinProvider>();

            // GetExportedValue throws when the container has no export, or more than one, for the
            // requested contract.
            var probenahmeSNView = new DocumentLmProbenahmeSNView(controlStylingService, container.GetExportedValue<ISignatureDeviceManager>());

            viewModel = new DocumentLmProbenahmeSNViewModel(probenahmeSNView, catalogEntryRepository,
                                                            container.GetExportedValue<INumberValidationService>(),
                                                            container.GetExportedValue<INumberProvider>());

            // The domain object is loaded first, and then new or copy adjustments are applied on
            // top; any other form mode keeps the loaded values as they are.
            viewModel.BindToViewModel(lmProbenahme);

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
            // Switches the view model to its print style before the view goes away, so the
            // printable visual built later uses that style.
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
        }

        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            // Copies the form values into the object stored at creation, not into the argument,
            // and returns that stored object.
            viewModel.BindToModel(lmProbenahme);
            return lmProbenahme;
        }

        public Visual CreatePrintableVisual()
        {
            // Returns null if the form has not been created yet.
            return viewModel != null ? viewModel.GetPrintableVisual() : null;
        }

        private AttachedDocument CreateAttachedDocumentWithMetaInfo()
        {
            // For example, ProbeNummer "P1" and BetriebNr "42" give the name "Probe_P1_42".
            return new AttachedDocument
            {
Name = string.Format("Probe_{0}_{1}", viewModel.ProbeNummer, lmProbenahme.Betrieb.BetriebNr),
Remark = "Lebensmittel - Probenahmebeleg Sachsen",
Class = AttachedDocumentClass.adcProbenahmeForm,
SourceExtension = EXTENSION_IDENTIFIER
            };
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            var result = new List<AttachedDocument>();

            //// LmProbenahme
            var binary = xpsHelperService.CreateXpsBinaryFromVisuals(
                new List<Visual> { CreatePrintableVisual() },
                new VectorBarcodePlacements
                {
                    Placements = new[]
                    {
                        new VectorBarcodePlacement
                        {
                            BarcodeData = viewModel.ProbeNummer,
                            Top = 47.0f,
                            Left = 260.0f,
                            Height = 23.0f,
                            Width = 130.0f,
                            PageNumber = 1,
                            VectorBarcodeType = VectorBarcodeType.vbtCode128
                        }
                    }
                }
            );

            // If the helper returns no binary, the list comes back empty rather than holding a
            // document without content.
            if (binary != null)
            {
                var lmpAttDoc = CreateAttachedDocumentWithMetaInfo();
                lmpAttDoc.AddDocumentInstance(binary, AttachedDocumentFormat.adfXPS);
                result.Add(lmpAttDoc);
            }

            return result;
        }

        public void SetAccount(Account value)
        {
            // Calls made before the form exists are ignored.
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers attach straight to the view model, so a handler added before the view model
            // exists is not stored anywhere.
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
            // Works the same way as PropertyChanged: forwarded only once the view model exists.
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
            // Depends on CreateExtensionFormProvider having created the view model.
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
