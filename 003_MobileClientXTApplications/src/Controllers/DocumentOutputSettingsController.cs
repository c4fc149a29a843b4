/*
 * Builds a list of output rows for attached documents and files, where each row carries ticks for
 * external editing, printing, saving and emailing, and then carries out the ticked actions.
 * ResetAvailableDocuments clears the rows and works out the preferred actions from user settings
 * and the license. SetSelectionByFormAttachedDocuments can replace those preferences with a form's
 * selection. AddAvailableDocuments and then AddAvailableFiles append rows and pre-tick them from
 * AvailableDocumentAction as it stands at that moment, so the selection has to be set before rows
 * are added. The process command hands the ticked rows to the output, printer and email services,
 * and rows that share email settings are sent together.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using static MobileClientXT.ExtensionInterface.Shared.DocumentFormAction;

namespace MobileClientXT.Applications.Controllers
{
   public class DocumentOutputSettingsController : Controllers.ControllerBase.BaseController
   {
      /// <summary>
      /// Created through the view factory; the Add methods republish the row collection and the
      /// choice flags here, and CanToggleSelection reads its Is* flags.
      /// </summary>
      private readonly DocumentOutputSettingsViewModel documentOutputSettingsViewModel;

      /// <summary>
      /// The rows that are in effect. The view model gets a fresh copy of this list after each Add
      /// call, not after ResetAvailableDocuments.
      /// </summary>
      private readonly List<DocumentOutputSettingViewType> documentSettings = new List<DocumentOutputSettingViewType>();

      private readonly DelegateCommand processDocumentsCommand;

      private readonly DelegateCommand toggleSelectionCommand;

      private readonly IDocumentOutputService documentOutputService;

      private readonly IAttachedFileRepository fileRepository;

      private readonly IMessageWindowService messageService;

      private readonly IConfigurationService configurationService;

      /// <summary>
      /// Set by ResetAvailableDocuments. When true, AddAvailableDocuments lists only documents that
      /// have at least one printable instance.
      /// </summary>
      private bool allowPrintableDocsOnly;

      /// <summary>
      /// When true, documents of class MobileReservationCanceled are left out of the rows.
      /// </summary>
      private bool hideMobilDocuments;

      private bool enableActions;

      /// <summary>
      /// Flags parsed from a form's attachment list; DocumentAction.none means no form selection,
      /// so the preferences apply.
      /// </summary>
      private DocumentAction selectedDocumentAction;

      /// <summary>
      /// Rebuilt from user settings on every reset, and used whenever selectedDocumentAction is
      /// none.
      /// </summary>
      private DocumentAction preferredDocumentAction = DocumentAction.none;

      /// <summary>
      /// Number of copies passed to the printer service for every printed document.
      /// </summary>
      private int copyCount = 1;

      public DocumentOutputSettingsController(CompositionContainer container) : base(container)
      {
         documentOutputService = container.GetExportedValue<IDocumentOutputService>();
         fileRepository = container.GetExportedValue<IAttachedFileRepository>();
         documentOutputSettingsViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentOutputSettingsViewModel>();
         // The command is enabled while any row has some action ticked; CanExecuteChanged is
         // raised when rows are added and whenever a row changes.
         processDocumentsCommand = new DelegateCommand(ProcessDocuments, () => documentSettings.Any(doc => doc.ExternalEdit || doc.CreatePrintOut || doc.CreateFile || doc.CreateEmailAttachment));
         toggleSelectionCommand = new DelegateCommand(ToggleSelection, CanToggleSelection);
         // Hands both commands to the view model so the view can bind to them.
         documentOutputSettingsViewModel.ProcessSelected = processDocumentsCommand;
         documentOutputSettingsViewModel.ToggleSelectionCommand = toggleSelectionCommand;
         messageService = container.GetExportedValue<IMessageWindowService>();
         configurationService = container.GetExportedValue<IConfigurationService>();
      }

      public DocumentOutputSettingsViewModel ViewModel => documentOutputSettingsViewModel;

      public int CopyCount
      {
         get => copyCount;
         set => copyCount = value;
      }

      /// <summary>
      /// Counts document rows and file rows together.
      /// </summary>
      public int CountDocuments()
      {
         if (documentSettings == null)
            return 0;
         return documentSettings.Count;
      }

      /// <summary>
      /// Must run before rows are added, because it empties the list and recomputes the preferred
      /// flags that the Add methods read. It does not clear selectedDocumentAction, so an earlier
      /// form selection still takes priority over the preferences worked out here.
      /// </summary>
      public void ResetAvailableDocuments(bool allowEmail, bool hideMobilDocuments = true, bool printableDocsOnly = true, bool enableActions = true)
      {
         documentSettings.Clear();
         this.hideMobilDocuments = hideMobilDocuments;
         allowPrintableDocsOnly = printableDocsOnly;
         this.enableActions = enableActions;
         // Each flag controls whether the matching column toggle in CanToggleSelection is enabled.
         // Print stays off until documents are added.
         documentOutputSettingsViewModel.IsSendEmail = ConfigurationService.GetLicenseInfo().InternetServicesEnabled;
         documentOutputSettingsViewModel.IsExternalEdit = ConfigurationService.GetUserSettings().IsEnableExternalEditing;
         documentOutputSettingsViewModel.IsSaveDocument = true;
         documentOutputSettingsViewModel.IsPrintDocument = false;
         documentOutputSettingsViewModel.IsMultiAction = enableActions;

         // Example: print and save preferred, email preferred but allowEmail false gives
         // print|save. Email also needs licensed internet services, and external editing needs
         // external editing to be enabled.
         preferredDocumentAction = DocumentAction.none;
         if (ConfigurationService.GetUserSettings().IsPrintPrefered)
            preferredDocumentAction |= DocumentAction.print;
         if (ConfigurationService.GetUserSettings().IsSavePrefered)
            preferredDocumentAction |= DocumentAction.save;
         if (ConfigurationService.GetUserSettings().IsEmailPrefered && ConfigurationService.GetLicenseInfo().InternetServicesEnabled)
            if (allowEmail)
                preferredDocumentAction |= DocumentAction.email;
         if (ConfigurationService.GetUserSettings().IsExtEditPrefered && ConfigurationService.GetUserSettings().IsEnableExternalEditing)
            preferredDocumentAction |= DocumentAction.external;
      }


      public bool IsDocumentsAvailable => documentSettings.Count > 0;

      public void AddAvailableDocuments(IList<AttachedDocument> attachedDocuments, Action<AttachedDocument> showDocumentAction = null, IAttachedDocumentEmailSettingsProvider emailSettingsProvider = null, string groupId = null)
      {
         if (attachedDocuments != null && attachedDocuments.Count > 0)
         {
            // Printable documents come first, sorted by class and then by name; when non-printable
            // ones are allowed they are appended after them without sorting. A document with both
            // kinds of instance is listed once, among the printable ones.
            var filteredDocuments = attachedDocuments.Where(att => att != null && att.Instances.Any(i => i.IsPrintable())).OrderBy(i => i.Class).ThenBy(i => i.Name).ToList();
            if (!allowPrintableDocsOnly)
            {
               filteredDocuments.AddRange(attachedDocuments.Where(att => att != null && att.Instances.Any(i => !i.IsPrintable()) && !att.Instances.Any(i => i.IsPrintable())));
            }
            // This filter runs after both printable and non-printable documents have been
            // collected, so it removes that class from either group.
            if (hideMobilDocuments)
               filteredDocuments = filteredDocuments.Where(doc => doc.Class != AttachedDocumentClass.MobileReservationCanceled).ToList();
            // Each action is pre-ticked when its flag is set in AvailableDocumentAction and the
            // row can take it. DrugOut documents can only be printed: they get no external edit,
            // save, email or show command. Example: flags print|email with no email settings
            // provider gives CreatePrintOut true for a printable document and
            // CreateEmailAttachment false.
            documentSettings.AddRange(filteredDocuments.Select(att => new DocumentOutputSettingViewType(att, emailSettingsProvider, groupId)
            {
               ExternalEdit = (AvailableDocumentAction & DocumentAction.external) != 0 && att.Class != AttachedDocumentClass.DrugOut,
               IsExternalEditEnabled = att.Class != AttachedDocumentClass.DrugOut,
               CreatePrintOut = (AvailableDocumentAction & DocumentAction.print) != 0 && att.Instances.Any(i => i.IsPrintable()),
               IsCreatePrintOutEnabled = att.Instances.Any(i => i.IsPrintable()),
               CreateFile = (AvailableDocumentAction & DocumentAction.save) != 0 && att.Class != AttachedDocumentClass.DrugOut,
               IsCreatePdf = att.Instances.Any(i => i.IsPrintable()),
               IsCreateFileEnabled = att.Class != AttachedDocumentClass.DrugOut,
               CreateEmailAttachment = (AvailableDocumentAction & DocumentAction.email) != 0 && emailSettingsProvider != null && att.Class != AttachedDocumentClass.DrugOut,
               IsCreateEmailAttachmentEnabled = emailSettingsProvider != null && att.Class != AttachedDocumentClass.DrugOut,
               ShowCommand = showDocumentAction != null && att.Class != AttachedDocumentClass.DrugOut ? new DelegateCommand(() => showDocumentAction(att)) : null

            }));
         }
         // Runs even when the input is null or empty, so the view always shows the current rows.
         documentOutputSettingsViewModel.DocumentOutputSettings = new System.Collections.ObjectModel.ObservableCollection<DocumentOutputSettingViewType>(documentSettings);
         documentOutputSettingsViewModel.IsPrintDocument = true;
         // Offered only when there are at least two rows and at least one of them already has an
         // action ticked.
         documentOutputSettingsViewModel.IsManyChoices = documentSettings.Count > 1 && documentSettings.Any(ds => ds.CreateEmailAttachment || ds.CreateFile || ds.CreatePrintOut || ds.ExternalEdit);
         // IsPrintDocument has just changed, so the Print toggle's enabled state has to be checked
         // again.
         toggleSelectionCommand.RaiseCanExecuteChanged();
         ObserveDocumentSettings();
      }

      /// <summary>
      /// Meant to be called after AddAvailableDocuments, because it compares against the row
      /// collection that call published. File rows can never be printed or turned into PDF.
      /// </summary>
      public void AddAvailableFiles(IList<AttachedFile> attachedFiles, Action<AttachedFile> showDocumentAction = null, IAttachedDocumentEmailSettingsProvider emailSettingsProvider = null, string groupId = null)
      {
         if (attachedFiles != null && attachedFiles.Count > 0)
         {
            // Null entries are dropped, and files are sorted by name and then by type.
            var filteredFiles = attachedFiles.Where(att => att != null).OrderBy(i => i.FileName).ThenBy(i => i.FileType).ToList();

            // A file is skipped when its name starts with the name of any listed document.
            // Example: a document named "Invoice" hides the file "Invoice_1.pdf". Rows that hold
            // only a file are not compared.
            var initFiles = filteredFiles.Where(file => documentOutputSettingsViewModel.DocumentOutputSettings.Any(d => d.Document != null && file.FileName.StartsWith(d.Document.Name))).ToList();
            foreach (var item in initFiles)
            {
               filteredFiles.Remove(item);
            }
            documentSettings.AddRange(filteredFiles.Select(att => new DocumentOutputSettingViewType(att, emailSettingsProvider, groupId)
            {
               ExternalEdit = AvailableDocumentAction.HasFlag(DocumentAction.external),
               CreateFile = AvailableDocumentAction.HasFlag(DocumentAction.save),
               CreateEmailAttachment = (AvailableDocumentAction & DocumentAction.email) != 0 && emailSettingsProvider != null,
               IsCreateEmailAttachmentEnabled = emailSettingsProvider != null,
               CreatePrintOut = false,
               IsCreatePrintOutEnabled = false,
               IsCreatePdf = false,
               ShowCommand = showDocumentAction != null ? new DelegateCommand(() => showDocumentAction(att)) : null

            }));
         }
         documentOutputSettingsViewModel.DocumentOutputSettings = new System.Collections.ObjectModel.ObservableCollection<DocumentOutputSettingViewType>(documentSettings);
         // IsPrintDocument is not touched here, so the Print toggle reflects only what
         // AddAvailableDocuments set.
         documentOutputSettingsViewModel.IsManyChoices = documentSettings.Count > 1 && documentSettings.Any(ds => ds.CreateEmailAttachment || ds.CreateFile || ds.CreatePrintOut || ds.ExternalEdit);
         ObserveDocumentSettings();
      }

      /// <summary>
      /// Re-evaluates the process command now and whenever a row's action changes.
      /// </summary>
      private void ObserveDocumentSettings()
      {
         foreach (var documentSetting in documentSettings)
         {
            // The handler is removed before it is added, so calling this again for rows already in
            // the list still leaves exactly one subscription on each row.
            documentSetting.PropertyChanged -= DocumentSettingChanged;
            documentSetting.PropertyChanged += DocumentSettingChanged;
         }
         processDocumentsCommand.RaiseCanExecuteChanged();
      }

      private void DocumentSettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         processDocumentsCommand.RaiseCanExecuteChanged();
      }

      /// <summary>
      /// Runs the actions in a fixed order: external edit, print, save, then email. The email stage
      /// can return early, after the other actions have already run. Document rows with no
      /// instances are skipped for external edit, save and email, and printing needs a printable
      /// instance.
      /// </summary>
      private void ProcessDocuments()
      {
         // Each row holds either a document or a file. These deferred queries are evaluated again
         // by every action below.
         var selectedDocuments = documentSettings.Where(d => d.Document != null);
         var selectedFiles = documentSettings.Where(f => f.File != null);

         var extEditDocuments = selectedDocuments.Where(doc => doc.Document.Instances.Any() && doc.ExternalEdit).Select(doc => doc.Document).ToList();
         var extEditFiles = selectedFiles.Where(file => file.ExternalEdit).Select(file => file.File).ToList();
         documentOutputService.EditExternally(extEditDocuments, extEditFiles);

         var printDocs = selectedDocuments.Where(doc => doc.Document.Instances.Any(i => i.IsPrintable()) && doc.CreatePrintOut).Select(doc => doc.Document);
         DocumentPrinterService.PrintDocuments(printDocs, copyCount);

         var saveDocuments = selectedDocuments.Where(doc => doc.Document.Instances.Any() && doc.CreateFile).Select(doc => doc.Document).ToList();
         var saveFiles = selectedFiles.Where(file => file.CreateFile).Select(file => file.File).ToList();
         documentOutputService.Save(saveDocuments, saveFiles);

         var emailDocuments = selectedDocuments.Where(doc => doc.Document.Instances.Any() && doc.CreateEmailAttachment).Select(doc => new Tuple<AttachedDocument, IAttachedDocumentEmailSettingsProvider>(doc.Document, doc.EmailSettingsProvider)).ToList();
         var emailFiles = selectedFiles.Where(file => file.CreateEmailAttachment).Select(file => new Tuple<AttachedFile, IAttachedDocumentEmailSettingsProvider>(file.File,
             file.EmailSettingsProvider)).ToList();

         // Stops when nothing is ticked for email or when the license has no internet services, so
         // no email is sent and no message is shown.
         if ((emailDocuments.Count == 0 && emailFiles.Count == 0) || !configurationService.GetLicenseInfo().InternetServicesEnabled)
         {
            return;
         }
         // Maps each EmailSettings to the documents and files going out with it, so rows whose
         // settings are equal are sent as one message.
         var emailSendables = new Dictionary<EmailSettings, Tuple<List<AttachedDocument>, List<AttachedFile>>>();



         foreach (var doc in emailDocuments)
         {
            List<EmailSettings> emailSettings = new List<EmailSettings>();
            if (doc.Item2 != null)
            {
               // The provider decides the recipients for this document. The last argument is true
               // only when that user setting is on and one of the documents ticked for email has
               // class adcProbenahmeForm.
               emailSettings = doc.Item2.ProvideEmailSettings(ConfigurationService.GetUserSettings(), doc.Item1, configurationService.GetFbUserSettings().IsHerstellerAttachProbenahmeToEmails && emailDocuments.Any(ad => ad.Item1.Class == AttachedDocumentClass.adcProbenahmeForm));
            }
            // If there is no provider, or the provider returns null or an empty list, this row
            // adds nothing to any email.
            if (emailSettings != null)
               foreach (var docEmailSetting in emailSettings)
               {
                  Tuple<List<AttachedDocument>, List<AttachedFile>> value = null;
                  // Looks for an existing entry by calling Equals on each key in turn; when
                  // several keys match, the last one wins.
                  foreach (var item in emailSendables.Keys)
                  {
                     if (item.Equals(docEmailSetting))
                        emailSendables.TryGetValue(item, out value);
                  }

                  List<AttachedFile> docAttachmentList;
                  // With no AttachmentOwner there are no extra files. Otherwise the owner's
                  // repository files that pass IsAttachFile are attached.
                  if (string.IsNullOrEmpty(docEmailSetting.AttachmentOwner))
                  {
                     docAttachmentList = new List<AttachedFile>();
                  }
                  else
                  {
                     docAttachmentList = fileRepository.FindByOwner(docEmailSetting.AttachmentOwner).Where(af => docEmailSetting.IsAttachFile(af)).ToList();
                  }

                  // An existing entry gets this document added, and owner files are added only if
                  // they are not already in the list. A new entry starts with this document and
                  // the fetched files.
                  if (value != null)
                  {
                     value.Item1.Add(doc.Item1);
                     foreach (var attachedFile in docAttachmentList)
                     {
                        if (!value.Item2.Contains(attachedFile))
                           value.Item2.Add(attachedFile);
                     }
                  }
                  else
                     emailSendables.Add(docEmailSetting, new Tuple<List<AttachedDocument>, List<AttachedFile>>(new List<AttachedDocument>() {doc.Item1 }, docAttachmentList));
               }
         }

         foreach (var file in emailFiles)
         {
            List<EmailSettings> emailSettings = new List<EmailSettings>();
            if (file.Item2 != null)
            {
               // File rows ask for settings without a document and with the extra-attachment flag
               // set to false.
               emailSettings = file.Item2.ProvideEmailSettings(ConfigurationService.GetUserSettings(), null, false);
            }
            if (emailSettings != null)
               foreach (var docEmailSetting in emailSettings)
               {
                  Tuple<List<AttachedDocument>, List<AttachedFile>> value = null;
                  foreach (var item in emailSendables.Keys)
                  {
                     if (item.Equals(docEmailSetting))
                        emailSendables.TryGetValue(item, out value);
                  }

                  List<AttachedFile> docAttachmentList;
                  if (string.IsNullOrEmpty(docEmailSetting.AttachmentOwner))
                  {
                     docAttachmentList = new List<AttachedFile>();
                  }
                  else
                  {
                     docAttachmentList = fileRepository.FindByOwner(docEmailSetting.AttachmentOwner).Where(af => docEmailSetting.IsAttachFile(af)).ToList();
                  }

                  if (value != null)
                  {
                     // The row's own file is appended directly; only the owner attachments are
                     // checked against the list first.
                     value.Item2.Add(file.Item1);
                     foreach (var attachedFile in docAttachmentList)
                     {
                        if (!value.Item2.Contains(attachedFile))
                           value.Item2.Add(attachedFile);
                     }
                  }
                  else
                  {
                     // For a new entry, the file goes after the owner attachments and the document
                     // list starts empty.
                     docAttachmentList.Add(file.Item1);
                     emailSendables.Add(docEmailSetting, new Tuple<List<AttachedDocument>, List<AttachedFile>>(new List<AttachedDocument>() { }, docAttachmentList));
                  }
               }
         }

         // Sends one message for each distinct set of settings.
         foreach (var emailKey in emailSendables.Keys)
         {
            emailSendables.TryGetValue(emailKey, out var value);
            if (value != null)
               documentOutputService.Send(emailKey, value.Item1, value.Item2);
         }

         // Reached only when some rows were ticked for email but no provider returned any
         // settings, so the user is told that no email was sent.
         if (emailSendables.Keys.Count == 0)
         {
            messageService.ShowInfoMessage("Kein Emailversand", "Dem Emailversand wurde nicht zugestimmt");
         }
      }

      /// <summary>
      /// Expects "External", "Print", "Save" or "Email" and returns the matching view model flag.
      /// Any other value, or null, returns false.
      /// </summary>
      private bool CanToggleSelection(object arg)
      {
         string feature = arg as string;
         switch (feature)
         {
            case "External":
               return documentOutputSettingsViewModel.IsExternalEdit;
            case "Print":
               return documentOutputSettingsViewModel.IsPrintDocument;
            case "Save":
               return documentOutputSettingsViewModel.IsSaveDocument;
            case "Email":
               return documentOutputSettingsViewModel.IsSendEmail;
         }

         return false;
      }

      /// <summary>
      /// When every enabled row already has the action ticked, the action is cleared on all rows,
      /// including disabled ones. Otherwise it is ticked on enabled rows only. Example: two rows
      /// can be saved and one is ticked, so the first click ticks both and the next click clears
      /// both. When no row is enabled, All is true on the empty set, so the action is cleared
      /// everywhere.
      /// </summary>
      private void ToggleSelection(object obj)
      {
         switch (obj as string)
         {
            case "External":
               if (documentSettings.Where(doc => doc.IsExternalEditEnabled).All(doc => doc.ExternalEdit))
               {
                  foreach (var doc in documentSettings)
                     doc.ExternalEdit = false;
               }
               else
               {
                  foreach (var doc in documentSettings.Where(doc => doc.IsExternalEditEnabled))
                     doc.ExternalEdit = true;
               }
               break;
            case "Print":
               if (documentSettings.Where(doc => doc.IsCreatePrintOutEnabled).All(doc => doc.CreatePrintOut))
               {
                  foreach (var doc in documentSettings)
                     doc.CreatePrintOut = false;
               }
               else
               {
                  foreach (var doc in documentSettings.Where(doc => doc.IsCreatePrintOutEnabled))
                     doc.CreatePrintOut = true;
               }

               break;
            case "Save":
               if (documentSettings.Where(doc => doc.IsCreateFileEnabled).All(doc => doc.CreateFile))
               {
                  foreach (var doc in documentSettings)
                     doc.CreateFile = false;
               }
               else
               {
                  foreach (var doc in documentSettings.Where(doc => doc.IsCreateFileEnabled))
                     doc.CreateFile = true;
               }
               break;
            case "Email":
               if (documentSettings.Where(doc => doc.IsCreateEmailAttachmentEnabled).All(doc => doc.CreateEmailAttachment))
               {
                  foreach (var doc in documentSettings)
                     doc.CreateEmailAttachment = false;
               }
               else
               {
                  foreach (var doc in documentSettings.Where(doc => doc.IsCreateEmailAttachmentEnabled))
                     doc.CreateEmailAttachment = true;
               }
               break;
         }
      }

      /// <summary>
      /// Read only when rows are created, so later changes to either the selection or the
      /// preferences do not change rows that already exist.
      /// </summary>
      public DocumentAction AvailableDocumentAction
      {
         get
         {
            if (selectedDocumentAction == DocumentAction.none)
               return preferredDocumentAction;
            return selectedDocumentAction;
         }
      }

      /// <summary>
      /// Only the four fully qualified action names are recognised, and any other string is
      /// ignored. An empty list leaves the value at none, so the preferences apply again.
      /// </summary>
      public void SetSelectionByFormAttachedDocuments(List<string> formAttachedDocuments)
      {
         selectedDocumentAction = DocumentAction.none;

         foreach (var action in formAttachedDocuments)
         {
            switch (action)
            {
               case "MobileClientXT.ExtensionInterface.Shared.DocumentAction.external":
                  selectedDocumentAction |= DocumentAction.external;
                  break;
               case "MobileClientXT.ExtensionInterface.Shared.DocumentAction.print":
                  selectedDocumentAction |= DocumentAction.print;
                  break;
               case "MobileClientXT.ExtensionInterface.Shared.DocumentAction.save":
                  selectedDocumentAction |= DocumentAction.save;
                  break;
               case "MobileClientXT.ExtensionInterface.Shared.DocumentAction.email":
                  selectedDocumentAction |= DocumentAction.email;
                  break;
            }
         }
      }
   }
}
