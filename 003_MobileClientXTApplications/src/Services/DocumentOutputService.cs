/*
 * Writes attached documents and attached files to disk for three uses: saving them into the user's
 * document directory, emailing them from a cache directory, and opening them in external programs.
 * Each public entry point runs the same three writers in the same order: documents with a
 * printable instance as PDF, documents with a non-printable instance as raw content, then attached
 * files. Each writer picks a target path, either straight under a given folder or through a
 * dialog, and asks again while the path fails an access check. Each writer warns about every
 * failed write and returns only the paths it actually wrote. Save then reports how many files were
 * written, Send mails them and deletes them, and EditExternally marks them read-only and launches
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using PdfSharp.Pdf;
using WPFLocalizeExtension.Extensions;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Persistence.Repositories;


namespace MobileClientXT.Applications.Services
{
	[Export(typeof(IDocumentOutputService))]
	public class DocumentOutputService : IDocumentOutputService
	{
		/// <summary>
		/// Resource dictionary that every LocTextExtension lookup in this class resolves its keys
		/// against.
		/// </summary>
		public const string DICT = "MobileClientXT.Applications:Loc.DocumentOutputServiceRes";

		private readonly ISystemDialogService systemDialogService;
		private readonly IMessageWindowService messageWindowService;
		private readonly IConfigurationService configurationService;
		private readonly IXpsHelperService xpsHelperService;
		private readonly IAttachedFileRepository attachedFileRepository;

        public static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		#region Constructors

		/// <summary>
		/// MEF builds the service through this constructor and supplies the dialog, message,
		/// configuration, XPS and attached-file-content dependencies.
		/// </summary>
		[ImportingConstructor]
		public DocumentOutputService(ISystemDialogService systemDialogService, IMessageWindowService messageWindowService, IConfigurationService configurationService, IXpsHelperService xpsHelperService, IAttachedFileRepository attachedFileRepository)
		{
			this.systemDialogService = systemDialogService;
			this.messageWindowService = messageWindowService;
			this.configurationService = configurationService;
			this.xpsHelperService = xpsHelperService;
			this.attachedFileRepository = attachedFileRepository;
		}
		#endregion


		#region Implementation of IDocumentOutputService

		public void Save(IList<AttachedDocument> documentsToSave, IList<AttachedFile> filesToSave)
		{
			// Returns without any message only when both lists are null or empty; a single
			// non-empty list is enough to continue.
			if ((documentsToSave == null || documentsToSave.Count == 0) && (filesToSave == null || filesToSave.Count == 0))
				return;

			// First Process AttachedDocuments
			var pdfSavedFilePaths = CreatePdfsFromAttachedDocuments(documentsToSave, configurationService.GetUserSettings().DocumentDirectory);
			// A document whose instances are partly printable and partly not passes the filters of
			// both writers, so it can produce both a PDF and a raw file.
			var fileSavedFilePaths = CreateFilesFromAttachedDocuments(documentsToSave, configurationService.GetUserSettings().DocumentDirectory);

			// Then Process AttachedFiles
			var otherSavedFilePaths = CreateFilesFromAttachedFiles(filesToSave, configurationService.GetUserSettings().DocumentDirectory);

			// Check if we have stuff to save if yes continue
			if(pdfSavedFilePaths.Count + fileSavedFilePaths.Count + otherSavedFilePaths.Count == 0)
				return;


			// Show success message
			LocTextExtension message = null;
			// The three counts together pick the message; for example 2 PDFs plus 1 raw file gives
			// 3, so the plural text is shown with "3", while exactly 1 uses the singular text.
			if(pdfSavedFilePaths.Count + fileSavedFilePaths.Count + otherSavedFilePaths.Count > 1)
			{
				message = new LocTextExtension(DICT, "Save_Success_Plural") { FormatSegment1 = (pdfSavedFilePaths.Count + fileSavedFilePaths.Count + otherSavedFilePaths.Count).ToString(CultureInfo.InvariantCulture) };
			}
			else
			{
				message = new LocTextExtension(DICT, "Save_Success");
			}
			messageWindowService.ShowInfoMessage(new LocTextExtension(DICT, "Save_Title").ResolveValue(), message.ResolveValue());
		}



		public void Send(EmailSettings emailSettings, IList<AttachedDocument> documentsToSend, IList<AttachedFile> filesToSend)
		{
			// Does nothing, and shows nothing, when the licence has internet services disabled or
			// no email settings are given.
			if(!configurationService.GetLicenseInfo().InternetServicesEnabled || emailSettings == null)
				return;

			// Create temporary Filenames
			var tmpFileNames = new List<string>();
			// Passing false for allowChanges keeps the writers from opening a dialog by default;
			// one still appears if the cache path is empty or fails the access check.
			tmpFileNames.AddRange(CreatePdfsFromAttachedDocuments(documentsToSend, CommonUtils.GetEmailCacheDirectory(), false));
			tmpFileNames.AddRange(CreateFilesFromAttachedDocuments(documentsToSend, CommonUtils.GetEmailCacheDirectory(), false));
			tmpFileNames.AddRange(CreateFilesFromAttachedFiles(filesToSend, CommonUtils.GetEmailCacheDirectory(), false));

			// Send
			SendEmail(tmpFileNames, emailSettings);

			// Delete temporary files
			foreach(var t in tmpFileNames)
			{
				// SendEmail handles its own exceptions after the settings check, so this cleanup
				// also runs after a failed send; a failing delete is not caught here.
				File.Delete(t);
			}
		}



		/// <summary>
		/// Runs three separate write-and-open passes into the document cache directory; a null list
		/// just yields an empty pass because the writers return an empty list for it.
		/// </summary>
		public void EditExternally(IList<AttachedDocument> documentsToEdit, IList<AttachedFile> filesToEdit)
		{
			//Create tmp files
			var filePaths = CreatePdfsFromAttachedDocuments(documentsToEdit, CommonUtils.GetDocumentCacheDirectory(true), false);

			//Open files
			foreach(var filePath in filePaths)
			{
				try
				{
					// The copy is marked read-only before it is launched; a failure in either step
					// is logged for that file only, and the loop continues with the others.
					CommonUtils.SetReadOnlyAttribute(filePath, true);
					Process.Start(filePath);
				}
				catch(Exception ex)
				{
					logger.Error("Konnte PDF '{0}' nicht extern oeffnen > {1}", filePath, ex.Message);
				}
			}

			// First Process AttachedDocuments
			filePaths = CreateFilesFromAttachedDocuments(documentsToEdit, CommonUtils.GetDocumentCacheDirectory(true), false);

			//Open files
			foreach(var filePath in filePaths)
			{
				try
				{
					CommonUtils.SetReadOnlyAttribute(filePath, true);
					Process.Start(filePath);
				}
				catch(Exception ex)
				{
					logger.Error("Konnte Datei '{0}' nicht extern oeffnen > {1}", filePath, ex.Message);
				}
			}

			// Then Process AttachedFiles
			filePaths = CreateFilesFromAttachedFiles(filesToEdit, CommonUtils.GetDocumentCacheDirectory(true), false);

			//Open files
			foreach(var filePath in filePaths)
			{
				try
				{
					CommonUtils.SetReadOnlyAttribute(filePath, true);
					Process.Start(filePath);
				}
				catch(Exception ex)
				{
					logger.Error("Konnte Datei '{0}' nicht extern oeffnen > {1}", filePath, ex.Message);
				}
			}
		}
		#endregion


		#region Private Methods for Saving / Sending

		/// <summary>
		/// Erstellt PDF Files von AttachedDocuments
		/// </summary>
		private List<string> CreatePdfsFromAttachedDocuments(IEnumerable<AttachedDocument> attachedDocuments, string creationPath, bool allowChanges = true)
		{
			// Only documents with at least one printable instance are processed; for example, the
			// name "Bericht A" becomes "Bericht_A.pdf" if the safe-name step keeps it unchanged.
			// The path is asked for by dialog when creationPath is empty, or when the licence
			// allows changing save names and allowChanges is true; otherwise it is creationPath
			// joined with that name.
			var result = new List<string>();
			if(attachedDocuments == null || !attachedDocuments.Any())
				return result;

			// Get AttachedDocuments and loop through all of them
			foreach(var ad in attachedDocuments.Where(ad => ad.Instances.Any(i => i.IsPrintable())))
			{
				if(ad == null)
					continue;

				//Compute File Name
				var suggestedFileName = CommonUtils.EnsureSafeFileName(string.Format("{0}.pdf", ad.Name), false).Replace(" ", "_");

				//Get save path
				var filePath = string.IsNullOrEmpty(creationPath) || (configurationService.GetLicenseInfo().GetFachbereichSettings().IsChangeSaveName && allowChanges) ? ShowSaveDialog(suggestedFileName, ".pdf", new LocTextExtension(DICT, "Filter").ResolveValue(), creationPath) : Path.Combine(creationPath, suggestedFileName);
				// Asks again for as long as the chosen path fails CheckAccess; the repeated dialog
				// gets no base directory, so it starts in the Personal folder, and cancelling it
				// leaves the path empty so the document is skipped.
				while(!string.IsNullOrEmpty(filePath) && !filePath.CheckAccess(false, true, true))
				{
					filePath = ShowSaveDialog(suggestedFileName, ".pdf", new LocTextExtension(DICT, "Filter").ResolveValue());
				}

				//Save as PDF
				if(string.IsNullOrEmpty(filePath))
					continue;

				//First try to save as pdf 
				AttachedDocumentInstance pdfInstance = ad.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfPDF);
				bool isConverted = false;

				// An existing PDF instance is copied as it is; the XPS conversion is used only
				// when no PDF instance exists.
				if(pdfInstance != null)
				{
					try
					{
						pdfInstance.SaveContentToFile(filePath);
						isConverted = true;
					}
					catch(Exception exc)
					{
						isConverted = false;
						logger.Info("20150701143202");
						logger.Error(exc);
					}
				}
				else
				{
					//Then try to save as xps and convert it to pdf on the fly
					var xpsInstance = ad.GetFirstDocumentInstanceWithFormat(AttachedDocumentFormat.adfXPS);
					if(xpsInstance != null)
					{
						// The conversion gets a progress callback that does nothing and a title
						// built from the document name and its creation date in dd.MM.yyyy form;
						// its return value alone decides success.
						isConverted = xpsHelperService.ConvertXpsToPdf(xpsInstance.GetContent(), filePath, p => { }, $"{ad.Name} vom {ad.CreatedOn:dd.MM.yyyy}");
					}
				}

				// Only written paths are returned; a failure shows a warning naming the target
				// path and does not stop the loop.
				if(isConverted)
				{
					result.Add(filePath);
				}
				else
				{
					var errorMessage = new LocTextExtension(DICT, "SavePdf_Error") { FormatSegment1 = filePath };
					messageWindowService.ShowWarningMessage(new LocTextExtension(DICT, "SavePdf_Title").ResolveValue(), errorMessage.ResolveValue());
				}
			}
			return result;
		}

		/// <summary>
		/// Saves the pure file Content of AttachedDocuments which are not able to convert to PDF
		/// </summary>
		private List<string> CreateFilesFromAttachedDocuments(IEnumerable<AttachedDocument> attachedDocuments, string creationPath, bool allowChanges = true)
		{
			// Handles documents with at least one non-printable instance. Unlike the PDF writer,
			// no extension is added, so the file keeps whatever extension ad.Name already has, and
			// a dialog re-prompt gets the name without it plus the extension separately.
			var result = new List<string>();
			if(attachedDocuments == null || !attachedDocuments.Any())
				return result;

			// Get AttachedDocuments and loop through all of them
			foreach(var ad in attachedDocuments.Where(ad => ad.Instances.Any(i => !i.IsPrintable())))
			{
				if(ad == null)
					continue;

				//Compute File Name
				var suggestedFileName = CommonUtils.EnsureSafeFileName(string.Format("{0}", ad.Name), false).Replace(" ", "_");

				//Get save path
				var filePath = string.IsNullOrEmpty(creationPath) || (configurationService.GetLicenseInfo().GetFachbereichSettings().IsChangeSaveName && allowChanges) ? ShowSaveDialog(suggestedFileName, Path.GetExtension(suggestedFileName), new LocTextExtension(DICT, "Filter").ResolveValue(), creationPath) : Path.Combine(creationPath, suggestedFileName);
				while(!string.IsNullOrEmpty(filePath) && !filePath.CheckAccess(false, true, true))
				{
					filePath = ShowSaveDialog(Path.GetFileNameWithoutExtension(suggestedFileName), Path.GetExtension(suggestedFileName), new LocTextExtension(DICT, "Filter").ResolveValue());
				}

				if(string.IsNullOrEmpty(filePath))
					continue;

				//Save docInstance to the given path
				var instance = ad.Instances.FirstOrDefault();
				var isConverted = false;

				if(instance != null)
				{
					try
					{
						instance.SaveContentToFile(filePath);
						isConverted = true;
					}
					catch(Exception exc)
					{
						isConverted = false;
						logger.Info("20151105152647");
						logger.Error(exc);
					}
				}

				if(isConverted)
				{
					result.Add(filePath);
				}
				else
				{
					var errorMessage = new LocTextExtension(DICT, "SaveFile_Error") { FormatSegment1 = filePath };
					messageWindowService.ShowWarningMessage(new LocTextExtension(DICT, "SaveFile_Title").ResolveValue(), errorMessage.ResolveValue());
				}
			}
			return result;
		}


		private List<string> CreateFilesFromAttachedFiles(IEnumerable<AttachedFile> attachedFiles, string creationPath, bool allowChanges = true)
		{
			// Every non-null attached file is written. The extension for the dialog comes from the
			// file's own FileName, while the default path uses the made-safe name, so spaces
			// become underscores.
			var result = new List<string>();
			if(attachedFiles == null || !attachedFiles.Any())
				return result;

			// Get AttachedFiles and loop through all of them
			foreach(var af in attachedFiles)
			{
				if(af == null)
					continue;

				//Compute File Name
				var suggestedFileName = CommonUtils.EnsureSafeFileName(string.Format("{0}", af.FileName), false).Replace(" ", "_");

				//Get save path
				var filePath = string.IsNullOrEmpty(creationPath) || (configurationService.GetLicenseInfo().GetFachbereichSettings().IsChangeSaveName && allowChanges) ? ShowSaveDialog(suggestedFileName, Path.GetExtension(af.FileName), new LocTextExtension(DICT, "Filter").ResolveValue(), creationPath) : Path.Combine(creationPath, suggestedFileName);
				while(!string.IsNullOrEmpty(filePath) && !filePath.CheckAccess(false, true, true))
				{
					filePath = ShowSaveDialog(Path.GetFileNameWithoutExtension(suggestedFileName), Path.GetExtension(af.FileName), new LocTextExtension(DICT, "Filter").ResolveValue());
				}

				if(string.IsNullOrEmpty(filePath))
					continue;

				//Save file content to the given path
				var content = attachedFileRepository.LoadContentOfAttachedFile(af);
				var isConverted = false;

				if(content != null)
				{
					try
					{
						CommonUtils.SaveToFile(filePath, content);
						isConverted = true;
					}
					catch(Exception exc)
					{
						isConverted = false;
						logger.Info("20151105152647");
						logger.Error(exc);
					}
				}

				if(isConverted)
				{
					result.Add(filePath);
				}
				else
				{
					var errorMessage = new LocTextExtension(DICT, "SaveFile_Error") { FormatSegment1 = filePath };
					messageWindowService.ShowWarningMessage(new LocTextExtension(DICT, "SaveFile_Title").ResolveValue(), errorMessage.ResolveValue());
				}
			}
			return result;
		}
		#endregion


		#region Private Methods

		/// <summary>
		/// Works in one of two modes set by the licence's IsChangeSaveName flag: a save dialog
		/// whose chosen full path is returned, or a folder dialog whose folder is joined with the
		/// suggested name. A cancelled folder dialog returns null. An empty base directory falls
		/// back to the user's Personal folder.
		/// </summary>
		private string ShowSaveDialog(string suggestedFileName, string extension = "", string filter = "*,*", string baseDirectory = null)
		{
			if(configurationService.GetLicenseInfo().GetFachbereichSettings().IsChangeSaveName)
			{
				var fileName = systemDialogService.ShowSaveDialog(suggestedFileName, extension, filter, string.IsNullOrEmpty(baseDirectory) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : baseDirectory);
				return fileName;
			}
			var folder = systemDialogService.ShowFolderBrowseDialog(new LocTextExtension(DICT, "SpeichernIn").ResolveValue(), string.IsNullOrEmpty(baseDirectory) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : baseDirectory);
			if(!string.IsNullOrEmpty(folder))
			{
				return Path.Combine(folder, suggestedFileName);
			}
			return null;
		}

		private void SendEmail(List<string> attachmentPaths, EmailSettings emailSettings)
		{
			if(emailSettings == null)
				return;

			// Everything after the null check runs inside this try, so any failure while building
			// or sending the mail ends in a logged error and a failure message, and is never
			// rethrown to Send.
			try
			{
				var mailService = new MailService();
				var sendImmediately = false;

				// Check if Address is valid
				string addresseTarget;
				// An empty address uses the default recipient resource, and an address without "@"
				// is itself looked up as a resource key. Only a literal address with "@" lets the
				// user setting turn on immediate sending.
				if(String.IsNullOrEmpty(emailSettings.Address))
				{
					addresseTarget = new LocTextExtension(DICT, "emailAdressatStandard").ResolveValue();
				}
				else if(!emailSettings.Address.Contains("@"))
				{
					addresseTarget = new LocTextExtension(DICT, emailSettings.Address).ResolveValue();
				}
				else
				{
					addresseTarget = emailSettings.Address;
					sendImmediately = configurationService.GetUserSettings().IsEmailImmediate;
				}

				//Add Recipient
				if(!string.IsNullOrEmpty(addresseTarget))
				{
					mailService.AddRecipientTo(addresseTarget);
				}

				// Add further Recipients
				foreach(string further in emailSettings.FurtherRecipients)
				{
					// Further recipients become CC only if they pass the email check; invalid
					// entries are dropped without notice.
					if(CommonUtils.IsValidEmail(further))
					{
						mailService.AddRecipientCC(further);
					}
				}

				var subject = "";
				var body = "";
				var sender = "";
				// In localizable mode Subject and Body are resource keys, with default keys when
				// null; the body text receives a newline as its first format segment and Zusatz as
				// its second.
				if(emailSettings.IsLocalizable)
				{
					// read from internationalization
					subject = new LocTextExtension(DICT, emailSettings.Subject ?? "SendMail_Subject").ResolveValue();
					body = new LocTextExtension(DICT, emailSettings.Body ?? "SendMail_Body") { FormatSegment1 = "\n", FormatSegment2 = emailSettings.Zusatz }.ResolveValue();
				}
				else
				{
					// read from settings
					subject = emailSettings.Subject;
					body = emailSettings.Body;
				}

				// handle sender info
				var account = configurationService.GetFbUserSettings().Account;
				// With an account, the user's own address is added as CC when IsCc is set. The
				// sender block has name and position, a blank line, then the authority's name,
				// street, postcode/town, town, phone and web address, one per line.
				if(account != null)
				{
					if(emailSettings.IsCc && !string.IsNullOrEmpty(account.Personal.Email))
					{
						mailService.AddRecipientCC(account.Personal.Email);
					}
					sender = string.Format("{0}\n{1}\n\n{2}\n{3}\n{4}\n{5}\n{6}\n{7}", account.Personal.CompleteName, account.Personal.Dienststellung, account.Behoerde.Bezeichnung, account.Behoerde.StrasseHausnummer, account.Behoerde.PlzOrt, account.Behoerde.Ort, account.Behoerde.Telefon, account.Behoerde.Internet);
				}

				//Add Attachments
				var attachments = "\n   ";
				var totalSize = 0.0;
				foreach(var file in attachmentPaths.Where(File.Exists))
				{
					mailService.AddAttachment(file);

					attachments += $"{file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1)}\n   ";
					totalSize += file.GetFileSize() / 1024.0;
				}

				//Fill placeholder
				subject = subject == null ? "" : subject.Replace("[Attachments]", attachments).Replace("[Sender]", sender);
				body = body == null ? "" : body.Replace("[Attachments]", attachments).Replace("[Sender]", sender);
				// The total sums GetFileSize divided by 1024 for each file. Above 10 the user is
				// told the size and immediate sending is switched off, even when the address would
				// have allowed it.
				if(totalSize > 10)
				{
					LocTextExtension info = new LocTextExtension(DICT, "SendMailSize") { FormatSegment1 = totalSize.ToString() + " MB" };
					messageWindowService.ShowInfoMessage(new LocTextExtension(DICT, "SendMailSize_Title").ResolveValue(), info.ResolveValue());
					sendImmediately = false;
				}

				//Call email service and send
				var stat = mailService.SendMail(subject, body, !sendImmediately);

				//Check error
				if(stat != 0)
				{
					// Status 27 and status 28 each pick their own message key; any other non-zero
					// status keeps the generic failure text.
					LocTextExtension errorMessage = new LocTextExtension(DICT, "SendMailFail");
					if(stat == 27)
					{
						errorMessage = new LocTextExtension(DICT, "SendMailFail_Admin");
					}
					if(stat == 28)
					{
						errorMessage = new LocTextExtension(DICT, "SendMailFail_Interop");
					}

					// The attachment paths are joined for the message, so "a" and "b" give "a, b"
					// once the trailing separator is trimmed.
					errorMessage.FormatSegment1 = attachmentPaths.Aggregate("", (current, ad) => current + ad + ", ").TrimEnd(' ', ',');
					messageWindowService.ShowInfoMessage(new LocTextExtension(DICT, "SendMailFail_Title").ResolveValue(), errorMessage.ResolveValue());
				}
			}
			catch(Exception exc)
			{
				logger.Info("20151103150453");
				logger.Error(exc);
				var failMessage = new LocTextExtension(DICT, "SendMailFail") { FormatSegment1 = attachmentPaths.Aggregate("", (current, ad) => current + ad + ", ").TrimEnd(' ', ',') };
				messageWindowService.ShowInfoMessage(new LocTextExtension(DICT, "SendMailFail_Title").ResolveValue(), failMessage.ResolveValue());
			}
		}
		#endregion
	}
}
