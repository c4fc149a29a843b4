/*
 * Describes the extension and holds the single form provider for FmProbenahme attachments.
 * InitialiseExtensionFormProviderContainer must run first: it creates the provider, builds its
 * view and stores the view with the provider, along with the sample and the XPS service.
 * CreateCombinedAttachedDocuments later asks each stored provider for a printable visual, renders
 * them into one XPS binary and wraps that in one attached document named after the sample number.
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

namespace MobileXT.syveVel.untersuchungsauftrag
{
    public class ExtensionImplBBUntersuchungsauftrag : IExtensionFormProviderContainer<FmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Used both as the extension's Identifier and as SourceExtension on the attachment it
        /// creates.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "syveVel.untersuchungsauftrag";
        /// <summary>
        /// Item1 is the view returned by CreateExtensionFormProvider, Item2 the provider that built
        /// it.
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<FmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
        private FmProbenahme fmProbenahme;

        public ExtensionInfo ProvideInfo()
        {
            // Version comes from the assembly metadata of this extension.
            var extensionInfo = new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Anlage Untersuchungsauftrag",
                Description = "Diese Erweiterung enthält die Anlage Untersuchungsauftrag (BB)",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };

            return extensionInfo; 
        }

        public string GetContainerTitle()
        {
            return "Anlage Untersuchungsauftrag";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, FmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            formProviders = new List<Tuple<object, IExtensionFormProvider<FmProbenahme>>>();

            // Only one provider is created, though the list could hold more.
            IExtensionFormProvider<FmProbenahme> provider = new AttachmentBBUntersuchungsauftragProvider();
            var tuple =
                    new Tuple<object, IExtensionFormProvider<FmProbenahme>>(
                        provider.CreateExtensionFormProvider(
                            container, catalogEntryRepository, xpsHelperService, controlStylingService,
                            domainObject, formMode), provider);
            formProviders.Add(tuple);
            fmProbenahme = domainObject;
        }

        public IList<Tuple<object, IExtensionFormProvider<FmProbenahme>>> GetFormProviders()
		{
            // Null until InitialiseExtensionFormProviderContainer has run.
            return formProviders ?? null;
		}
            
        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var attachedDocuments = new List<AttachedDocument>();
            IList<Visual> visuals = new List<Visual>();
            // Needs the initialise call first, since formProviders is null before it.
            foreach (var fp in formProviders)
            {
                // One visual per provider, in list order, becomes the pages of the combined
                // document.
                visuals.Add(fp.Item2.CreatePrintableVisual());
            }

            // A null result means no document is attached and an empty list is returned.
            byte[] xpsBinary = xpsHelperService.CreateXpsBinaryFromVisuals(visuals);

            if (xpsBinary != null)
            {
                // Example: Nummer "A/12" gives the name "A_12_UA"; Nummer must not be null.
                var attachedDocument = new AttachedDocument {
                                                                Name = string.Format("{0}_UA", fmProbenahme.Nummer.Replace("/","_")),
                                                                Remark = "Beleg für \"Anlage Untersuchungsauftrag\" BB",
                                                                Class = AttachedDocumentClass.adcProbenahmeAttachment,
                                                                SourceExtension = EXTENSION_IDENTIFIER
                                                            };

                attachedDocument.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);

                attachedDocuments.Add(attachedDocument);
            }

            return attachedDocuments;
        }
    }
}
