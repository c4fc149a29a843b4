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

namespace MobileClientXT.Extensions.braroRo.frittierfett
{
    /// <summary>
    /// Implementierung der Extensionpoints IExtensionFormProvider und IExtensionInfoProvider
    /// </summary>
    public class ExtensionImplHEFrittierfett : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        // Konstanten für die Service-Aufrufe
        private const string EXTENSION_IDENTIFIER = "braroRo.frittierfett";

        // Provider-Liste:
        // instanziiert nach InitialiseExtensionFormProviderContainer
        // wird verwendet in GetFormProviders
        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;

        // Local references to the services needed
        private IXpsHelperService xpsHelperService;

		/// <summary>
		/// Needed later to name the printed attachment after the sample and business.
		/// </summary>
		private LmProbenahme lmProbenahme;

		/// <summary>
		/// Diese Methode liefert den Einstiegspunkt der Formularerweiterung.
		/// </summary>
		/// <returns>
		/// Gibt eine ExtensionInfo zurück, die die Meta-Daten des Formularerweiterung enthält.
		/// </returns>
		public ExtensionInfo ProvideInfo()
        {
            var extensionInfo = new ExtensionInfo
            {
                // eindeutiger non-localized-identifier der Formularerweiterung, dient als technischeer Schlüssel
                Identifier = EXTENSION_IDENTIFIER,
                // Anzeige-Titel der Formularerweiterung, z.B. auf auf der GUI Elementen der Anwendung
                Title = "Formular Frittierfett Hessen",
                // Beschreibung
                Description = "Diese Erweiterung enthält das Formular HE Frittierfett",
                // Versionsstand der Formularerweiterung, liest den Stand aus den Assembly Properties
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };

            // Version comes from the assembly, so bumping the assembly version changes what is
            // reported.
            return extensionInfo;
        }

        /// <summary>
        /// Liefert den Titelstring für die Implementierung der GUI-Anzeige.
        /// </summary>
        /// <returns></returns>
        public string GetContainerTitle()
        {
            return "Anlage Frittierfett";
        }

        /// <summary>
        /// Diese Methode ist der Einstieg in die Formular-Providern der Formularerweiterung.
        /// </summary>
        /// <param name="formMode">
        /// Der Werte legt den Ausführungsmodus der Formularerweiterung fest.
        /// New Create-Modus erzeugt ein neues Formular
        /// Edit Position-Modus öffnet die View eines vorhandenen Exemplares
        /// Copy Position-Modus erzeugt ein neues Formular mit den Daten eines vorhanden Exemplares
        /// </param>
        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            // store local service references
            this.xpsHelperService = xpsHelperService;

            // erzeuge und initialisiere die Liste der Providers
            this.formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            // erzeuge den Providers für die Bereitstellung der Tab-Formulare
            var frittierfettProvider = new AttachmentHEFrittierfettProvider();
            // erzeuge eine Instanz und übergebe dieses an die Implementierung
            var providerTuple = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(frittierfettProvider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), frittierfettProvider);
            // fülle die Liste der Provider
            this.formProviders.Add(providerTuple);

            // Stored last; CreateCombinedAttachedDocuments depends on it being set.
            this.lmProbenahme = domainObject;
        }

        /// <summary>
        /// Liefert die Liste der Providers an den Aufrufer.
        /// </summary>
        /// <returns></returns>
        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            // Null if InitialiseExtensionFormProviderContainer was never called.
            return this.formProviders ?? null;
        }

        /// <summary>
        /// Diese Methode liefert AttachedDocuments an den Aufrufer.
        /// </summary>
        /// <returns></returns>
        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var result = new List<AttachedDocument>();

            // erzeuge eine Visual-Collection für den Druck über den XPSHelper-Service
            IList<Visual> printableVisuals = new List<Visual>();
            // Gestaltungs-Views der Registerkarten ermitteln
            foreach (var p in this.formProviders)
            {
                // One visual per provider, in list order, becomes the page order of the XPS file.
                printableVisuals.Add(p.Item2.CreatePrintableVisual());
            }

            // Requires that initialisation ran; otherwise formProviders and the service are null.
            byte[] xpsData = this.xpsHelperService.CreateXpsBinaryFromVisuals(printableVisuals);
            // Without XPS data an empty list is returned instead of an attachment without content.
            if (xpsData != null)
            {
                // Dokudaten abfüllen, AttachedDocument für Export liefern
                result.Add(new AttachedDocument
                {
                    Name = $"Anlage_Frittierfett_{lmProbenahme.Nummer}_{lmProbenahme.Betrieb.BetriebNr}",
                    Remark = "Beleg für \"Anlage Frittierfett\" Hessen",
                    Class = AttachedDocumentClass.adcProbenahmeAttachment,
                    SourceExtension = EXTENSION_IDENTIFIER,
                });
                // Erhaltenes xpsData hinzufügen
                result[result.Count - 1].AddDocumentInstance(xpsData, AttachedDocumentFormat.adfXPS);

                // Name uses sample number and business number, e.g. "Anlage_Frittierfett_17_4711",
                // so a sample without a business cannot be named here.
                return result;
            }
            return result;
        }
    }

}
