/*
 * Turns one imported dokumentType into a stored AttachedFile record plus its content. ImportEntity
 * first deletes any record with the same trimmed id. It then either stops for deleted or invalid
 * documents, or it normalises the file name, unpacks zipped content, maps the document type, and
 * stores the record and content through the attached-file repository. PrepareProcessor and
 * FinalizeProcessor do nothing here.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorAttachedFiles : AbstractImportProcessor
    {
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly IConfigurationService configurationService;

        public ImportProcessorAttachedFiles(CompositionContainer container)
            : base(container)
        {
            configurationService = container.GetExportedValue<IConfigurationService>();
            attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
        }

        public void ImportEntity(dokumentType dokument)
        {
            if (dokument == null || string.IsNullOrEmpty(dokument.id)) return;

            // Deletes by the trimmed id, matching the id the record is stored under below.
            attachedFileRepository.DeleteById(dokument.id.Trim());

            // Because the delete runs first, a deleted document, or one rejected by the checks
            // below, leaves no record under its id.
            if (dokument.deleted) return;

            if (dokument.mimetype == null)
            {
                logger.Error("Das Dokument '{0}' kann nicht ohne Mimetype angelegt werden", dokument.filename);
                return;
            }
            // The owner id is required for every document type, although it is passed to Store
            // only for ANDIM documents.
            if (string.IsNullOrEmpty(dokument.taetigkeitId))
            {
                logger.Error("Das Dokument '{0}' kann nicht ohne Owner angelegt werden", dokument.filename);
                return;
            }
            if (string.IsNullOrEmpty(dokument.filename))
            {
                logger.Error("Das Dokument '{0}'(ID) kann nicht ohne Dateiname angelegt werden", dokument.id);
                return;
            }

            byte[] content = null;

            AttachedFile attachedFile = new AttachedFile
                {
                    Id = dokument.id.Trim(),
                    FileName = dokument.filename,
                    Remark = dokument.bez,
                    State = MutableState.SYNCHRONIZED,
                    TemporaryState = AttachedFileTemporaryState.afNormal
                };
            // Keeps only the part after the last directory separator of the running platform.
            if (dokument.filename.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                attachedFile.FileName = dokument.filename.Substring(dokument.filename.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }
            var startIndex = 0;
            int endIndex = attachedFile.FileName.Length;
            // Strips one leading "[" and one trailing "]" if present, so "[Plan]" becomes "Plan".
            if (attachedFile.FileName.StartsWith("["))
            {
                startIndex = 1;
            }
            if(attachedFile.FileName.EndsWith("]"))
            {
                endIndex--;
            }
            attachedFile.FileName = attachedFile.FileName.Substring(startIndex, endIndex - startIndex);
            var filetype = "." + dokument.filetype;
            // Appends the extension unless it is already there, ignoring case: "Plan" with
            // filetype pdf becomes "Plan.pdf", while "Report.PDF" stays unchanged.
            if (!attachedFile.FileName.ToLower().EndsWith(filetype.ToLower()))
            {

                attachedFile.FileName += filetype;
            }


            // For zip content only the first archive entry is read and stored; an archive without
            // entries stores null content.
            if (dokument.mimetype.Equals("application/zip", StringComparison.InvariantCultureIgnoreCase))
            {
                var entries = CommonUtils.LoadEntriesFromZip(new MemoryStream(dokument.content), null);
                content = entries.Any() ? CommonUtils.ReadFully(entries.FirstOrDefault().Item2, 0) : null;
            }
            else
            {
                content = dokument.content;
            }
            // Stays null for every type except ANDIM, where the document is attached to its
            // taetigkeitId.
            string ownerId = null;
            switch (dokument.documenttype)
            {
                case optionDocumentType.File:
                    attachedFile.FileType = AttachedFileType.afGeneric;
                    break;
                case optionDocumentType.PDF:
                    attachedFile.FileType = AttachedFileType.Pdf;
                    break;
                case optionDocumentType.Image:
                    attachedFile.FileType = AttachedFileType.afImage;
                    break;
                case optionDocumentType.Video:
                    attachedFile.FileType = AttachedFileType.Videos;
                    break;
                case optionDocumentType.ANDIM:
                    attachedFile.FileType = AttachedFileType.Andim;
                    ownerId = dokument.taetigkeitId;
                    break;
                // Unknown document types are not stored, but the earlier delete has still taken
                // effect.
                default:
                    return;
            }
            // The record is stored before its content, which is then written against that record.
            attachedFileRepository.Store(attachedFile, ownerId);
            attachedFileRepository.StoreContentOfAttachedFile(content, attachedFile);

        }

        public override void PrepareProcessor()
        {
                
        }

        public override void FinalizeProcessor(SyncJobResult result)
        {

        }
    }
}
