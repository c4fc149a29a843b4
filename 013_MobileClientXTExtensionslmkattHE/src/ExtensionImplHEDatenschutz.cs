/*
 * Describes the Hessen privacy attachment extension and builds its single form provider for a
 * control record. InitialiseExtensionFormProviderContainer must run before GetFormProviders or
 * CreateCombinedAttachedDocuments. It stores the XPS helper and creates a fresh list holding one
 * pair of view and provider. CreateCombinedAttachedDocuments collects the printable visuals of the
 * listed providers and turns them into one XPS binary. That binary is wrapped as a control
 * attachment tagged with the extension identifier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;


namespace MobileClientXT.Extensions.lmkattHE.datenschutz
{
    public class ExtensionImplHEDatenschutz : IExtensionFormProviderContainer<LmKontrolle>, IExtensionInfoProvider
    {
        /// <summary>
        /// Used both as the extension's identifier and as SourceExtension on the documents it
        /// generates.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmkattHE.datenschutz";

        /// <summary>
        /// Item1 is the view returned by CreateExtensionFormProvider; Item2 is the provider that
        /// created it.
        /// </summary>
        private IList<System.Tuple<object, IExtensionFormProvider<LmKontrolle>>> formProviders;
        private IXpsHelperService xpsHelperService;

        public ExtensionInfo ProvideInfo()
        {
            // The version shown is the one of the executing assembly.
            return new ExtensionInfo
                       {
                           Identifier = EXTENSION_IDENTIFIER,
                           Title = "Anlage Datenschutz Hessen",
                           Description = "Diese Erweiterung enthält das Formular HE Datenschutz",
                           Version = Assembly.GetExecutingAssembly().GetName().Version
                       };
        }

        public string GetContainerTitle()
        {
            return "Anlage Datenschutz";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container,
            ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService,
            IControlStylingService controlStylingService, LmKontrolle domainObject,
            ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            // A new list on every call replaces any earlier pairs, so after two calls only the
            // latest pair remains.
            formProviders = new List<System.Tuple<object, IExtensionFormProvider<LmKontrolle>>>();
            var nemProvider = new AttachmentHEDatenschutzProvider();
            System.Tuple<object, IExtensionFormProvider<LmKontrolle>> tuple = new System.Tuple<object, IExtensionFormProvider<LmKontrolle>>(
                nemProvider.CreateExtensionFormProvider(container, catalogEntryRepository,
                    xpsHelperService, controlStylingService, domainObject, formMode),
                nemProvider);
            formProviders.Add(tuple);
        }

        public IList<Tuple<object, IExtensionFormProvider<LmKontrolle>>> GetFormProviders()
        {
            // Before initialisation the field is null, so null is returned.
            if (formProviders != null)
                return formProviders;
            return null;
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            // um dem Drucker immer die Größe der Dokumente zu signalisieren,
            // müssen die visuals erst in den Container gelegt werden
            IList<Visual> collectionVisual = new List<Visual>();

            // formProviders is null before initialisation, so this method needs the initialising
            // call first.
            foreach (var tuple in formProviders)
            {
                // A provider without a view model returns null, and that null goes into the list
                // as is.
                collectionVisual.Add(tuple.Item2.CreatePrintableVisual());
            }

            var documents = new List<AttachedDocument>();
            {
                // All visuals go into one XPS binary, so the printer gets them together in one
                // document.
                var document = xpsHelperService.CreateXpsBinaryFromVisuals(collectionVisual, null);

                // When the helper returns null, an empty list is returned rather than null.
                if (document != null)
                {
                    var attachedDoc = new AttachedDocument
                                          {
                                              Name = "Beleg Anlage Datenschutz",
                                              Remark = "Beleg für \"Anlage Datenschutz\" Hessen",
                                              Class = AttachedDocumentClass.adcKontrollAttachment,
                                              SourceExtension = EXTENSION_IDENTIFIER
                                          };

                    // The binary is attached as the document's XPS instance.
                    attachedDoc.AddDocumentInstance(document, AttachedDocumentFormat.adfXPS);

                    documents.Add(attachedDoc);
                }

                return documents;
            }
        }

        
    }
}
