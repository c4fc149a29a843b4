/*
 * Wraps one allergene form provider as a container that exposes its view and provider, and merges
 * its printable output into a single XPS attachment. InitialiseExtensionFormProviderContainer must
 * run first, because it assigns formProviders, xpsHelperService and lmProbenahme, which the other
 * methods read. It creates the provider, builds its view, and stores the view and provider as a
 * pair. CreateCombinedAttachedDocuments later asks each stored provider for a printable visual and
 * renders all of them into one XPS document, named after the sample and its business.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Extensions.lmpattNI.allergene;
using MobileClientXT.Persistence.Repositories;
using System.Reflection;
using MobileClientXT.Extensions.lmpattSN.allergene;

namespace MobileClientXT.Extensions.lmpattNI.allergene
{
    public class ExtensionImpl : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Reported by ProvideInfo and stamped as SourceExtension on every document this container
        /// creates.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpattSN.allergene";

        /// <summary>
        /// Item1 is the view returned by CreateExtensionFormProvider and Item2 is the provider that
        /// built it.
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;

        //new  added for creating Xpsdocument
        private LmProbenahme lmProbenahme;

        public ExtensionInfo ProvideInfo()
        {
            // Version comes from the assembly this class is compiled into.
            return new ExtensionInfo()
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Anlage Allergene",
                Description = "Diese Erweiterung enthält die Anlage Allergene SN",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }

        
        public string GetContainerTitle()
        {
           return "Anlage Allergene";            
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container,
                    ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService,
                    IControlStylingService controlStylingService,
                    LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;

            // The list is replaced on each call, so initialising again discards earlier providers
            // instead of appending to them.
            formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            AttachmentSNAllergeneProvider snProvider = new AttachmentSNAllergeneProvider();
            // CreateExtensionFormProvider runs before the tuple is built, so the provider already
            // has its view model when it is stored.
            Tuple<object, IExtensionFormProvider<LmProbenahme>> snData = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(snProvider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), snProvider);
            formProviders.Add(snData);

            lmProbenahme = domainObject;
               
        }  


        /// <summary>
        /// Returns null until the container has been initialised.
        /// </summary>
        public IList<Tuple<Object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            if (formProviders != null)
            {
                return formProviders;
            }

            return null;
        }


        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            List<AttachedDocument> listAttachedDocument = new List<AttachedDocument>();

            IList<Visual> listVisuals = new List<Visual>();

            // Visuals are collected in list order, which becomes the page order of the combined
            // document.
            foreach (var myFormProvider in formProviders)
            {
                listVisuals.Add(myFormProvider.Item2.CreatePrintableVisual());
            }


            // All visuals go into a single XPS binary, not one file per provider.
            var xpsDocumentContent = xpsHelperService.CreateXpsBinaryFromVisuals(listVisuals);

            // If the helper returns null, the method returns an empty list, not null.
            if (xpsDocumentContent != null)
            {
                AttachedDocument attachedDocument = new AttachedDocument();
                // For example, Nummer "123" and BetriebNr "45" give "Anlage_Allergene_123_45".
                attachedDocument.Name = String.Format("Anlage_Allergene_{0}_{1}", lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr);
                attachedDocument.Class = AttachedDocumentClass.adcProbenahmeAttachment;
                attachedDocument.SourceExtension = EXTENSION_IDENTIFIER;

                attachedDocument.AddDocumentInstance(xpsDocumentContent, AttachedDocumentFormat.adfXPS);

                listAttachedDocument.Add(attachedDocument);
            }

            return listAttachedDocument;
        }
    }
}
