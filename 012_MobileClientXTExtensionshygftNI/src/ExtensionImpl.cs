/*
 * Hooks a hygiene sampling form into the host as an extension. It reports its identity, builds a
 * view and view model around the HygProbenahme the host passes in, and later writes the edited
 * values back and renders the form as an XPS attachment. CreateExtensionFormProvider must run
 * first, because it stores the domain object, the XPS service and the view model that the later
 * methods read. GetResult, InvokeActionsBeforeViewUnloads and HandleBetriebModified use the view
 * model without a null check. Event handlers are attached to the view model itself, so any added
 * before it exists are silently dropped.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows.Media;

namespace MobileClientXT.Extensions.hygftNI
{
    public class ExtensionImpl : IExtensionFormProvider<HygProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Written into every attachment's SourceExtension and returned as the extension's
        /// Identifier, tying generated documents back to this extension.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "hygftNI";

        private HygProbenahme domainObject;

        private IXpsHelperService xpsHelperService;

        private DocumentHygProbenahmeNIViewModel viewModel;



        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo()
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Hygiene Probenahme Niedersachen",
                Description = "Diese Erweiterung enthält das Formular Hygiene Probenahme Niedersachen",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }




        /// <summary>
        /// Called once per form opening; it replaces the stored domain object, XPS service and view
        /// model, so later calls act on the most recent form.
        /// </summary>
        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, HygProbenahme domainObject, ExtensionFormMode formMode)
        {

            this.xpsHelperService = xpsHelperService;
            this.domainObject = domainObject;



            DocumentHygProbenahmeNIView view = new DocumentHygProbenahmeNIView(controlStylingService);



            var configurationService = container.GetExportedValue<IConfigurationService>();
            var fachbereichSettings = configurationService.GetLicenseInfo().GetFachbereichSettings();

            INumberValidationService numberValidationService;
            INumberProvider numberProvider;

            var lmSettings = fachbereichSettings as LmFachbereichSettings;
            // Only licensed Fachbereich settings of type LmFachbereichSettings with global
            // Probenahme settings use the general number services; any other settings type, or a
            // null result, falls to the hygiene-specific services.
            if ((lmSettings != null) && lmSettings.IsProbenahmeSettingsGlobal)
            {
                numberValidationService = container.GetExportedValue<INumberValidationService>();
                numberProvider = container.GetExportedValue<INumberProvider>();
            }
            else
            {
                numberValidationService = container.GetExportedValue<IHygNumberValidationService>();
                numberProvider = container.GetExportedValue<IHygNumberProvider>();
            }

            viewModel = new DocumentHygProbenahmeNIViewModel(view, catalogEntryRepository, numberValidationService, numberProvider);


            // The domain object is bound first, so new-form defaults or copy preparation run on a
            // populated view model; any other form mode keeps the bound values unchanged.
            viewModel.BindToViewModel(domainObject);

            if (formMode == ExtensionFormMode.efrmNew)
                viewModel.InitialValues();
            else if (formMode == ExtensionFormMode.efrmCopy)
                viewModel.PrepareCopyValues();

            return viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            viewModel.SetPrintStyle();
        }

        public void SetValues(HygProbenahme domainObject)
        {
        }

        /// <summary>
        /// The parameter is ignored: the view model's values are written into the object stored at
        /// creation, and that same instance is returned.
        /// </summary>
        public HygProbenahme GetResult(HygProbenahme domainType = null)
        {
            viewModel.BindToModel(domainObject);
            return domainObject;
        }

        public Visual CreatePrintableVisual()
        {
            // Before CreateExtensionFormProvider has run there is no view model, and null is
            // returned instead of a visual.
            if (viewModel != null)
            {
                return viewModel.GetPrintableVisual();
            }
            return null;
        }

        private AttachedDocument CreateAttachedDocumentAndMetaInfo()
        {
            return new AttachedDocument()
            {
                Name = $"{viewModel.ProbeNummer}_{domainObject.EntnahmeDatum:yyMMdd}",
                Remark = "Hygiene Probenahme Niedersachen",
                Class = AttachedDocumentClass.adcProbenahmeForm,
                SourceExtension = EXTENSION_IDENTIFIER
            };
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            List<AttachedDocument> result = new List<AttachedDocument>();

            var printableVisual = CreatePrintableVisual();

            byte[] xps = xpsHelperService.CreateXpsBinaryFromVisuals(new List<Visual> { printableVisual }, null);

            // An attachment is built only when XPS bytes come back; otherwise the caller receives
            // an empty list rather than null.
            if (xps != null)
            {
                AttachedDocument attachedDocument = CreateAttachedDocumentAndMetaInfo();
                attachedDocument.AddDocumentInstance(xps, AttachedDocumentFormat.adfXPS);
                result.Add(attachedDocument);
            }
            return result;
        }

        public void SetAccount(Account value)
        {
            // Calls made before the view model exists have no effect and are not stored for later.
            if (viewModel != null)
            {
                viewModel.CurrentAccount = value;
            }
        }

        /// <summary>
        /// Add and remove go straight to the view model's event, so subscribers must register after
        /// the form is created to receive notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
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


        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Passes the modified Betrieb on to the view model, so a form must already have been
            // created.
            viewModel.HandleBetriebModified(modifiedBetrieb);
        }


    }
}
