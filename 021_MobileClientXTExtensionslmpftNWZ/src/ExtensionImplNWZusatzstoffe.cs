/*
 * Registers the NW Zusatzstoffe attachment as a container holding one form provider.
 * InitialiseExtensionFormProviderContainer must run first: it creates the provider, builds its
 * view right away, and stores the XPS helper and the sample. The host reads the view and provider
 * pair through GetFormProviders. CreateCombinedAttachedDocuments then prints all provider visuals
 * into one XPS attachment labelled with the sample and Betrieb numbers.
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

namespace MobileClientXT.Extensions.lmpftNWZusatzstoffe
{
    /// <summary>
    /// Container der Anlage Zusatzstoffe (NW); die Hauptform lmpftNW hängt sie unter der Kennung
    /// "lmpattNW.zusatzstoffe" an die Probenahme.
    /// </summary>
    public class ExtensionImplNWZusatzstoffe : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Serves as the identifier in ProvideInfo and as SourceExtension of the generated
        /// document.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpattNW.zusatzstoffe";

        /// <summary>
        /// Item1 is the view returned by CreateExtensionFormProvider and Item2 is its provider;
        /// null before initialisation.
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
        private LmProbenahme lmProbenahme;

        #region IExtensionInfoProvider Members

        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Anlage Zusatzstoffe NW",
                Description = "Diese Erweiterung enthält die Anlage Zusatzstoffe",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }

        #endregion

        #region IExtensionFormProviderContainer Members

        public string GetContainerTitle()
        {
            return "Anlage Zusatzstoffe";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            // Stored for CreateCombinedAttachedDocuments, which needs it to produce the XPS
            // binary.
            this.xpsHelperService = xpsHelperService;

            // A new list on each call, so a second initialisation replaces the provider instead of
            // adding one.
            formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            var provider = new AttachmentNWZusatzstoffeProvider();
            formProviders.Add(new Tuple<object, IExtensionFormProvider<LmProbenahme>>(
                provider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), provider));

            // Source of Nummer and Betrieb.BetriebNr for the document name in
            // CreateCombinedAttachedDocuments.
            lmProbenahme = domainObject;
        }

        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            return formProviders;
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var attachedDocuments = new List<AttachedDocument>();

            IList<Visual> visuals = new List<Visual>();
            // One visual per provider, currently one, all rendered into a single XPS binary.
            foreach (var item in formProviders)
            {
                visuals.Add(item.Item2.CreatePrintableVisual());
            }

            var xpsBinary = xpsHelperService.CreateXpsBinaryFromVisuals(visuals);
            // If the helper returns null, the method returns an empty list and no attachment
            // exists.
            if (xpsBinary != null)
            {
                // Name example: Nummer 4711 and BetriebNr 123 give "Anlage_Zusatzstoffe_4711_123";
                // the sample's Betrieb must be set.
                var newDocument = new AttachedDocument
                {
                    Name = string.Format("Anlage_Zusatzstoffe_{0}_{1}", lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr),
                    Remark = "Beleg für \"Anlage Zusatzstoffe\" NW",
                    Class = AttachedDocumentClass.adcProbenahmeAttachment,
                    SourceExtension = EXTENSION_IDENTIFIER
                };
                // Attaches the XPS bytes as the document's XPS instance before it is added to the
                // result list.
                newDocument.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
                attachedDocuments.Add(newDocument);
            }

            return attachedDocuments;
        }

        #endregion
    }
}
