/*
 * Loads the licensed attachment extensions for one base object and routes page-level calls to
 * their form providers. The constructor loads each identifier through the extension manager,
 * initialises it with services from the composition container in edit or new mode, hooks every
 * form provider's validity event and stores the container by identifier. Later calls look a
 * container up by identifier and do nothing, or return 0 or null, when it is absent; page numbers
 * are 1-based indexes into the provider list. GetAttachmentResult chains the providers of each
 * selected container to build the final object.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Applications.Services.Extensions;
using MobileClientXT.ExtensionInterface;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    /// <summary>
    /// TBaseType is the type of object the attachment forms are initialised with and read from and
    /// write to.
    /// </summary>
    public class AttachmentHandler<TBaseType>
    {
        private readonly IExtensionManager extensionManager;
        /// <summary>
        /// Passed on to every AvailableAttachmentViewType built by CreateAvailAttachmentEntries.
        /// </summary>
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Dictionary für Attachments, der Key ist die ExtensionInfo.Identifier, das Item ist die gefundene ExtensionBase-Instanz
        /// </summary>
        private readonly Dictionary<string, ExtensionBase<IExtensionFormProviderContainer<TBaseType>>> loadedAttachments =
            new Dictionary<string, ExtensionBase<IExtensionFormProviderContainer<TBaseType>>>();

        /// <summary>
        /// Konstruktor des AttachmentHandlers
        /// </summary>
        /// <param name="licensedAttachmentIds"></param>
        /// <param name="extensionManager"></param>
        /// <param name="container"></param>
        /// <param name="baseObj"></param>
        /// <param name="isEditMode"></param>
        public AttachmentHandler(string[] licensedAttachmentIds, IExtensionManager extensionManager,
            CompositionContainer container, TBaseType baseObj, bool isEditMode, ViewModelValidityChangedEventHandler validityChangedEventHandler,
            IConfigurationService configurationService)
        {
            this.extensionManager = extensionManager;
            this.configurationService = configurationService;
            // A null id list leaves the dictionary empty, so every lookup below falls back to its
            // default result.
            if (licensedAttachmentIds != null)
            {
                ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer;
                foreach (string identifier in licensedAttachmentIds)
                {
                    // An identifier the manager cannot load yields null and is skipped without
                    // error.
                    tmpFormProviderContainer = extensionManager.LoadExtension<IExtensionFormProviderContainer<TBaseType>>(identifier);
                    if (tmpFormProviderContainer != null)
                    {
                        // Each container gets the catalog repository, XPS helper and control
                        // styling services exported from the container, plus the base object;
                        // isEditMode picks efrmEdit, otherwise efrmNew.
                        tmpFormProviderContainer.ExtensionInterface.InitialiseExtensionFormProviderContainer(
                            container,
                            container.GetExportedValue<ICatalogEntryRepository>(),
                            container.GetExportedValue<IXpsHelperService>(),
                            container.GetExportedValue<IControlStylingService>(),
                            baseObj,
                            isEditMode ? ExtensionFormMode.efrmEdit : ExtensionFormMode.efrmNew);
                        foreach (var formProvider in tmpFormProviderContainer.ExtensionInterface.GetFormProviders())
                        {
                            // Registriere Validitäts änderung für jeden FormProvider des Attachement-Containers
                            formProvider.Item2.ViewModelValidityChanged -= validityChangedEventHandler;
                            // Removing first keeps at most one subscription of this handler per
                            // provider, so a provider that already had it does not raise it twice
                            // to the same handler.
                            formProvider.Item2.ViewModelValidityChanged += validityChangedEventHandler;
                        }
                        // Dictionary.Add throws ArgumentException if licensedAttachmentIds repeats
                        // an identifier that loaded successfully.
                        loadedAttachments.Add(identifier, tmpFormProviderContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Erstelle alle verfügbaren Attachment-Einträge.
        /// </summary>
        /// <returns></returns>
        public List<AvailableAttachmentViewType> CreateAvailAttachmentEntries(bool allowPreselection)
        {
            // One entry per loaded container, titled by the container itself; the list is empty
            // when nothing was loaded.
            List<AvailableAttachmentViewType> availableAttachments = new List<AvailableAttachmentViewType>();
            AvailableAttachmentViewType attachmentEntry;

            foreach (ExtensionBase<IExtensionFormProviderContainer<TBaseType>> entry in loadedAttachments.Values)
            {
                attachmentEntry = new AvailableAttachmentViewType(entry.ExtensionInfo, configurationService, allowPreselection)
                {
                    Title = entry.ExtensionInterface.GetContainerTitle()
                };

                availableAttachments.Add(attachmentEntry);
            }
            return availableAttachments;
        }

        /// <summary>
        /// Die Seitenanzahl des ausgewählten Attachments.
        /// </summary>
        /// <param name="attachmentId"></param>
        /// <returns></returns>
        public int GetAttachmentPageCount(string attachmentId)
        {
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            // TryGetValue leaves null for an unknown id, which gives a page count of 0.
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            if (tmpFormProviderContainer != null)
            {
                return tmpFormProviderContainer.ExtensionInterface.GetFormProviders().Count;
            }
            return 0;
        }

        /// <summary>
        /// Rufe die Events vor Verlassen einer Seite auf.
        /// </summary>
        /// <param name="pageno"></param>
        /// <param name="attachmentId"></param>
        public void InvokeExitActionsForAttachment(int pageno, string attachmentId)
        {
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            if (tmpFormProviderContainer != null)
            {
                // pageno is 1-based: page 1 maps to ElementAt(0); a number outside 1..count makes
                // ElementAt throw ArgumentOutOfRangeException. An unknown id does nothing.
                tmpFormProviderContainer.ExtensionInterface.GetFormProviders().ElementAt(pageno - 1).Item2.InvokeActionsBeforeViewUnloads();
            }
        }

        /// <summary>
        /// Erzeuge die View für den Attachment-Inhalt pro Seite.
        /// </summary>
        /// <param name="pageno"></param>
        /// <param name="attachmentId"></param>
        /// <returns></returns>
        public object GetAttachmentView(int pageno, string attachmentId)
        {
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            // Returns Item1 of provider pageno-1 as the view object, with the same 1-based rule as
            // InvokeExitActionsForAttachment; null for an unknown id.
            if (tmpFormProviderContainer != null)
            {
                //Create view
                return tmpFormProviderContainer.ExtensionInterface.GetFormProviders().ElementAt(pageno - 1).Item1;
            }

            return null;
        }

        /// <summary>
        /// Setze die Attachment-Daten der aktiven Seite.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="attachmentId"></param>
        public void SetAttachmentValues(TBaseType obj, string attachmentId)
        {
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            if (tmpFormProviderContainer != null)
            {
                // Pushes obj to every form provider of the container, not only to one page.
                foreach (var attachmentObj in tmpFormProviderContainer.ExtensionInterface.GetFormProviders())
                {
                    attachmentObj.Item2.SetValues(obj);
                }
            }
        }

        /// <summary>
        /// Setze den Account für alle Attachments.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="attachmentId"></param>
        public void SetAttachmentAccount(Account obj, string attachmentId)
        {
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            if (tmpFormProviderContainer != null)
            {
                // Same fan-out over all providers as SetAttachmentValues, with the Account
                // instead.
                foreach (var attachmentObj in tmpFormProviderContainer.ExtensionInterface.GetFormProviders())
                {
                    attachmentObj.Item2.SetAccount(obj);
                }
            }
        }

        /// <summary>
        /// Ermittle das Ergebnis der Attachments.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="availableAttachments"></param>
        /// <returns></returns>
        public TBaseType GetAttachmentResult(TBaseType obj, List<AvailableAttachmentViewType> availableAttachments)
        {
            // The object is threaded through GetResult calls: with providers A and B in one
            // qualifying container the return is B.GetResult(A.GetResult(obj)). If no entry
            // qualifies, obj comes back unchanged.
            TBaseType result = obj;
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer;
            //Finalize attachments
            foreach (var availAttachment in availableAttachments)
            {
                // Only entries flagged IsCreateAttachment whose ExtensionInfo has
                // BindResultToDataModel contribute; later entries in the list receive the result
                // already changed by earlier ones.
                if (availAttachment.IsCreateAttachment && availAttachment.Info.BindResultToDataModel)
                {
                    tmpFormProviderContainer = null;
                    loadedAttachments.TryGetValue(availAttachment.Identifier, out tmpFormProviderContainer);
                    if (tmpFormProviderContainer != null)
                    {
                        foreach (var attachmentObj in tmpFormProviderContainer.ExtensionInterface.GetFormProviders())
                        {
                            result = attachmentObj.Item2.GetResult(result);
                        }
                    }
                }
            }
            return result;
        }

        public List<AttachedDocument> GetAttachedDocuments(string attachmentId)
        {
            // Stays null, not an empty list, when the id is not loaded.
            List<AttachedDocument> attachedDocuments = null;
            ExtensionBase<IExtensionFormProviderContainer<TBaseType>> tmpFormProviderContainer = null;
            loadedAttachments.TryGetValue(attachmentId, out tmpFormProviderContainer);
            if (tmpFormProviderContainer != null)
            {
                attachedDocuments = tmpFormProviderContainer.ExtensionInterface.CreateCombinedAttachedDocuments();
            }
            return attachedDocuments;
        }
    }
}
