/*
 * Registers the pictures attachment extension for LmProbenahme. It supplies the extension's info
 * and creates its single form provider. Later it renders that provider's printable visual into an
 * XPS attachment. InitialiseExtensionFormProviderContainer must run first, because it creates the
 * provider list and stores the XPS helper and the sample used by CreateCombinedAttachedDocuments.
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
using MobileClientXT.Extensions.lmpattNW.bilder;
using System.Reflection;

namespace MobileClientXT.Extensions.lmpftNWBiler
{
    public class ExtensionImplNWBilder : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Reported as the extension identifier and stamped as SourceExtension on the generated
        /// document.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpattNW.bilder";

        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
        private LmProbenahme lmProbenahme;

        #region IExtensionInfoProvider Members

        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Anlage Bilder NW",
                Description = "Diese Erweiterung enthält die Anlage Bilder",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }

        #endregion

        #region IExtensionFormProviderContainer Members

        public string GetContainerTitle()
        {
            return "Anlage Bilder";
        }

        /// <summary>
        /// Creating the provider also builds and binds its view. The tuple pairs the returned view
        /// object with the provider that owns it.
        /// </summary>
        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;

            formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            var attachmentNWProvider = new AttachmentNWBilderProvider();
            var tupleNWBilder = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(
                attachmentNWProvider.CreateExtensionFormProvider(container,
                                                                 catalogEntryRepository,
                                                                 xpsHelperService,
                                                                 controlStylingService,
                                                                 domainObject,
                                                                 formMode), attachmentNWProvider);
            formProviders.Add(tupleNWBilder);

            // store for combined document creation
            lmProbenahme = domainObject;
        }

        /// <summary>
        /// Returns null until the container has been initialised.
        /// </summary>
        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            return formProviders ?? null;
        }

        /// <summary>
        /// Collects one printable visual per registered provider, which here means exactly one, and
        /// asks the XPS helper to combine them into a single binary.
        /// </summary>
        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var attachedDocuments = new List<AttachedDocument>();

            IList<Visual> visuals = new List<Visual>();
            foreach (var item in formProviders)
            {
                visuals.Add(item.Item2.CreatePrintableVisual());
            }
            var xpsBinary = xpsHelperService.CreateXpsBinaryFromVisuals(visuals);
            // When the helper returns null, the result is an empty list rather than null.
            if (xpsBinary != null)
            {
                // The name joins the sample number and the Betrieb number, so Nummer 17 with
                // BetriebNr 4711 gives "Anlage_Bilder_17_4711". The Betrieb must be set on the
                // stored sample.
                var newDocument = new AttachedDocument
                {
                    Name = string.Format("Anlage_Bilder_{0}_{1}", lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr),
                    Remark = "Beleg für \"Anlage Bilder\" JALVOTRA",
                    Class = AttachedDocumentClass.adcProbenahmeAttachment,
                    SourceExtension = EXTENSION_IDENTIFIER
                };
                newDocument.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
                attachedDocuments.Add(newDocument);
            }

            return attachedDocuments;
        }

        #endregion
    }
}
