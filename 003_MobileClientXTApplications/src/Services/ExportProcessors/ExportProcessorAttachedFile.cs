/*
 * Exports a single attached file as an upload request, linked either to its parent activity or to
 * its owning establishment. The owner info is looked up across all exported basic repositories,
 * and the file bytes come from the attached-file repository. Generic files are zipped, while
 * images are sent raw. The request is paired with a header from BuildMetaType.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Repositories;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
	public class ExportProcessorAttachedFile : AbstractExportProcessor
	{
		private readonly IEnumerable<INonGenericBasicRepository> nonGenericBasicRepositories;

		private readonly IAttachedFileRepository attachedFileRepository;

		public ExportProcessorAttachedFile(CompositionContainer container)
			: base(container)
		{

			this.attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
			this.nonGenericBasicRepositories = container.GetExportedValues<INonGenericBasicRepository>();
		}

		public override Tuple<metaType, Object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
		{
			AttachedFile att = transferable as AttachedFile;
			// The owner info (Betrieb, parent activity) comes from the repository of the activity
			// that owns the file.
			att.OwnerInfo = nonGenericBasicRepositories.Select(r => r.GetTaetigkeitInfo(att.OwnerId)).FirstOrDefault(info => info != null);
			uploadDateiType uat = new uploadDateiType();
			uat.instanceID = att.Id;
			// With a parent activity, the file is filed under that activity and the descriptor
			// below says Taetigkeit. Without one, it goes under the owner ID with descriptor
			// Betrieb. The descriptor value is the owner ID in both cases.
			uat.taetigkeitId = String.IsNullOrEmpty(att.OwnerInfo.ParentTaetigkeitId) ? att.OwnerId : att.OwnerInfo.ParentTaetigkeitId;
			uat.establishmentID = att.OwnerInfo.BetriebExternalId;

			logger.Info("File: {0} (Id: {1} zu {2})", att.FileName, att.Id, uat.taetigkeitId);

			uat.document = new documentXTType();
			uat.document.bemerkung = att.Remark;
			uat.document.filename = att.FileName;
			uat.document.dokumentArt = att.DokumentArt != null ? new katalogXTType()
			{
				sid = ((CommonCatalogEntry)att.DokumentArt).ExternalId
			} : (katalogXTType)null;
			bool isAttachedToTaetigkeit = !String.IsNullOrEmpty(att.OwnerInfo.ParentTaetigkeitId);
			uat.document.deskriptor = new deskriptorType();
			uat.document.deskriptor.deskriptorArtSpecified = true;
			uat.document.deskriptor.deskriptorArt = (!isAttachedToTaetigkeit) ? optionDeskriptorArtType.Betrieb : optionDeskriptorArtType.Taetigkeit;
			uat.document.deskriptor.deskriptorWert = att.OwnerId;

			AttachedFileType fileType = att.FileType;
			switch (fileType)
			{
				// Generic files are zipped, and the extension is the file name's extension without
				// its dot: report.docx gives docx, and a name without an extension gives an empty
				// string.
				case AttachedFileType.afGeneric:
					uat.document.documenttypeSpecified = true;
					uat.document.documenttype = optionDocumentType.Sonstige;
					uat.document.mimetype = "application/zip";
					uat.document.dateiEndung = (System.IO.Path.GetExtension(att.FileName) ?? "").TrimStart('.');

					var fileBasedRepository = attachedFileRepository;
					byte[] fileContent = fileBasedRepository.LoadContentOfAttachedFile(att);
					// If loading fails, content stays null and only an error is logged, so the
					// request is still returned, just without content. A null from CompressFile
					// also leaves content null.
					if (fileContent != null)
					{
						uat.document.content = CompressFile(fileContent, att.FileName)?.Stream.ToArray();
					}
					else
					{
						logger.Error("Die Datei konnte nicht geladen werden.  20180817094050");
					}
					break;
				// Images are sent uncompressed and always labelled as JPEG.
				case AttachedFileType.afImage:
					uat.document.documenttypeSpecified = true;
					uat.document.documenttype = optionDocumentType.Infoaushang;
					uat.document.mimetype = "image/jpeg";
					uat.document.dateiEndung = "jpg";

					var memBasedRepository = attachedFileRepository;
					byte[] memFileContent = memBasedRepository.LoadContentOfAttachedFile(att);

					uat.document.content = memFileContent;
					break;
				// Any other file type aborts the export with an exception.
				default:
					throw new NotSupportedException("only afGeneric and afImage supported");
			}

			return new Tuple<metaType, object>(BuildMetaType(typeof(AttachedFile).FullName, ""), uat);
		}
	}

}
