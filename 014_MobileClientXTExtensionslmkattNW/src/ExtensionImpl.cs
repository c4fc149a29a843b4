using System;
using System.Collections.Generic;
using System.Reflection;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Persistence.Repositories;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.ExtensionInterface.Shared;
using System.Windows.Media;

namespace MobileClientXT.Extensions.lmkattNW.gebuehren
{
    /// <summary>
    /// Die Implementierung einer XT-Client-Erweiterung. Die Erweiterung stellt
    /// im Formularsatz "Lebensmittelüberwachung" die Anlage Gebühren für NRW bereit.
    /// </summary>
    public class ExtensionImpl : IExtensionFormProviderContainer<LmKontrolle>, IExtensionInfoProvider
    {

        /// <summary>
        /// Der Bezeichner unter dem die Erweiterung im Repository registriert ist.
        /// Beim Import/Export von Katalogen wird über diesen Bezeichner zugeordnet zwischen 
        /// Erweiterung und Katalogwert.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmkattNW.gebuehren";

        
        /// <summary>
        /// Die Info-Beschreibung der Erweiterung.
        /// </summary>
        /// <returns>
        /// Die Info-Beschreibung der Erweiterung.
        /// </returns>
        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Anlage Gebühren (NRW)",
                Description = "Diese Erweiterung enthält das Formular Anlage Gebühren (NRW)",
                Version = Assembly.GetExecutingAssembly().GetName().Version,
                IsPreselected = false
            };
        }
   
        /// <summary>
        /// Der Text der im Gruppenheader im Formularsatz für den Container angezeigt wird.
        /// </summary>
        public string GetContainerTitle()
        {
            return "Anlage Gebühren (NRW)";
        }

        /// <summary>
        /// Die UI-Elemente, die im Containerbereich innerhalb des Formulars angezeigt werden sollen.
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<LmKontrolle>>> formProviders;

        /// <summary>
        /// Der Dienst zum Erstellen von XPS-Dokumenten.
        /// </summary>
        private IXpsHelperService xpsHelperService;
        
        /// <summary>
        /// Die Erweiterung für den einbettenden Formsatz vorbereiten.
        /// </summary>
        /// <param name="container">Der IOC-Container.</param>
        /// <param name="catalogEntryRepository">Das Repository für die Kataloge.</param>
        /// <param name="xpsHelperService">Der Dienst zum Erstellen von XPS-Dokumenten.</param>
        /// <param name="controlStylingService">Der Dienst zum Anpassen des Stils von Steuerelementen in den DataTemplates der Erweiterung.</param>
        /// <param name="domainObject">Der fachliche Kontext innerhalb dessen die Erweiterung arbeiten soll (hier ein Kontroll-Objekt).</param>
        /// <param name="formMode">Der Formmodus in dem die Erweiterung ausgeführt wird.</param>
        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository,
            IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmKontrolle domainObject,
            ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;
            // The list is rebuilt on every call, so a repeated initialisation replaces the
            // providers instead of adding to them.
            formProviders = new List<Tuple<object, IExtensionFormProvider<LmKontrolle>>>();
            
            var attachmentNwGebuehrenProvider = new AttachmentNWGebuehrenProvider();
            // Item1 holds the UI element created for the embedding form set, and Item2 the
            // provider that created it. Both are kept together so the printout can later be
            // requested from the same provider.
            var formProvider = new Tuple<object, IExtensionFormProvider<LmKontrolle>>(
                attachmentNwGebuehrenProvider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode),
                attachmentNwGebuehrenProvider);
            formProviders.Add(formProvider);
        }

        /// <summary>
        /// Liefert alle vorbereiteten UI-Elemente der Erweiterung zurück.
        /// </summary>
        /// <returns>
        /// Alle vorbereiteten UI-Elemente der Erweiterung.
        /// </returns>
        public IList<Tuple<object, IExtensionFormProvider<LmKontrolle>>> GetFormProviders()
        {
            // Before initialisation this returns null, not an empty list.
            if (formProviders != null)
                return formProviders;

            return null;
        }

        /// <summary>
        /// Erstellt die Belege (AttachedDocument-Objekte) aus den Formularen der Erweiterung.
        /// </summary>
        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var attachedDocumentList = new List<AttachedDocument>();
            IList<Visual> printableVisuals = new List<Visual>();
            // Throws if InitialiseExtensionFormProviderContainer has not run first, because
            // formProviders is only assigned there.
            foreach (var formProvider in formProviders)
            {
                // Item2 is the provider itself; the printable visual is built from it, not from
                // the UI element held in Item1.
                printableVisuals.Add(formProvider.Item2.CreatePrintableVisual());
            }

            // All form visuals go into one XPS binary, so the extension yields at most one
            // attached document however many forms it provides. If the service returns null, the
            // returned list is empty rather than null.
            byte[] xpsContent = xpsHelperService.CreateXpsBinaryFromVisuals(printableVisuals, null); 
            if (xpsContent != null)
            {
                AttachedDocument documentType4 = new AttachedDocument();
                documentType4.Name = String.Format("Anlage_Gebuehren");
                documentType4.Remark = "Beleg für \"Anlage Gebuehren\" NRW";
                // Marked as generated, so the document comes from the form content and is not a
                // user upload.
                documentType4.Class = AttachedDocumentClass.adcKontrollAttachment;
                // The source extension uses the same identifier as ProvideInfo, which ties the
                // generated receipt back to this extension.
                documentType4.SourceExtension = EXTENSION_IDENTIFIER;
                documentType4.AddDocumentInstance(xpsContent, AttachedDocumentFormat.adfXPS);
                attachedDocumentList.Add(documentType4);
            }

            return attachedDocumentList;
        }
    }
}
