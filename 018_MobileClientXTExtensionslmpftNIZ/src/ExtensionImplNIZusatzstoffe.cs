/*
 * Describes the additives attachment extension and holds one form provider for a food sample
 * record. After printing, it combines that provider's visual into one XPS attachment.
 * InitialiseExtensionFormProviderContainer sets formProviders, xpsHelperService and lmProbenahme.
 * GetFormProviders returns null until then, and CreateCombinedAttachedDocuments needs all three,
 * so initialisation must come first.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace MobileClientXT.Extensions.lmpftNIZusatzstoffe
{
    public class ExtensionImplNIZusatzstoffe : IExtensionFormProviderContainer<LmProbenahme>, IExtensionInfoProvider
    {
        /// <summary>
        /// The same identifier appears in ProvideInfo and as SourceExtension on created
        /// attachments, which links the documents to this extension.
        /// </summary>
        private const string EXTENSION_IDENTIFIER = "lmpattNI.zusatzstoffe";

        /// <summary>
        /// In each tuple, Item1 is the view returned by the provider and Item2 is the provider
        /// itself, which is used later for printing.
        /// </summary>
        IList<System.Tuple<object, IExtensionFormProvider<LmProbenahme>>> formProviders;
        IXpsHelperService xpsHelperService;
        private LmProbenahme lmProbenahme;

        public ExtensionInfo ProvideInfo()
        {
            return new ExtensionInfo
            {
                Identifier = EXTENSION_IDENTIFIER,
                Title = "Formular Anlage Zusatzstoffe",
                Description = "Diese Erweiterung enthält die Anlage Zusatzstoffe (NI)",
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

            formProviders = new List<System.Tuple<object, IExtensionFormProvider<LmProbenahme>>>();
           
                var provider = new AttachmentNIZusatzstoffeProvider();
                // Creating the view also binds domainObject and applies the formMode-specific
                // initialisation inside the provider.
                var tuple = new System.Tuple<object, IExtensionFormProvider<LmProbenahme>>(provider.CreateExtensionFormProvider(container, catalogEntryRepository, xpsHelperService, controlStylingService, domainObject, formMode), provider);
                formProviders.Add(tuple);
                   
            lmProbenahme = domainObject;
        }

        /// <summary>
        /// Both branches return the field, so the result is null before initialisation and the list
        /// afterwards.
        /// </summary>
        public IList<System.Tuple<object, IExtensionFormProvider<LmProbenahme>>> GetFormProviders()
        {
            if (formProviders != null)
            {
                return formProviders;
            }
            else
            {
                return null;
            }
        }

        public List<AttachedDocument> CreateCombinedAttachedDocuments()
        {
            var result = new List<AttachedDocument>();

            IList<Visual> visuals = new List<Visual>();

            // First, build Visuals from all FormProviders:
            foreach (var tuple in formProviders)
            {
                // A visual is added even when it is null, which happens for a provider without a
                // view model.
                visuals.Add(tuple.Item2.CreatePrintableVisual());
            }

            // Finally, Create a AttachedDocument from the Visuals:
            var xpsData = xpsHelperService.CreateXpsBinaryFromVisuals(visuals, null);
            // If the XPS service returns null, no attachment is created and an empty list is
            // returned.
            if (xpsData != null)
            {
                var attachment = new AttachedDocument();
                // A sample with Nummer 17 from Betrieb 4711 gets the name "<StartTime as
                // yyyy-MM-dd>_Anlage_Zusatzstoffe_17_4711". Betrieb must be set on the sample.
                attachment.Name = string.Format("{0}_Anlage_Zusatzstoffe_{1}_{2}", lmProbenahme.StartTime.ToString("yyyy-MM-dd"), lmProbenahme.Nummer, lmProbenahme.Betrieb.BetriebNr);
                attachment.Remark = "Beleg für \"Anlage Zusatzstoffe\" NI";
                attachment.Class = AttachedDocumentClass.adcProbenahmeAttachment;
                attachment.SourceExtension = EXTENSION_IDENTIFIER;
                attachment.AddDocumentInstance(xpsData, AttachedDocumentFormat.adfXPS);
                result.Add(attachment);
            }
            return result;
        }
    }
}
