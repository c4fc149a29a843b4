/*
 * Registers the allergen extension and builds its one form provider from a sample-taking record.
 * InitialiseExtensionFormProviderContainer must run before GetFormProviders or
 * CreateCombinedAttachedDocuments give useful results, because it creates the provider list and
 * keeps the domain object. The record's number and establishment number are later used to name the
 * XPS attachment made from the providers' printable visuals.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows.Media;

namespace MobileClientXT.Extensions.braroRo.allergene
{
    public class ExtensionImplHEAllergene : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        private const string EXTENSION_IDENTIFIER = "braroRo.allergene";
        /// <summary>
        /// Each entry pairs the view object returned by the provider (Item1) with the provider
        /// itself (Item2).
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
        private LmProbenahme lmProbenahme;

        public ExtensionInfo ProvideInfo()
        {
            ExtensionInfo extInfo = new ExtensionInfo();
            extInfo.Identifier = EXTENSION_IDENTIFIER;
            extInfo.Title = "Formular Allergene Zenrevik";
            extInfo.Description = "Diese Erweiterung enthält das Formular HEAllergene";
            // The version is read from the assembly that contains this code.
            extInfo.Version = Assembly.GetExecutingAssembly().GetName().Version;
            return extInfo;
        }

        public string GetContainerTitle()
        {
            return "Anlage Allergene";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;

            // Each call replaces the list, so it always holds exactly one provider.
            this.formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            AttachmentHEAllergeneProvider fp = new AttachmentHEAllergeneProvider();
            // The view is created at this point, in the mode given by formMode.
            var t = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(fp.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), fp);

            formProviders.Add(t);

            // Kept only to name the combined attachment.
            lmProbenahme = domainObject;
        }

        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            if (this.formProviders != null)
            {
                // Stays null until InitialiseExtensionFormProviderContainer has run.
                return this.formProviders;
            }
            else
                return null;
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            //kombiniert die einzelnen Formulare zu einem XPS-Dokument

            List<AttachedDocument> attachedDocuments = new List<AttachedDocument>();
            IList<Visual> visualsToPrint = new List<Visual>();
            // Uses formProviders without a null check, so initialisation must come first.
            foreach (var k in this.formProviders)
            {
                // A provider adds null if it has no view model; here the view model always exists
                // after initialisation.
                visualsToPrint.Add(k.Item2.CreatePrintableVisual());
            }
            

            byte[] xpsBinary = xpsHelperService.CreateXpsBinaryFromVisuals(visualsToPrint, null);

            // If no XPS bytes are produced, the method returns an empty list rather than null.
            if (xpsBinary != null)
            {
                AttachedDocument attachedDocument = new AttachedDocument();
                // For example, Nummer "P7" and BetriebNr "42" give "Anlage_Allergene_P7_42".
                attachedDocument.Name = string.Format("Anlage_Allergene_{0}_{1}", lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr);
                attachedDocument.Remark = "Beleg für \"Anlage Allergene\" Zenrevik";
                attachedDocument.Class = AttachedDocumentClass.adcProbenahmeAttachment;
                // The extension identifier marks which extension produced the document.
                attachedDocument.SourceExtension = EXTENSION_IDENTIFIER;
                attachedDocument.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
                attachedDocuments.Add(attachedDocument);
            }
            return attachedDocuments;
        }
    }
}
