/*
 * Form plugin that describes itself through ProvideInfo and builds the form through
 * CreateExtensionFormProvider. That method creates the view, then the view model from container
 * exports, binds the domain object into it and returns the view. Every later member relies on the
 * view model and domain object stored there, so CreateExtensionFormProvider must run first. Some
 * members check for a missing view model and skip their work, while HandleBetriebModified and
 * GetResult do not check. GetResult copies the form values back into the same domain instance that
 * was passed in at creation.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Extensions.zalnoRia
{
    public class ExtensionImplBB : IExtensionFormProvider<FmProbenahme>, IExtensionInfoProvider
    {
        private const string EXTENSION_IDENTIFIER = "zalnoRia";

		/// <summary>
		/// The same instance is bound into the view model and later returned by GetResult.
		/// </summary>
		private FmProbenahme fmProbenahme;
		private IXpsHelperService xpsHelperService;

		private DocumentFmProbenahmeBBViewModel viewModel;

		private string resultInfo;

		public ExtensionInfo ProvideInfo()
        {
            var extensionInfo = new ExtensionInfo();
            extensionInfo.Identifier = EXTENSION_IDENTIFIER;
            extensionInfo.Title = "Formular Probenahme Futtermittel - Ixvilor";
            extensionInfo.Description = "Diese Erweiterung enthält das Formular für Probenahme Futtermittel (Ixvilor)";
            // The version is read from the assembly that contains this class.
            extensionInfo.Version = Assembly.GetExecutingAssembly().GetName().Version;

            return extensionInfo;
        }

        public object CreateExtensionFormProvider(
            CompositionContainer container,
            ICatalogEntryRepository catalogEntryRepository,
            IXpsHelperService xpsHelperService,
            IControlStylingService controlStylingService,
            FmProbenahme fmProbenahme,
            ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            this.fmProbenahme = fmProbenahme;

			// The view is created first because the view model's constructor takes it.
			var viewSampleTakingForm = new DocumentFmProbenahmeBBView(
				controlStylingService, container.GetExportedValue<ISignatureDeviceManager>());

			this.viewModel = new DocumentFmProbenahmeBBViewModel(
				viewSampleTakingForm, catalogEntryRepository, container.GetExportedValue<IFmNumberValidationService>(),
				container.GetExportedValue<IFmNumberProvider>(), container.GetExportedValue<IConfigurationService>());
			// Binding runs before InitialValues or PrepareCopyValues, so those act on a view model
			// that already holds the domain values.
			this.viewModel.BindToViewModel(fmProbenahme);

			// Initial values only for new 
			if (formMode == ExtensionFormMode.efrmNew)
			{
				this.viewModel.InitialValues();
			}
			else if (formMode == ExtensionFormMode.efrmCopy)
			{
				this.viewModel.PrepareCopyValues();
			}

			return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            this.viewModel.SetPrintStyle();
        }

        public void SetValues(FmProbenahme domainObject)
        {
        }

        public FmProbenahme GetResult(FmProbenahme domainObject = null)
        {
			// The parameter is ignored; the stored instance is filled from the view model and
			// returned.
			viewModel.BindToModel(this.fmProbenahme);
			resultInfo = fmProbenahme.Nummer;
            return this.fmProbenahme;
        }

        public Visual CreatePrintableVisual()
        {
            if (this.viewModel != null)
            {
                // Returns null when the form has not been created.
                return this.viewModel.GetPrintableVisual();
            }

            return null;
        }

		public List<AttachedDocument> CreateAttachedDocuments()
        {
        	var result = new List<AttachedDocument>();
			var doc = this.xpsHelperService.CreateXpsBinaryFromVisuals(
				new List<Visual> { this.CreatePrintableVisual() }, null);
			// When no document is produced, the result is an empty list.
			if (doc != null)
			{
				var document = new AttachedDocument();
				// Joins the four sample number segments with underscores, e.g. segments 12, AB, 3,
				// 7 give "12_AB_3_7".
				document.Name = string.Format("{0}_{1}_{2}_{3}", viewModel.ProbeNummerSegment1, viewModel.ProbeNummerSegment2, viewModel.ProbeNummerSegment3, viewModel.ProbeNummerSegment4);
				document.Remark = "Futtermittel - Probenahmebeleg Ixvilor";
				document.Class = AttachedDocumentClass.adcProbenahmeForm;
				document.SourceExtension = EXTENSION_IDENTIFIER;
				document.AddDocumentInstance(doc, AttachedDocumentFormat.adfXPS);
				result.Add(document);
			}

			return result;
        }

        public void SetAccount(Account value)
        {
			if (viewModel != null)
			{
				// The account is dropped when no view model exists yet.
				viewModel.CurrentAccount = value;
			}
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // A handler is attached only if the view model already exists; one added earlier
                // is not kept.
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
                // Same forwarding rule as PropertyChanged: handlers are passed to the view model
                // only once it exists.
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

		public void HandleBetriebModified(Betrieb modifiedBetrieb)
		{
			// Needs CreateExtensionFormProvider to have run, because the view model is used
			// without a null check.
			this.viewModel.HandleBetriebModified(modifiedBetrieb);
		}
	}
}
