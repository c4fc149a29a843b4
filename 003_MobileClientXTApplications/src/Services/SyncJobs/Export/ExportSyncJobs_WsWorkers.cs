/*
 * Defines the export sync jobs that send locally stored records to a web service or into XML
 * files, plus one job that pushes client statistics. Each constructor sets the job's display name,
 * descriptor type, icon and ExecutionOrder on SyncJobInfo, and CanRunSyncJob decides from
 * configuration and the current area whether the job takes part. DoSyncJob then hands a
 * repository, an export processor and either a push service invoker or a file-writing callback to
 * the base class's DoWebServiceExport or DoFileExport. The Kontrolle jobs and the file-based risk
 * assessment job read FbGlobal.Current both at construction and at run time, so the repository and
 * prefix chosen in the constructor fit only if the area has not changed since.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.RemoteServices.PushServices;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Export {
    #region ClientStatistics

    /// <summary>
    /// Pushes one statistics payload built from the user settings, with no record repository and no
    /// per-record loop.
    /// </summary>
    public class SyncJobExportClientStatisticsWs : AbstractWsExportSyncJob {
        /// <summary>
        /// Built once in the constructor and reused on every run of this job instance.
        /// </summary>
        private readonly ExportProcessorClientStatistics exportProcessorClientStatistics;

        public SyncJobExportClientStatisticsWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken) {

            this.exportProcessorClientStatistics = new ExportProcessorClientStatistics(container);
            // The name is a fixed string here, while the other jobs in this file take their names
            // from localized resources.
            SyncJobInfo.Name = "ClientStatisticsWS";
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttStatistics;
   
            // The jobs in this file use ExecutionOrder values 3, 4, 5, 6 and 100, which ranks them
            // against each other; the scheduler that reads the value decides the direction.
            ExecutionOrder = 100;
        }

        /// <summary>
        /// Reports success whenever PushDataToWs returns; an exception from the push leaves this
        /// method without any result object.
        /// </summary>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync) {
            ServiceInvokerPushClientStatistics serviceInvoker = new ServiceInvokerPushClientStatistics(settings.ServerAddress);
            // No transferable is passed, so the processor builds its request values from the user
            // settings alone.
            serviceInvoker.PushDataToWs(settings, userToken, this.exportProcessorClientStatistics.BuildRequestValuesForTransferable(null, this.userSettings));
            return new WsSyncJobResult() {
                IsSuccessful = true
            };
        }

        /// <summary>
        /// Returns true regardless of configuration or area, so this job is always eligible.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich) {
            return true;
        }
    }
    
    #endregion ClientStatistics

    #region RiskAssessmentResult

    /// <summary>
    /// Sends risk assessment results to the web service one record at a time through the shared
    /// DoWebServiceExport loop in the base class.
    /// </summary>
    public class SyncJobExportRiskAssessmentResultWs : AbstractWsExportSyncJob {
        private readonly static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly string msgExportRiskassessmentResultWS;
        public SyncJobExportRiskAssessmentResultWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken) {
            // Passed to DoWebServiceExport as the progress text for this export.
            this.msgExportRiskassessmentResultWS = this.I18N.Loc("SyncJob_RisikobeurteilungWS");
            SyncJobInfo.Name = this.I18N.Loc("SyncName_RisikobeurteilungWS");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttRiskAssessments;
            SyncJobInfo.IconFileName = "risikobeurteilung_send.png";

            ExecutionOrder = 6;
        }

        /// <summary>
        /// The processor, repository and invoker are created fresh on each run, and the invoker
        /// uses the server address from the current settings.
        /// </summary>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync) {
            ExportProcessorRiskAssessmentResult exportProcessor = new ExportProcessorRiskAssessmentResult(this.container);
            IRiskAssessmentRepository repo = this.container.GetExportedValue<IRiskAssessmentRepository>();
            ServiceInvokerPushRiskAssessmentResult serviceInvoker = new ServiceInvokerPushRiskAssessmentResult(this.settings.ServerAddress);

            // No follow-up action is needed after a risk assessment result is sent, so a null
            // handler is passed.
            Action<Transferable> successfullExportHandler = null;

            return DoWebServiceExport<RiskAssessmentResult>(exportProcessor, b, repo, serviceInvoker, msgExportRiskassessmentResultWS, successfullExportHandler);
        }

        /// <summary>
        /// Requires the risk assessment feature to be enabled and the area passed in to be LM or
        /// FM; TAM and other areas never run this job.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich) {
            return configurationService.IsRisikoBeurteilungEnabled() && (currentFachbereich == FbGlobal.MobilFachbereich.LM || currentFachbereich == FbGlobal.MobilFachbereich.FM);
        }
    }

    #endregion RiskAssessmentResult
    #region Kontrollen Export

    /// <summary>
    /// Sends Kontrolle records to the web service; which of the LM, FM or TAM record types is
    /// exported depends on FbGlobal.Current.
    /// </summary>
    public class SyncJobExportKontrolleWs : AbstractWsExportSyncJob {
        private readonly static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// At most one of the three Kontrolle repositories is set, the one for the area current at
        /// construction; the other two stay null.
        /// </summary>
        private readonly ILmKontrolleRepository lmKontrolleRepository;
        private readonly IFmKontrolleRepository fmKontrolleRepository;
        private readonly ITamKontrolleRepository tamKontrolleRepository;
        /// <summary>
        /// Shared by all three areas; the post-export handlers use it to find the Massnahme records
        /// that belong to a Kontrolle.
        /// </summary>
        private readonly IMassnahmeRepository massnahmeRepository;
        private readonly string msgExportKontrolleWS;
        private readonly string msgInfoName;

        public SyncJobExportKontrolleWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken) {
            this.massnahmeRepository = container.GetExportedValue<IMassnahmeRepository>();

            // For an area other than LM, FM or TAM no case matches, so no repository or handler is
            // set and both message fields stay null.
            switch (FbGlobal.Current) {
                case FbGlobal.MobilFachbereich.LM:
                    this.lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
                    // Once a record has been sent, this handler marks its follow-up actions, stored
                    // under ltLmKontrolle, as completed. The FM and TAM branches do the same with
                    // ltFmKontrolle and ltTamKontrolle.
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedLmKontrolle;
                    msgExportKontrolleWS = this.I18N.Loc("SyncJob_LmKontrolleWS");
                    msgInfoName = this.I18N.Loc("SyncName_LmKontrolleWS");
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    this.fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedFmKontrolle;
                    msgExportKontrolleWS = this.I18N.Loc("SyncJob_FmKontrolleWS");
                    msgInfoName = this.I18N.Loc("SyncName_FmKontrolleWS");
                    break;
                case FbGlobal.MobilFachbereich.TAM:
                    this.tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedTamKontrolle;
                    msgExportKontrolleWS = this.I18N.Loc("SyncJob_TamKontrolleWS");
                    msgInfoName = this.I18N.Loc("SyncName_TamKontrolleWS");
                    break;
            }

            // Null when the constructor's switch matched no area.
            SyncJobInfo.Name = this.msgInfoName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttKontrollen;
            SyncJobInfo.IconFileName = "kontrolle_send.png";

            ExecutionOrder = 5;
        }

        /// <summary>
        /// Switches on FbGlobal.Current again and uses the repository field picked in the
        /// constructor; if the area changed in between, that field is null for the new area.
        /// </summary>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync) {
            ExportProcessorKontrolle exportProcessorKontrolle;            

            // All three branches use the same processor and invoker types; only the generic record
            // type and the repository differ.
            switch (FbGlobal.Current) {
                case FbGlobal.MobilFachbereich.LM:
                    exportProcessorKontrolle = new ExportProcessorKontrolle(this.container);
                    // The final handler argument is null here; the handler set in the constructor
                    // is held in TransferableSuccessfullExportedHandler.
                    return DoWebServiceExport<LmKontrolle>(exportProcessorKontrolle, b, this.lmKontrolleRepository, new ServiceInvokerPushKontrolle(this.settings.ServerAddress), msgExportKontrolleWS, null);
                case FbGlobal.MobilFachbereich.FM:
                    exportProcessorKontrolle = new ExportProcessorKontrolle(this.container);
                    return DoWebServiceExport<FmKontrolle>(exportProcessorKontrolle, b, this.fmKontrolleRepository, new ServiceInvokerPushKontrolle(this.settings.ServerAddress), msgExportKontrolleWS, null);
                case FbGlobal.MobilFachbereich.TAM:
                    exportProcessorKontrolle = new ExportProcessorKontrolle(this.container);
                    return DoWebServiceExport<TamKontrolle>(exportProcessorKontrolle, b, this.tamKontrolleRepository, new ServiceInvokerPushKontrolle(this.settings.ServerAddress), msgExportKontrolleWS, null);
                // For an unknown area the job returns a fault result with a custom message instead
                // of exporting anything.
                default:
                    return new WsSyncJobResult() {
                        CustomFaultMessage = "Service not available (20140523150423)"
                    };
            }
        }

        /// <summary>
        /// Unlike the risk assessment jobs, this one does not check the area, so an unmatched area
        /// falls through to the fault result in DoSyncJob.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich) {
            return configurationService.IsKontrolleEnabled();
        }

        /// <summary>
        /// Casts the exported record to KontrolleBase and sets every Massnahme listed for it under
        /// the LM activity type to TRANSMITTED.
        /// </summary>
        private void processTransmittedLmKontrolle(Transferable transferable) {
            // A transferable that is not a KontrolleBase becomes null through the as cast before
            // it reaches ListByKontrolle.
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltLmKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }

        private void processTransmittedFmKontrolle(Transferable transferable) {
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltFmKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }

        private void processTransmittedTamKontrolle(Transferable transferable) {
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltTamKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }
    }

    /// <summary>
    /// Writes Kontrolle records to XML files instead of sending them, with the same per-area
    /// selection of repository and Massnahme handler as the web service job.
    /// </summary>
    public class SyncJobExportKontrolleFile : AbstractFileExportSyncJob {
        private readonly static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly ILmKontrolleRepository lmKontrolleRepository;
        private readonly IFmKontrolleRepository fmKontrolleRepository;
        private readonly ITamKontrolleRepository tamKontrolleRepository;
        private readonly IMassnahmeRepository massnahmeRepository;
        private readonly string msgExportKontrolleFile;
        private readonly string msgInfoItemName;
        /// <summary>
        /// Passed to DoFileExport; gives each area's export files their own prefix, for example
        /// LM-KONTROLLE when the area is LM.
        /// </summary>
        private readonly string expFileNamePrefix;

        public SyncJobExportKontrolleFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken) {

            this.massnahmeRepository = container.GetExportedValue<IMassnahmeRepository>();

            // As in the web service job, an unmatched area leaves the repository, messages and
            // file prefix all null.
            switch (FbGlobal.Current) {
                case FbGlobal.MobilFachbereich.LM:
                    this.lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedLmKontrolle;

                    msgExportKontrolleFile = this.I18N.Loc("SyncJob_LmKontrolleFile");
                    msgInfoItemName = this.I18N.Loc("SyncName_LmKontrolleFile");
                    expFileNamePrefix = "LM-KONTROLLE";
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    this.fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedFmKontrolle;

                    msgExportKontrolleFile = this.I18N.Loc("SyncJob_FmKontrolleFile");
                    msgInfoItemName = this.I18N.Loc("SyncName_FmKontrolleFile");
                    expFileNamePrefix = "FM-KONTROLLE";
                    break;
                case FbGlobal.MobilFachbereich.TAM:
                    this.tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
                    this.TransferableSuccessfullExportedHandler = this.processTransmittedTamKontrolle;

                    msgExportKontrolleFile = this.I18N.Loc("SyncJob_TamKontrolleFile");
                    msgInfoItemName = this.I18N.Loc("SyncName_TamKontrolleFile");
                    expFileNamePrefix = "TAM-KONTROLLE";
                    break;
            }

            SyncJobInfo.Name = this.msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttKontrollen;
            SyncJobInfo.IconFileName = "kontrolle_send.png";

            // ExecutionOrder 3 differs from the web service Kontrolle job's 5, so the two
            // Kontrolle exports hold different places in the job order.
            ExecutionOrder = 3;
        }

        /// <summary>
        /// Each branch passes DoFileExport a callback that receives the processor's result tuple
        /// and a target file name and writes that pair as XML.
        /// </summary>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync) {

            switch (FbGlobal.Current) {
                case FbGlobal.MobilFachbereich.LM:
                    // The callback wraps the metadata from Item1 and the Kontrolle payload from
                    // Item2 in an EntityContainerKontrolle before saving it.
                    return DoFileExport<LmKontrolle>(new ExportProcessorKontrolle(container), b, this.lmKontrolleRepository, (result, filename) => {
                        var xmlSavePath = filename;
                        var saveObject = new EntityContainerKontrolle { meta = result.Item1, kontrolleInstance = result.Item2 as kontrolleType };
                        // The processing instruction named unifiedImportRequest carries parameters
                        // taken from a push invoker built with a null address, so the file records
                        // which import request it matches without contacting a server.
                        AdvancedSerializationService<EntityContainerKontrolle>.SaveToFile(xmlSavePath, saveObject,
                            writer => writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushKontrolle(null))));
                    } , expFileNamePrefix, msgExportKontrolleFile);
                case FbGlobal.MobilFachbereich.FM:
                    return DoFileExport<FmKontrolle>(new ExportProcessorKontrolle(container), b, this.fmKontrolleRepository, (result, filename) => {
                        var xmlSavePath = filename;
                        // FM uses the kontrolleFmInstance slot and the kontrolleFMType payload
                        // type; if Item2 is another type, the as cast stores null in that slot.
                        var saveObject = new EntityContainerKontrolle { meta = result.Item1, kontrolleFmInstance = result.Item2 as kontrolleFMType };
                        AdvancedSerializationService<EntityContainerKontrolle>.SaveToFile(xmlSavePath, saveObject,
                            writer => writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushKontrolle(null))));
                    }, expFileNamePrefix, msgExportKontrolleFile);
                case FbGlobal.MobilFachbereich.TAM:
                    return DoFileExport<TamKontrolle>(new ExportProcessorKontrolle(container), b, this.tamKontrolleRepository, (result, filename) => {
                        var xmlSavePath = filename;
                        // TAM fills the same kontrolleInstance slot with a kontrolleType payload,
                        // as LM does.
                        var saveObject = new EntityContainerKontrolle { meta = result.Item1, kontrolleInstance = result.Item2 as kontrolleType };
                        AdvancedSerializationService<EntityContainerKontrolle>.SaveToFile(xmlSavePath, saveObject,
                            writer => writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushKontrolle(null))));
                    }, expFileNamePrefix, msgExportKontrolleFile);
                // Returns a web service result type even though this is a file job, with a custom
                // fault message.
                default:
                    return new WsSyncJobResult() {
                        CustomFaultMessage = "Service not available (20140523163659)"
                    };
            }
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich) {
            return configurationService.IsKontrolleEnabled();
        }

        /// <summary>
        /// Same marking as in the web service job: every Massnahme linked to the exported Kontrolle
        /// under the LM activity type becomes TRANSMITTED once its file has been written.
        /// </summary>
        private void processTransmittedLmKontrolle(Transferable transferable) {
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltLmKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }

        private void processTransmittedFmKontrolle(Transferable transferable) {
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltFmKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }

        private void processTransmittedTamKontrolle(Transferable transferable) {
            foreach (var massnahme in this.massnahmeRepository.ListByKontrolle(transferable as KontrolleBase, TaetigkeitType.ltTamKontrolle)) {
                this.massnahmeRepository.SetState(massnahme, MutableState.TRANSMITTED);
            }
        }
    }
    
    #endregion Kontrollen Export

    #region RiskAssessmentResult Export

    /// <summary>
    /// Writes risk assessment results to XML files; like the web service variant, it runs only for
    /// the LM and FM areas.
    /// </summary>
    public class SyncJobExportRiskAssessmentResultFile : AbstractFileExportSyncJob {
        private readonly static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Built once in the constructor and reused on every run, unlike the web service job, which
        /// creates a new processor each time.
        /// </summary>
        private readonly ExportProcessorRiskAssessmentResult exportProcessor;

        private readonly string msgExportRiskassessmentResultFile;

        /// <summary>
        /// Passed to DoFileExport; set only for LM and FM and otherwise null.
        /// </summary>
        private readonly string expFileNamePrefix;
        private readonly IRiskAssessmentRepository riskAssessmentRepository;

        public SyncJobExportRiskAssessmentResultFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken) {
            this.riskAssessmentRepository = container.GetExportedValue<IRiskAssessmentRepository>();
            this.exportProcessor = new ExportProcessorRiskAssessmentResult(container);

            this.msgExportRiskassessmentResultFile = this.I18N.Loc("SyncJob_RAResultFile");
            // With no case for TAM, the prefix stays null there; CanRunSyncJob approves only LM
            // and FM, matching these two cases.
            switch (FbGlobal.Current) {
                case FbGlobal.MobilFachbereich.LM:
                    this.expFileNamePrefix = "LM-RISIKOBEURTEILUNG";
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    this.expFileNamePrefix = "FM-RISIKOBEURTEILUNG";
                    break;
            }
           
            SyncJobInfo.Name = this.I18N.Loc("SyncName_RAResultFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttRiskAssessments;
            SyncJobInfo.IconFileName = "risikobeurteilung_send.png";

            ExecutionOrder = 4;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync) {

            // The callback wraps the metadata and the risikobeurteilungType payload in an
            // EntityContainerRiskAssessmentResult and saves them to the file name DoFileExport
            // gives it.
            return DoFileExport<RiskAssessmentResult>(this.exportProcessor, b, this.riskAssessmentRepository, (result, filename) => {
                var xmlSavePath = filename;
                // If Item2 is not a risikobeurteilungType, the as cast leaves
                // risikobeurteilungInstance null in the saved container.
                var saveObject = new EntityContainerRiskAssessmentResult { meta = result.Item1, risikobeurteilungInstance = result.Item2 as risikobeurteilungType };
                AdvancedSerializationService<EntityContainerRiskAssessmentResult>.SaveToFile(xmlSavePath, saveObject,
                    writer => writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushRiskAssessmentResult(null))));

            } , this.expFileNamePrefix, this.msgExportRiskassessmentResultFile);
        }

        /// <summary>
        /// Same gate as the web service variant: the feature must be enabled and the area passed in
        /// must be LM or FM.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich) {
            return configurationService.IsRisikoBeurteilungEnabled() && (currentFachbereich == FbGlobal.MobilFachbereich.LM || currentFachbereich == FbGlobal.MobilFachbereich.FM);
        }
    }

    #endregion RiskAssessmentResult Export
}
