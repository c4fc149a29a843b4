/*
 * Exports locally stored Probenahme records to files, choosing the LM or FM variant from the
 * global FbGlobal.Current value. The constructor resolves the matching repository, localized texts
 * and file name prefix, and fills in SyncJobInfo. DoSyncJob hands these to the base DoFileExport
 * together with a callback that writes one exported item per file. The item is wrapped in an
 * EntityContainerProbenahme and serialized with an "unifiedImportRequest" processing instruction.
 * CanRunSyncJob gates the job on configuration and the current Fachbereich.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
  public class SyncJobExportProbenahmeFile : AbstractFileExportSyncJob
  {
    private readonly ILmProbenahmeRepository lmProbenahmeRepository;
    private readonly IFmProbenahmeRepository fmProbenahmeRepository;
    private readonly string msgExportProbenahmeFile;
    private readonly string msgInfoItemName;
    private readonly string expFileNamePrefix;
    private static Logger logger = LogManager.GetCurrentClassLogger();

    public SyncJobExportProbenahmeFile(
      CompositionContainer container,
      SyncSettings settings,
      UserSettings userSettings,
      UsernameToken userToken)
      : base(container, settings, userSettings, userToken)
    {
      // Only one of the two repositories is assigned, and the other stays null. For any value
      // other than LM or FM, no branch runs, so the repositories, messages and prefix all stay
      // null and SyncJobInfo.Name is set to null.
      switch (MobileClientXT.Foundation.FbGlobal.Current)
      {
        case MobileClientXT.Foundation.FbGlobal.MobilFachbereich.LM:
          this.lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
          this.msgExportProbenahmeFile = this.I18N.Loc("SyncJob_LmProbenahmeFile", new object[0]);
          this.msgInfoItemName = this.I18N.Loc("SyncName_LmProbenahmeFile", new object[0]);
          this.expFileNamePrefix = "LM-PROBENAHME";
          break;
        case MobileClientXT.Foundation.FbGlobal.MobilFachbereich.FM:
          this.fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();
          this.msgExportProbenahmeFile = this.I18N.Loc("SyncJob_FmProbenahmeFile", new object[0]);
          this.msgInfoItemName = this.I18N.Loc("SyncName_FmProbenahmeFile", new object[0]);
          this.expFileNamePrefix = "FM-PROBENAHME";
          break;
      }
      this.SyncJobInfo.Name = this.msgInfoItemName;
      this.SyncJobInfo.SyncDescriptorType = ViewTypes.SyncDescriptorType.sttProbenahmen;
      this.SyncJobInfo.IconFileName = "probe_send.png";
      this.ExecutionOrder = 2;
    }

    public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
    {
      // FbGlobal.Current is read again here, so it must still equal the value seen in the
      // constructor; otherwise the branch would pass the repository field that was never assigned
      // (null).
      switch (MobileClientXT.Foundation.FbGlobal.Current)
      {
        case MobileClientXT.Foundation.FbGlobal.MobilFachbereich.LM:
          // The callback receives the meta block and the converted payload from the export
          // processor, plus the target file name. The payload is placed in a one-element list, and
          // the "as" cast puts null in that list if the payload is not an importDataRequestType.
          return this.DoFileExport<LmProbenahme>(new ExportProcessorProbenahme(this.container), b, this.lmProbenahmeRepository, new Action<Tuple<metaType, object>, string>((result, filename) =>
          {
            EntityContainerProbenahme entityContainer = new EntityContainerProbenahme();
            entityContainer.meta = result.Item1;
            entityContainer.probenahmeLmInstance = new List<importDataRequestType>() { result.Item2 as importDataRequestType };
            AdvancedSerializationService<EntityContainerProbenahme>.SaveToFile(filename, entityContainer, new AdvancedSerializationService<EntityContainerProbenahme>.BeforeSerializationDelegate(writer =>
            {
              // Runs before the container is serialized, so the processing instruction appears
              // ahead of the entity data in the file. Its parameters come from a push invoker
              // built with a null argument.
              writer.WriteProcessingInstruction("unifiedImportRequest", this.GetImportProcessingInstructionParams(new ServiceInvokerPushProbenahmen((string) null)));
            }));
          }), this.expFileNamePrefix, this.msgExportProbenahmeFile);
        case MobileClientXT.Foundation.FbGlobal.MobilFachbereich.FM:
          return this.DoFileExport<FmProbenahme>(new ExportProcessorProbenahme(this.container), b, this.fmProbenahmeRepository, new Action<Tuple<metaType, object>, string>((result, filename) =>
          {
            EntityContainerProbenahme entityContainer = new EntityContainerProbenahme();
            entityContainer.meta = result.Item1;
            // Same as the LM branch, but fills probenahmeFmInstance, and the cast target is
            // importFMDataRequestType.
            entityContainer.probenahmeFmInstance = new List<importFMDataRequestType>() { result.Item2 as importFMDataRequestType };
            AdvancedSerializationService<EntityContainerProbenahme>.SaveToFile(filename, entityContainer, new AdvancedSerializationService<EntityContainerProbenahme>.BeforeSerializationDelegate(writer =>
            {
              writer.WriteProcessingInstruction("unifiedImportRequest", this.GetImportProcessingInstructionParams(new ServiceInvokerPushProbenahmen((string) null)));
            }));
          }), this.expFileNamePrefix, this.msgExportProbenahmeFile);
        // Reached for any Fachbereich other than LM or FM, and returns a fatal result instead of
        // throwing.
        default:
          return new FatalErrorSyncJobResult()
          {
            CustomFaultMessage = "Service not Available (20140526092643)"
          };
      }
    }

    public override bool CanRunSyncJob(
      IConfigurationService configurationService,
      MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
    {
      // Only Fbg is excluded here. Any other value that is neither LM nor FM passes this check and
      // then falls into the fatal default branch of DoSyncJob.
      return configurationService.IsProbenahmeEnabled() && currentFachbereich != MobileClientXT.Foundation.FbGlobal.MobilFachbereich.Fbg;
    }
  }
}
