/*
 * Imports text blocks from sync data into the local repository, one record per ImportEntity call.
 * Each record is matched by its external id, its content is converted from RTF to plain text when
 * flagged, and it is then stored or deleted. PrepareProcessor empties the repository before a sync
 * when the license enables SyncLegacyTextbausteine, so the imports that follow rebuild it.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorTextbausteine : AbstractImportProcessor
    {
        private readonly ITextBausteinRepository textBausteinRepository;
        private ITextFormatConverterService textFormatConverterService;
        private IConfigurationService configurationService;

        public ImportProcessorTextbausteine(CompositionContainer container) : base(container)
        {
            textBausteinRepository = container.GetExportedValue<ITextBausteinRepository>();
            textFormatConverterService = container.GetExportedValue<ITextFormatConverterService>();
            configurationService = container.GetExportedValue<IConfigurationService>();
        }

        public TextBaustein ImportEntity(textbausteinXTType textBausteinType)
        {
            // Null input returns null without touching the repository.
            if (textBausteinType == null)
            {
                return null;
            }

            try
            {
                // The local Id of a record with the same external id is carried over; it is null
                // when none exists, as after DeleteAll in PrepareProcessor.
                var exiting = textBausteinRepository.FindByExternalId(textBausteinType.id);

                // Both content fields are converted from RTF when isrtf is set and are taken
                // unchanged otherwise.
                var entity = new TextBaustein
                {
                    Id = exiting?.Id,
                    Name = textBausteinType.name,
                    Position = textBausteinType.position,
                    Process = textBausteinType.process,
                    Content = textBausteinType.isrtf ? textFormatConverterService.ConvertTextFormatToPlainText(textBausteinType.content, TextFormatType.tftRtf) : textBausteinType.content,
                    AdditionalContent = textBausteinType.isrtf ? textFormatConverterService.ConvertTextFormatToPlainText(textBausteinType.content2, TextFormatType.tftRtf) : textBausteinType.content2,
                    Context = textBausteinType.context,
                    Edit = textBausteinType.edit,
                    ExternalId = textBausteinType.id,
                    CreatedOn = textBausteinType.createdOn,
                    State = MutableState.CLEAN
                };

                // A deleted entry is removed using the same built entity, and that entity is still
                // returned to the caller.
                if (textBausteinType.deleted)
                {
                    textBausteinRepository.Delete(entity);
                }
                else
                {
                    textBausteinRepository.Store(entity);
                }

                return entity;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the method returns null as for null
                // input.
                logger.Error("Konnte Textbaustein nicht speichern", ex.Message);
            }

            return null;
        }

        public override void PrepareProcessor()
        {
            // Without the license flag the existing text blocks are kept and imports update them
            // by external id.
            if (!configurationService.GetLicenseInfo().SyncLegacyTextbausteine)
                return;
            
            textBausteinRepository.DeleteAll();
        }

        public override void FinalizeProcessor(SyncJobResult result)
        {
        }
    }
}
