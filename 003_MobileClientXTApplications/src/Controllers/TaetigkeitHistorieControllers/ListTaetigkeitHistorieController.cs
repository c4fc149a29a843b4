/*
 * Shows the entries from ITaetigkeitHistorieRepository in a list view, lets the user delete the
 * selected entries, and rebuilds two outputs whenever the selection changes. For each selected
 * entry, attached documents that have content are passed to a quick-selection
 * DocumentOutputSettingsController, and the entry's attached files are listed with a command that
 * opens them externally. Run loads all entries and moves forward to the list view. Previewing a
 * document goes through documentPreviewController, whose finish event moves back to the same list
 * transition. The factory passes its stored controller to CreateInstance and stores the result
 * back in that field.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Controllers.SelectFilesControllers;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels.Taetigkeitenhistorie;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.Applications.Controllers.TaetigkeitHistorieControllers
{
    public class ListTaetigkeitHistorieController : BaseController
    {
        readonly ListTaetigkeitenHistorieViewModel listTaetigkeitenHistorieViewModel;
        /// <summary>
        /// Supplies the localized heading and the delete confirmation caption and message used
        /// below.
        /// </summary>
        private MobileClientXT.Applications.Services.I18N i18N = new MobileClientXT.Applications.Services.I18N("MobileClientXT.Applications:Loc.ListTaetigkeitHistorieControllerRes");

        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;
        private readonly DocumentPreviewController documentPreviewController;
        private SelectFilesController selectFilesController;
        private DocumentOutputSettingsController DocumentOutputSettingsControllerQuickSelection;
        private IAttachedFileRepository attachedFileRepository;

        private MobileClientXT.Applications.Services.IDocumentOutputService documentOutputService;
        /// <summary>
        /// A single command instance is shared by every row in Files; the row's AttachedFile
        /// arrives as the command parameter.
        /// </summary>
        private DelegateCommand executeAttachedFileCommand;
        /// <summary>
        /// The same transition is used forward in Run and backward after a preview finishes, so
        /// both refer to the list view.
        /// </summary>
        private ProcessTransition showListTransition;

        public ListTaetigkeitHistorieController(CompositionContainer container)
            : base(container)
        {
            taetigkeitHistorieRepository = container.GetExportedValue<ITaetigkeitHistorieRepository>();
            attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
            documentOutputService = container.GetExportedValue<MobileClientXT.Applications.Services.IDocumentOutputService>();

            listTaetigkeitenHistorieViewModel = ViewFactoryService.CreateViewWithViewModel<ListTaetigkeitenHistorieViewModel>();
            listTaetigkeitenHistorieViewModel.BackCommand = new DelegateCommand(Back);
            listTaetigkeitenHistorieViewModel.DeleteCommand = new DelegateCommand(Delete);
            // The listener is weak, so the SelectedElements collection holds no strong reference
            // to this controller.
            this.AddWeakEventListener(listTaetigkeitenHistorieViewModel.SelectedElements, SelectedElementsChangedHandler);
            showListTransition = new ProcessTransition(listTaetigkeitenHistorieViewModel.View);

            documentPreviewController = CreateSingleton(documentPreviewController);
            // After a document preview ends, control returns to the list view rather than staying
            // on the preview.
            documentPreviewController.AfterProcessFinishedEvent += delegate(object sender, ProcessEventArgs args)
            {
                ExecuteBackwardTransition(showListTransition);
            };

            DocumentOutputSettingsControllerQuickSelection = new DocumentOutputSettingsController(container);

           executeAttachedFileCommand = new DelegateCommand(ExecuteAttachedFile);
        }

        private void SelectedElementsChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Reacts only to Count changes, which occur when items are added to or removed from
            // the selection; other property notifications are ignored.
            if (listTaetigkeitenHistorieViewModel != null && propertyChangedEventArgs.PropertyName == "Count")
            {
                if (listTaetigkeitenHistorieViewModel.SelectedElements != null)
                {
                    // The quick-selection documents and the Files list are cleared first, so every
                    // selection change rebuilds both from scratch.
                    DocumentOutputSettingsControllerQuickSelection.ResetAvailableDocuments(false, true, true, true);

                    //Ursprüngliche Liste löschen
                    listTaetigkeitenHistorieViewModel.Files.Clear();

                    var countDocuments = 0;
                    var countFiles = 0;

                    //Für jeden gewählten Eintrag
                    foreach (var item in listTaetigkeitenHistorieViewModel.SelectedElements)
                    {
                        // Each selected item is reloaded by Id to get its attachments, and items
                        // the repository no longer finds are skipped.
                        var selectedHistorieEntry = taetigkeitHistorieRepository.FindById(item.Id);
                        if (selectedHistorieEntry != null)
                        {
                            if (selectedHistorieEntry.AttachedDocuments != null && selectedHistorieEntry.AttachedDocuments.Count > 0)
                            {
                                // Keeps a document only if at least one of its instances reports
                                // available content, so a document whose instances all lack
                                // content is never offered.
                                var documents =
                                    selectedHistorieEntry.AttachedDocuments.Where(ad => ad.Instances.Any(inst => inst.IsContentAvailable()))
                                        .ToList();


                                DocumentOutputSettingsControllerQuickSelection.AddAvailableDocuments(documents,
                                    (a) =>
                                    {
                                        // selectedHistorieEntry is declared inside the loop, so
                                        // each callback shows the document in the context of its
                                        // own entry.
                                        documentPreviewController.ShowAttachedDocument(a, selectedHistorieEntry);
                                    },
                                    selectedHistorieEntry, selectedHistorieEntry.Bezeichnung);

                                // CopyCount is set back to 1 each time another entry contributes
                                // documents.
                                DocumentOutputSettingsControllerQuickSelection.CopyCount = 1;
                                // CountDocuments is read after each AddAvailableDocuments call and
                                // holds the running total of the shared list, so it is assigned
                                // rather than summed.
                                countDocuments = DocumentOutputSettingsControllerQuickSelection.CountDocuments();
                            }
                            // Files are collected for every found entry, even one without attached
                            // documents.
                            var selectedAttachedFiles = attachedFileRepository.FindByOwner(selectedHistorieEntry.Id);
                            if (selectedAttachedFiles != null)
                            {
                                string title = selectedHistorieEntry.Bezeichnung;
                                foreach (var attachedFile in selectedAttachedFiles)
                                {
                                    listTaetigkeitenHistorieViewModel.Files.Add(
                                        new Tuple<string, AttachedFile, ICommand>(title, attachedFile, executeAttachedFileCommand));
                                    // Only the first file of an entry carries its Bezeichnung as a
                                    // title. For example, an entry with three files yields
                                    // (Bezeichnung, f1), (null, f2) and (null, f3).
                                    title = null;
                                }
                                // Unlike countDocuments, the file count is summed per entry. Two
                                // entries with 2 and 3 files give 5.
                                countFiles += selectedAttachedFiles.Count;
                            }
                        }
                    }

                    listTaetigkeitenHistorieViewModel.AnzahlSelectedDocuments = countDocuments;
                    listTaetigkeitenHistorieViewModel.AnzahlSelectedFiles = countFiles;
                }
                // This runs even when SelectedElements is null, and the settings view is shown
                // only while the quick selection reports available documents.
                listTaetigkeitenHistorieViewModel.DocumentOutputSettingsView = DocumentOutputSettingsControllerQuickSelection.IsDocumentsAvailable ? DocumentOutputSettingsControllerQuickSelection.ViewModel.View : null;
            }
        }
        /// <summary>
        /// The parameter is cast with as, so an argument that is not an AttachedFile becomes a null
        /// element in the one-item list that is passed on.
        /// </summary>
        private void ExecuteAttachedFile(object attachedFile)
        {
            var file = attachedFile as AttachedFile;
            documentOutputService.EditExternally(null, new[] { file }.ToList());
        }

        public void Run()
        {
            // Loads every entry each time the list is shown, replacing any earlier list.
            listTaetigkeitenHistorieViewModel.ElementList = taetigkeitHistorieRepository.ListAll();
            showListTransition.ProcessHeading = i18N.Loc("HeadingListTaetigkeitHistorie");
            ExecuteForwardTransition(showListTransition, null);
        }

        private void Delete(object obj)
        {
            // Any answer other than yes cancels the deletion before anything is removed.
            var abort = !MessageWindowService.ShowQuestionYesNo(i18N.Loc("DeleteCaption"),i18N.Loc("DeleteMessage"));
            if (abort) return;

            foreach (var element in listTaetigkeitenHistorieViewModel.SelectedElements)
                taetigkeitHistorieRepository.Delete(element);

            // The list is reloaded from the repository after deleting, so removed entries
            // disappear from the view.
            listTaetigkeitenHistorieViewModel.ElementList = taetigkeitHistorieRepository.ListAll();
        }

        private void Back()
        {
            // Hands control back to whoever started this process, identified by the controller
            // name string.
            RaiseAfterProcessFinishedEvent("ListTaetigkeitHistorieController");
        }
    }

    public class TaetigkeitHistorieControllerFactory : FactoryBase
    {
        private ListTaetigkeitHistorieController listTaetigkeitHistorieController;

        public ListTaetigkeitHistorieController GetListTaetigkeitHistorieController(CompositionContainer container)
        {
            ListTaetigkeitHistorieController result = null;
            // The current field value goes into CreateInstance, and the returned controller
            // replaces it, so each call passes in the controller from the previous call.
            listTaetigkeitHistorieController = CreateInstance(listTaetigkeitHistorieController, container);
            result = listTaetigkeitHistorieController;
            return result;
        }
    }


}
