/*
 * Extension entry point that reports its identity, creates the form provider for an LmProbenahme
 * and combines the providers' printable visuals into one XPS attached document.
 * InitialiseExtensionFormProviderContainer must run first: it fills the provider list and stores
 * the domain object and XPS helper that CreateCombinedAttachedDocuments relies on. Each provider
 * is kept together with the view object it created, so the host receives both the displayable form
 * and the object that collects results. The same identifier string labels both the extension info
 * and every document the extension produces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Extensions.lmpattSN.zusatzangabenprobe;

namespace MobileXT.lmpattSN.zusatzangabenprobe
{
    public class ExtensionImplSNZusatz : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Shared by ProvideInfo and SourceExtension, tying generated documents back to this
        /// extension.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpattSN.zusatzangabenprobe";

        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
        private LmProbenahme lmProbenahme;

        #region IExtensionInfoProvider Members

        public ExtensionInfo ProvideInfo()
        {
            var info = new ExtensionInfo();
            info.Identifier = EXTENSION_IDENTIFIER;
            info.Title = "Formular Anlage Zusatzangaben";
            info.Description = "Diese Erweiterung enthält die Anlage Zusatzangaben Probe (SN)";
            // The version comes from the executing assembly's metadata.
            info.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return info;
        }

        #endregion

        public string GetContainerTitle()
        {
            return "Anlage Zusatzangaben";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            // A new list on each call, so initialising again replaces the earlier providers.
            this.formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            var extensionFormProvider = new AttachmentSNZusatzAngabenProbeProvider();
            // Item1 is the view object returned by CreateExtensionFormProvider and Item2 the
            // provider that produced it.
            Tuple<object, IExtensionFormProvider<LmProbenahme>> formTuple = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(extensionFormProvider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), extensionFormProvider);
            this.formProviders.Add(formTuple);
            // Stored for building the document name.
            this.lmProbenahme = domainObject;
        }

        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            if (this.formProviders != null)
            {
                // Null until the container has been initialised.
                return this.formProviders;
            }
            return null;
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var attachedDocuments = new List<AttachedDocument>();

            IList<Visual> printableVisuals = new List<Visual>();
            // One visual per provider in list order; with the single provider added here this
            // yields one page source.
            foreach (var tuple in formProviders)
            {
                printableVisuals.Add(tuple.Item2.CreatePrintableVisual());
            }

            byte[] xamlFlowDoc = xpsHelperService.CreateXpsBinaryFromVisuals(printableVisuals, null);
            // If the helper produces no bytes, an empty list is returned rather than null.
            if (xamlFlowDoc != null)
            {
                var attachedDoc = new AttachedDocument();
                // Example: Nummer "P1" and BetriebNr "42" give the name
                // "Anlage_Zusatzangaben_P1_42".
                attachedDoc.Name = string.Format("Anlage_Zusatzangaben_{0}_{1}", lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr);
                attachedDoc.Remark = "Beleg für \"Anlage Zusatzangaben\" SN";
                attachedDoc.Class = AttachedDocumentClass.adcProbenahmeAttachment;
                attachedDoc.SourceExtension = EXTENSION_IDENTIFIER;
                // The bytes from the XPS helper are stored as the XPS instance of the document.
                attachedDoc.AddDocumentInstance(xamlFlowDoc, AttachedDocumentFormat.adfXPS);
                attachedDocuments.Add(attachedDoc);
            }

            return attachedDocuments;
        }
    }
}
