/*
 * Connects the sampling form to the host. CreateExtensionFormProvider must run first: it builds
 * the view and view model, binds the domain object it is given, and seeds values for new or copied
 * forms. Later calls delegate to the stored view model and domain object. GetResult writes the
 * form back into that captured object. CreateAttachedDocuments renders the printable visual to
 * XPS, with a barcode of the sample number, and attaches it once more when the manufacturer was
 * informed.
 */
namespace MobileClientXT.Extensions.lmpftNI
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Extensions;
    using MobileClientXT.ExtensionInterface;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Persistence.Repositories;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;
    using System.Reflection;
    using System.Windows.Media;

    public class ExtensionImpl : IExtensionFormProvider<LmProbenahme>, IExtensionInfoProvider
    {
        private const string EXTENSION_IDENTIFIER = "lmpftNI";
        private LmProbenahme lmProbenahme;
        private IXpsHelperService xpsHelperService;
        private DocumentLmProbenahmeNIViewModel viewModel;
        private string resultInfo;
        /// <summary>
        /// The version comes from the executing assembly's name.
        /// </summary>
        public ExtensionInfo ProvideInfo()
        {
            var ext = new ExtensionInfo();
            ext.Identifier = EXTENSION_IDENTIFIER;
            ext.Title = "Formular Probenahme Lebensmittel - Garradex";
            ext.Description = "Diese Erweiterung enthält das Formular für Probenahme Lebensmittel (Garradex)";
            ext.Version = Assembly.GetExecutingAssembly().GetName().Version;
            return ext;
        }
        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme lmProbenahme, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            this.lmProbenahme = lmProbenahme;

            var view = new DocumentLmProbenahmeNIView(controlStylingService, container.GetExportedValue<MobileClientXT.Persistence.Services.IConfigurationService>());
            viewModel = new DocumentLmProbenahmeNIViewModel(view, catalogEntryRepository, container.GetExportedValue<INumberValidationService>(), container.GetExportedValue<INumberProvider>());
            // Binding happens before the mode-specific seeding. Modes other than new and copy only
            // bind.
            viewModel.BindToViewModel(lmProbenahme);

            if (formMode == ExtensionFormMode.efrmNew)
            {
                viewModel.InitialValues();
            }
            else if (formMode == ExtensionFormMode.efrmCopy)
            {
                viewModel.PrepareCopyValues();
            }
            return viewModel.View as object;
        }

        /// <summary>
        /// Applies the print style through the view model before the view unloads.
        /// </summary>
        public void InvokeActionsBeforeViewUnloads()
        {
            viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {

        }

        /// <summary>
        /// The argument is not used: the object captured at creation is filled from the view and
        /// returned. Its number is stored in resultInfo.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            viewModel.BindToModel(lmProbenahme);
            resultInfo = lmProbenahme.Nummer;
            return lmProbenahme;
        }


        /// <summary>
        /// Returns null when no form has been created yet.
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
            var attachedDocumentList = new List<AttachedDocument>();
            // One Code128 barcode holding the sample number is placed on page 1 at the fixed
            // position and size given below.
            byte[] xpsBinary = this.xpsHelperService.CreateXpsBinaryFromVisuals(new List<Visual> { CreatePrintableVisual() }, new VectorBarcodePlacements()
            {
                Placements = new VectorBarcodePlacement[]
                    {
                        new VectorBarcodePlacement()
                        {
                            BarcodeData = viewModel.ProbeNummer,
                            Top = 117,
                            Left = 368,
                            Height = 22,
                            Width = 200,
                            PageNumber = 1,
                            VectorBarcodeType = VectorBarcodeType.vbtCode128
                        }
                    }
            });

            // If no XPS was produced, the returned list is empty.
            if (xpsBinary != null)
            {
                var doc = new AttachedDocument();
                // For sample 123 and business number 456 the name is "<start date>_Probe_123_456".
                // The sampling record must have a non-null Betrieb.
                doc.Name = string.Format("{0}_Probe_{1}_{2}", lmProbenahme.StartTime.ToString("yyyy-MM-dd"), viewModel.ProbeNummer, lmProbenahme.Betrieb.BetriebNr);
                doc.Remark = "Lebensmittel - Probenahmebeleg Garradex";
                doc.Class = AttachedDocumentClass.adcProbenahmeForm;
                doc.SourceExtension = EXTENSION_IDENTIFIER;
                doc.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
                attachedDocumentList.Add(doc);

                // The second attachment reuses the same XPS bytes under a different document
                // class.
                if (lmProbenahme.IsHerstellerInformiert)
                {
                    var doc2 = new AttachedDocument();
                    doc2.Name = string.Format("Herstellerinfo_{0}", viewModel.ProbeNummer);
                    doc2.Remark = doc2.Name;
                    doc2.Class = AttachedDocumentClass.adcHerstellerAnschreiben;
                    doc2.SourceExtension = EXTENSION_IDENTIFIER;
                    doc2.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
                    attachedDocumentList.Add(doc2);
                }
            }
            return attachedDocumentList;
        }

        /// <summary>
        /// Ignored until the view model exists.
        /// </summary>
        public void SetAccount(Account value)
        {
            if (this.viewModel != null)
            {
                this.viewModel.CurrentAccount = value;
            }
        }

        /// <summary>
        /// Subscriptions made before the view model exists are not stored, so handlers must be
        /// attached after creation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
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

        /// <summary>
        /// Requires CreateExtensionFormProvider to have run; otherwise viewModel is null and this
        /// throws.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }
    }
}
