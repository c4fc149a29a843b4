/*
 * Declares the state and extension points of a generic base controller that documents a record of
 * type TKontrolleBase, which must derive from KontrolleBase and have a parameterless constructor.
 * The fields group DelegateCommand instances, view models, repositories and services by
 * documentation area. The readonly ones can only be assigned in a constructor or initializer,
 * while the others can be replaced at any time. The virtual hooks by default return null, an empty
 * list or true, or do nothing, so a derived controller overrides only what it needs; every
 * concrete subclass must implement the abstract members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.Controllers.SelectPicturesControllers;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices;
using MobileClientXT.UI.Shared;
using System.Waf.Applications;
using MobileClientXT.ExtensionInterface;
using NLog;
using MobileClientXT.Domain.Reports;
using MobileClientXT.UI.Shared.Services;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
        #region Felder - Prozessorientierte...

        #region KKP

        /// <summary>
        /// These KKP command fields are not readonly, so they stay null until something assigns
        /// them, and code that reads them before then gets null.
        /// </summary>
        private DelegateCommand addKennzeichnungsKontrollPositionCommand;
        private DelegateCommand addFromProbenahmenCommand;
        private DelegateCommand addFromSortimentCommand;
        private DelegateCommand deleteKennzeichnungsKontrollPositionCommand;
        private DelegateCommand setKkpKontrolliertCommand;
        private DelegateCommand copyPasteCommand;

        /// <summary>
        /// This is protected, unlike the private KKP commands above, so derived controllers can
        /// assign or invoke it directly.
        /// </summary>
        protected DelegateCommand DocumentKennzeichnungsKontrolleCommand;

        protected DocumentKennzeichnungsKontrolleBaseViewModel documentKennzeichnungsKontrolleViewModel;
        #endregion

        #region Anhänge
        /// <summary>
        /// Readonly factories are fixed once the constructor has run, so every picture or file
        /// selection made by this controller goes through the same factory instance.
        /// </summary>
        private readonly SelectPicturesControllerFactory selectPicturesControllerFactory;
        private readonly SelectFilesControllerFactory selectFilesControllerFactory;

        /// <summary>
        /// Readonly as well: these two commands must be created in a constructor and cannot be
        /// swapped later.
        /// </summary>
        private readonly DelegateCommand selectPicturesCommand;
        private readonly DelegateCommand selectFilesCommand;
        #endregion

        #region misc contexts
        /// <summary>
        /// Protected readonly dependencies let subclasses query these repositories and services but
        /// not replace them after construction.
        /// </summary>
        protected readonly ICatalogEntryRepository catalogEntryRepository;
        protected readonly IBetriebRepository betriebRepository;
        protected readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
        protected readonly IBetriebsPersonalRepository betriebsPersonalRepository;
        protected readonly ITerminRepository terminRepository;
        protected readonly IConfigurationService configurationService;
        protected readonly IBetriebsBesuchService betriebsBesuchService;

        protected readonly IAttachedDocumentRepository attachedDocumentRepository;

        /// <summary>
        /// The available-attachment and checklist lists are mutable references and may be null
        /// until they are filled.
        /// </summary>
        protected List<BindingInfo> bindingInfos;
        protected List<AvailableAttachmentViewType> availableAttachments;
        protected List<AvailableChecklistDefinitionViewType> availableChecklists;

        /// <summary>
        /// Each string key maps to a pair of strings, and the key comparison is the default
        /// case-sensitive ordinal one. Calling Add with a key that already exists throws, while
        /// assigning through the indexer overwrites the existing entry.
        /// </summary>
        protected Dictionary<string, Tuple<string, string>> viewModelErrors;
        protected DocumentKontrolleBaseViewModel DocumentKontrolleBaseViewModel;
        protected Betrieb CurrentBetrieb;


        #endregion

        #region Kontrollpunkte

        /// <summary>
        /// Kept privately so that only this class reads or changes which KontrollBereichViewType
        /// was handled last.
        /// </summary>
        private KontrollBereichViewType lastKontrollBereich;

        private DelegateCommand deleteKontrollBereichCommand;
        private DelegateCommand deleteKontrollPunktCommand;
        private DelegateCommand addKontrollPunktCommand;
        private DelegateCommand addPicture2KontrollPunktCommand;
        private DelegateCommand setKontrollBereichKontrolliertCommand;
        private DelegateCommand setKontrollPunktKontrolliertCommand;
        private DelegateCommand startKontrollPunkteAssistentCommand;
        private DelegateCommand startKontrollPunkteAssistentTop10Command;
        private DelegateCommand filterKontrollBereicheCommand;
        private DelegateCommand copySelectedKontrollPunkteCommand;
        private DelegateCommand setAllKontrollBereicheKontrolliertCommand;

        /// <summary>
        /// The prefill commands sit beside AllowKontrollPunktForPrefill, which decides per
        /// KontrollPunktBase whether that point is eligible.
        /// </summary>
        private DelegateCommand showSelectKontrollePrefillVerstoesseCommand;
        private DelegateCommand prefillVerstoesseCommand;

        private KontrollPunktAssistentController kontrollPunktAssistentController;
        protected DocumentKontrolleBasePunktViewModel DocumentKontrolleBasePunktViewModel;

        protected DelegateCommand documentKontrollPunkteCommand;

        #endregion



        #region weitere Felder
        /// <summary>
        /// Both flags start as false until something sets them.
        /// </summary>
        private bool isNewProcess;
        private bool blockEntry;
        #endregion

        #region Termine

        private DelegateCommand documentTermineCommand;
        protected DocumentAbgeschlosseneTermineViewModel DocumentAbgeschlosseneTermineViewModel;

        #endregion

        #region Allgemeine Kontrolldaten

        protected DocumentKontrolleBaseDatenAViewModel DocumentKontrolleBaseDatenAViewModel;
        protected DocumentKontrolleBaseDatenBViewModel DocumentKontrolleBaseDatenBViewModel;
        private DelegateCommand documentAllgemeineKontrolldatenCommand;
        private DelegateCommand documentAllgemeineKontrolldaten2Command;
        /// <summary>
        /// These lock flags also default to false, so neither date counts as locked until one is
        /// explicitly set.
        /// </summary>
        private bool lockNachkontrolleDate;
        private bool lockWiedervorlageDate;
        #endregion

        #region Massnahmen

        private DelegateCommand documentMassnahmenCommand;
        private DelegateCommand addMassnahmeCommand;
        private DelegateCommand deleteMassnahmeCommand;
        private DelegateCommand addMassnahmeZuordnungCommand;
        private DelegateCommand deleteMassnahmeZuordnungCommand;
        private DelegateCommand deleteMassnahmePersonalCommand;
        private DelegateCommand deleteMassnahmeStatusCommand;

        protected DocumentMassnahmenViewModel DocumentMassnahmenViewModel;
        #endregion

        #region Auswertungen und Archiv
        protected DocumentKontrolleAttachmentViewModel DocumentKontrolleAttachmentViewModel;
        protected DocumentFrameViewModel DocumentFrameViewModel;

        private DelegateCommand showAttachmentsCommand;
        #endregion

        #region Auswertungen & Archiv
        private PrintPreviewKontrolleViewModel printPreviewKontrolleViewModel;
        private DocumentPrintViewModel documentPrintViewModel;
        /// <summary>
        /// The settings value maps a string key to a list of ReportInfoTag entries, so each key can
        /// carry several tags.
        /// </summary>
        private SettingsHelper<Dictionary<String, List<ReportInfoTag>>> printPreviewSettings;
        private DelegateCommand printPreviewKontrolleCommand;
        private DelegateCommand openReportSettingsCommand;
        private DelegateCommand acceptReportSettingsCommand;
        private DelegateCommand sortUpVerstossCommand;
        private DelegateCommand sortDownVerstossCommand;
        private DelegateCommand sortVerstossComand;
        /// <summary>
        /// Four separate report lists are held, and each may be null until it is assigned.
        /// </summary>
        private List<ReportViewType> allAvailableReports;

        private List<ReportViewType> availableChecklistReports;
        private List<ReportViewType> availableAttachmentReports;
        private List<ReportViewType> mobilReports;               
        #endregion

        #region weitere Fields
        private bool isNewInstance;
        protected DocumentKontrolleBaseChecklistViewModel DocumentKontrolleBaseChecklistViewModel;

        private DelegateCommand documentChecklistsCommand;
        private DelegateCommand setChecklistDefaultsCommand;
        private DelegateCommand addPicture2ChecklistPunktCommand;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, and calling
        /// RunWorkerAsync again while it is still busy throws InvalidOperationException.
        /// </summary>
        private BackgroundWorker checklistLoader;
        private IChecklistDefinitionRepository checklistDefinitionRepository;
        /// <summary>
        /// Defaults to false until the checklist work is started.
        /// </summary>
        private bool checklistStarted;

        private DelegateCommand documentRiskChecklistCommand;
        private RiskAssmentModelBinder riskAssmentModelBinder;
        protected RiskChecklistViewModel RiskChecklistViewModel;

        #endregion

        #region needs to be implemented
        /// <summary>
        /// Returns null by default, so any caller must handle a missing view model when a subclass
        /// does not override this.
        /// </summary>
        protected virtual DocumentKennzeichnungsKontrolleBaseViewModel ProvideKennzeichnungsKontrolleBaseViewModel() { return null; }

        /// <summary>
        /// The default ignores copySource and returns null, which means no clone is produced unless
        /// a subclass overrides it.
        /// </summary>
        protected virtual KennzeichnungsKontrollPositionBaseViewType CloneKennzeichnungsKontrollPositionBaseViewType(KennzeichnungsKontrollPositionBaseViewType copySource) { return null; }

        protected virtual KennzeichnungsKontrollPositionBaseViewType ProvideKennzeichnungsKontrollPosViewType() { return null; }

        /// <summary>
        /// The default returns a new empty list rather than null, so enumerating the result is
        /// always safe and simply yields nothing.
        /// </summary>
        protected virtual IEnumerable<ProbenahmeBase> ProvideCorrespondingKkpProben() { return new List<ProbenahmeBase>(); }

        /// <summary>
        /// The default and its sortiment counterpart do nothing, so the add-from-Probenahme and
        /// add-from-Sortiment paths have no effect until they are overridden.
        /// </summary>
        protected virtual void AddKennzeichnungsKontrollPositionBasedOnProbenahme(ProbenahmeBase Probenahme) { }

        protected virtual void AddKennzeichnungsKontrollPositonBasedOnSortiment(SortimentsPositionBase sortimentsPosition) { }

        protected virtual void ResetKkpArt(KennzeichnungsKontrollPositionBaseViewType current) { }

        /// <summary>
        /// Abstract, so every concrete controller must say how a new TKontrolleBase is created for
        /// a Betrieb.
        /// </summary>
        public abstract TKontrolleBase New(Betrieb betrieb);

        public abstract void SetupBasisDatenAViewModel();

        public abstract void SetupBasisDatenBViewModel();

        /// <summary>
        /// Empty by default, unlike the abstract BasisDaten setups, so subclasses without
        /// Kontrollpunkte or checklists can leave these unimplemented.
        /// </summary>
        public virtual void SetupKontrollpunkteViewModel() { }

        public virtual void SetupChecklistsViewModel() { }

        public abstract void PreprocessViewModels();

        /// <summary>
        /// The default returns null, so neither the instance list nor the string-keyed lookup
        /// function exists. Callers must check for null before they read Item1 or Item2.
        /// </summary>
        public virtual Tuple<List<TKontrolleBase>, Func<string, TKontrolleBase>> ProvideLastValidInstances(Betrieb betrieb) { return null; }
        #endregion

        #endregion #Felder

        #region IAttachmentControllerBaseFuctions
        /// <summary>
        /// Each call returns a new empty list, so callers can change the result without affecting
        /// any other caller.
        /// </summary>
        public virtual List<MobileClientXT.Applications.ViewTypes.AvailableAttachmentViewType> GetAvailableAttachments() { return new List<MobileClientXT.Applications.ViewTypes.AvailableAttachmentViewType>(); }

        /// <summary>
        /// Abstract, so each subclass defines how the attachment list is written back into the
        /// kontrolle that is returned.
        /// </summary>
        public abstract TKontrolleBase BindAttachmentResult(TKontrolleBase kontrolle, List<MobileClientXT.Applications.ViewTypes.AvailableAttachmentViewType> availableAttachmentList);

        public abstract int GetAttachementPageCount(string attachmentId);

        /// <summary>
        /// Returns null by default, which means there is no view for any page or attachment id
        /// unless this is overridden.
        /// </summary>
        public virtual object GetAttachementView(int pageno, string attachmentId) { return null; }

        public virtual void SetAttachmentValues(TKontrolleBase kontrolle, string attachmentId) { }

        public virtual void SetAttachmentAccount(Account account, string attachmentId) { }

        public virtual void InvokeExitActionsForAttachment(int pageno, string attachmentId) { }

        /// <summary>
        /// The default returns a new empty list for every attachmentId, never null.
        /// </summary>
        public virtual List<AttachedDocument> GetAttachedDocumentsForAttachment(string attachmentId) { return new List<AttachedDocument>(); }
        #endregion

        #region IReportControllerBaseFuctions

        /// <summary>
        /// Abstract, so every concrete controller must supply its own list of ReportViewType
        /// entries.
        /// </summary>
        public abstract List<ReportViewType> ProvideReportInfo();

        #endregion

        #region implementiert IDocumentationControllerBaseFuctions<KontrolleBase>

        /// <summary>
        /// Returns true for every kp by default, so no Kontrollpunkt is excluded from prefill
        /// unless a subclass narrows this.
        /// </summary>
        public virtual bool AllowKontrollPunktForPrefill(KontrollPunktBase kp) { return true; }

        #endregion
    }
}
