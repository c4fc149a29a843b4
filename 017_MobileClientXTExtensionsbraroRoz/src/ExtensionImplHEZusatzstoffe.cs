/*
 * Registers the Hessen Zusatzstoffe attachment as a container holding exactly one form provider.
 * InitialiseExtensionFormProviderContainer must run first: it creates the provider, has it build
 * its view at once, and keeps the XPS helper and the sample for later. The host then reads the
 * view and provider pairs through GetFormProviders. CreateCombinedAttachedDocuments prints every
 * provider's visual into a single XPS attachment.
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

namespace MobileClientXT.Extensions.braroRo.zusatzstoffe
{
    /// <summary>
    /// Implementierung der Extensionpoints IExtensionFormProvider und IExtensionInfoProvider;
    /// die Hauptform lmpftHE hängt die Anlage unter "braroRo.zusatzstoffe" an.
    /// </summary>
    public class ExtensionImplHEZusatzstoffe : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// Used both as the identifier in ProvideInfo and as SourceExtension on the generated
        /// document, so the attachment can be traced back to this extension.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "braroRo.zusatzstoffe";

        /// <summary>
        /// Item1 is the view returned by CreateExtensionFormProvider and Item2 is the provider that
        /// owns it; the list is null until InitialiseExtensionFormProviderContainer runs.
        /// </summary>
        private IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        private IXpsHelperService xpsHelperService;
		private LmProbenahme lmProbenahme;

		/// <summary>
		/// The version is read from the executing assembly, that is, the assembly this extension is
		/// built into.
		/// </summary>
		public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Zusatzstoffe Hessen",
                Description = "Diese Erweiterung enthält das Formular HE Zusatzstoffe",
                Version = Assembly.GetExecutingAssembly().GetName().Version
            };
        }

        public string GetContainerTitle()
        {
            return "Anlage Zusatzstoffe";
        }

        public void InitialiseExtensionFormProviderContainer(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.xpsHelperService = xpsHelperService;

            // A fresh list is built on each call, so initialising again replaces the earlier
            // provider instead of adding a second one.
            this.formProviders = new List<Tuple<object, IExtensionFormProvider<LmProbenahme>>>();

            var zusatzstoffeProvider = new AttachmentHEZusatzstoffeProvider();
            var providerTuple = new Tuple<object, IExtensionFormProvider<LmProbenahme>>(zusatzstoffeProvider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), zusatzstoffeProvider);
            this.formProviders.Add(providerTuple);

            this.lmProbenahme = domainObject;
        }

        public IList<Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            return this.formProviders;
        }

        /// <summary>
        /// Diese Methode liefert AttachedDocuments an den Aufrufer.
        /// </summary>
        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var result = new List<AttachedDocument>();

            IList<Visual> printableVisuals = new List<Visual>();
            // One visual is collected per provider, here exactly one, and all of them go into one
            // XPS binary rather than one document each.
            foreach (var p in this.formProviders)
            {
                printableVisuals.Add(p.Item2.CreatePrintableVisual());
            }

            byte[] xpsData = this.xpsHelperService.CreateXpsBinaryFromVisuals(printableVisuals);
            // If the XPS helper returns null, the result stays an empty list and no attachment is
            // created.
            if (xpsData != null)
            {
                // Name example: Nummer 4711 and BetriebNr 123 give "Anlage_Zusatzstoffe_4711_123".
                // The sample's Betrieb must be set, or building the name fails.
                result.Add(new AttachedDocument
                {
                    Name = $"Anlage_Zusatzstoffe_{lmProbenahme.Nummer}_{lmProbenahme.Betrieb.BetriebNr}",
                    Remark = "Beleg für \"Anlage Zusatzstoffe\" Hessen",
                    Class = AttachedDocumentClass.adcProbenahmeAttachment,
                    SourceExtension = EXTENSION_IDENTIFIER,
                });
                result[result.Count - 1].AddDocumentInstance(xpsData, AttachedDocumentFormat.adfXPS);
            }
            return result;
        }
    }

}
