using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Reports;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    /// <summary>
    /// Members the other parts call: store preparation, binding, file and picture counts, the
    /// mandatory-measure checks, prefill selection and the preview/checklist change handlers.
    /// </summary>
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase>
    {
        #region Store

        /// <summary>
        /// Binds every view model into the inspection. On a final store the attachments and
        /// reports are rendered and their identifiers recorded as the selection; an unfinished
        /// store renders nothing and keeps the existing documents.
        /// </summary>
        protected override TKontrolleBase PrepareObjectForStore(TKontrolleBase obj, bool unfinished = false)
        {
            obj = Bind(obj, binder => true, unfinished);

            if (!unfinished)
            {
                obj.AttachedDocuments.Clear();
                var selectedExtensionsAndReports = new List<string>();
                selectedExtensionsAndReports.AddRange(StoreAttachments(obj));
                selectedExtensionsAndReports.AddRange(StoreReports(obj));
                obj.SetSelectedExtensionsAndReports(selectedExtensionsAndReports);
            }

            return obj;
        }

        /// <summary>
        /// Writes the view models accepted by the filter into the instance, in the order of
        /// bindingInfos, and returns the bound instance.
        /// </summary>
        protected TKontrolleBase Bind(TKontrolleBase instance, Func<BindingInfo, bool> filter, bool unfinished)
        {
            if (instance == null || bindingInfos == null)
            {
                return instance;
            }

            KontrolleBase result = instance;
            foreach (var bindingInfo in bindingInfos.Where(filter))
            {
                result = bindingInfo.ViewModel.BindToModel(result);
            }

            return (TKontrolleBase)result;
        }

        /// <summary>
        /// Stores the given activity through this controller: it becomes Current and the store
        /// command runs for the current business.
        /// </summary>
        private void StoreTkWithCurrentBetrieb(TaetigkeitBase taetigkeit)
        {
            var kontrolle = taetigkeit as TKontrolleBase;
            if (kontrolle != null)
            {
                kontrolle.Betrieb = CurrentBetrieb;
                Current = kontrolle;
            }

            StoreCommand.Execute(null);
        }

        #endregion

        #region Files and pictures

        private void SetFilesCount()
        {
            var files = AttachedFileRepository.FindByOwner(Current.Id ?? TMP_FILE_ID);
            DocumentKontrolleBaseViewModel.AnzahlSelectedFiles = files.Count(af => af.FileType == AttachedFileType.afGeneric).ToString();
        }

        private void SetPicturesCount()
        {
            var files = AttachedFileRepository.FindByOwner(Current.Id ?? TMP_PICTURE_ID);
            DocumentKontrolleBaseViewModel.AnzahlSelectedPics = files.Count(af => af.FileType == AttachedFileType.afImage).ToString();
        }

        /// <summary>
        /// Pictures of the whole inspection; an inspection without an id yet uses TMP_PICTURE_ID.
        /// </summary>
        private void AddPictures2Kontrolle(object noobj)
        {
            SelectPictures(Current.Id ?? TMP_PICTURE_ID);
        }

        /// <summary>
        /// Starts the picture selection for the given owner (the inspection, a control point or a
        /// checklist entry result).
        /// </summary>
        private void SelectPictures(string ownerId)
        {
            ProcessContainerViewModel.CurrentBetrieb = Current.Betrieb;

            var selectPicturesController = selectPicturesControllerFactory.GetSelectPicturesController(this.container);
            selectPicturesController.SafeAddLeaveCurrentProcessQueryHandler(HandleLeaveSelectPictures);
            selectPicturesController.SafeAddAfterProcessFinishedHandler(HandleProcessFinishedSelectPictures);
            selectPicturesController.StartSelectPictures(ownerId, (Current.Aktenzeichen ?? string.Empty).EnsureSafeFileName());
        }

        #endregion

        #region Measures and violations

        /// <summary>
        /// Rebuilds the violations offered to the measures from the control points marked as
        /// violation. Entries for points that are still violations are kept and updated; with
        /// updateMassnahmen the assignments to points that are no longer violations are removed.
        /// </summary>
        private void AssignAvailableVerstossList(bool updateMassnahmen)
        {
            if (DocumentMassnahmenViewModel == null)
            {
                return;
            }

            var previous = DocumentMassnahmenViewModel.AvailableVerstossList ?? new List<VerstossForMassnahmeViewType>();
            var verstoesse = new List<VerstossForMassnahmeViewType>();

            if (DocumentKontrolleBasePunktViewModel != null && DocumentKontrolleBasePunktViewModel.KontrollBereiche != null)
            {
                foreach (var bereich in DocumentKontrolleBasePunktViewModel.KontrollBereiche)
                {
                    if (bereich.KontrollPunkte == null) continue;

                    foreach (var punkt in bereich.KontrollPunkte.Where(kp => kp.IsVerstoss && kp.KontrollPunkt != null))
                    {
                        var kontrollPunkt = punkt.BindToModel(punkt.KontrollPunkt);
                        var verstoss = previous.FirstOrDefault(v => v.OriginalKontrollPunkt != null && v.OriginalKontrollPunkt.Equals(kontrollPunkt));
                        if (verstoss != null)
                        {
                            verstoss.Update(kontrollPunkt);
                        }
                        else
                        {
                            verstoss = new VerstossForMassnahmeViewType(kontrollPunkt);
                        }

                        verstoesse.Add(verstoss);
                    }
                }
            }

            DocumentMassnahmenViewModel.AvailableVerstossList = verstoesse;

            if (updateMassnahmen && DocumentMassnahmenViewModel.MassnahmeList != null)
            {
                foreach (var massnahme in DocumentMassnahmenViewModel.MassnahmeList)
                {
                    foreach (var zuordnung in massnahme.MassnahmeZuordnungList
                                 .Where(mz => mz.VerstossForMassnahme != null && !verstoesse.Contains(mz.VerstossForMassnahme)).ToList())
                    {
                        massnahme.MassnahmeZuordnungList.Remove(zuordnung);
                    }
                }
            }
        }

        /// <summary>
        /// Violations are recorded, but no measure at all.
        /// </summary>
        private bool GetIsVerstoesseKeineMassnahme()
        {
            AssignAvailableVerstossList(false);
            return DocumentMassnahmenViewModel.AvailableVerstossList.Count > 0 && DocumentMassnahmenViewModel.MassnahmeList.Count == 0;
        }

        /// <summary>
        /// Violations and measures are recorded, but no measure is assigned to any violation.
        /// </summary>
        private bool GetIsVerstoesseOhneMassnahme()
        {
            AssignAvailableVerstossList(false);
            return DocumentMassnahmenViewModel.AvailableVerstossList.Count > 0
                   && DocumentMassnahmenViewModel.MassnahmeList.Count > 0
                   && !DocumentMassnahmenViewModel.MassnahmeList.Any(m => m.MassnahmeZuordnungList.Any(mz => mz.VerstossForMassnahme != null));
        }

        /// <summary>
        /// At least one violation is assigned to no measure.
        /// </summary>
        private bool GetIsAnyVerstossOhneMassnahme()
        {
            AssignAvailableVerstossList(false);
            var assigned = DocumentMassnahmenViewModel.MassnahmeList
                .SelectMany(m => m.MassnahmeZuordnungList)
                .Select(mz => mz.VerstossForMassnahme)
                .Where(v => v != null)
                .ToList();
            return DocumentMassnahmenViewModel.AvailableVerstossList.Any(v => !assigned.Contains(v));
        }

        /// <summary>
        /// Measures are recorded although the inspection has no violation.
        /// </summary>
        private bool GetIsMassnahmeOhneAnyVerstoss()
        {
            AssignAvailableVerstossList(false);
            return DocumentMassnahmenViewModel.MassnahmeList.Count > 0 && DocumentMassnahmenViewModel.AvailableVerstossList.Count == 0;
        }

        #endregion

        #region Prefill

        /// <summary>
        /// Offers the earlier inspections of the business for prefilling the violations; the view
        /// model opens the selection popup when the list is not empty.
        /// </summary>
        private void SelectPrefillKontrolleInstance()
        {
            var lastInstances = ProvideLastValidInstances(Current.Betrieb);
            if (lastInstances == null || lastInstances.Item1 == null || lastInstances.Item1.Count == 0)
            {
                MessageWindowService.ShowInfoMessage(i18N.Loc("NichtVorbelegbar_Title"), i18N.Loc("NichtVorbelegbar"));
                return;
            }

            DocumentKontrolleBasePunktViewModel.LastKontrollInstances = new Tuple<ObservableCollection<KontrolleBase>, Func<string, KontrolleBase>>(
                new ObservableCollection<KontrolleBase>(lastInstances.Item1.Cast<KontrolleBase>()),
                id => lastInstances.Item2 != null ? lastInstances.Item2(id) : null);
        }

        #endregion

        #region Allgemeine Kontrolldaten 2

        private void DocumentAllgemeineKontrolldaten2()
        {
            if (!AllowStartSubProcess())
            {
                return;
            }
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();

            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("AllgemeineKontrolldaten"));
            SetSwipes4Kontrolle(KontrolleProcessStepElement.AllgemeneKontrolldaten2);

            DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentKontrolleBaseDatenBViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();

            DocumentKontrolleBaseViewModel.RecalcBoundings();
        }

        #endregion

        #region Change handlers

        /// <summary>
        /// A newly selected report is rendered with the current edit state, its stored options and
        /// its signatures; the result arrives through HandleRenderingComplete.
        /// </summary>
        protected void PrintPreviewKontrolleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SelectedReport")
            {
                return;
            }

            var report = printPreviewKontrolleViewModel.SelectedReport;
            if (report == null)
            {
                return;
            }

            printPreviewKontrolleViewModel.StartWait();

            Current = Bind(Current, binder => true, true);
            printPreviewKontrolleViewModel.VersionInfo = string.Format("{0} {1}", i18N.Loc("FormularVersion"), report.ReportInfo.Version);

            List<ReportInfoTag> storedOptions;
            Current.ReportProperties.TryGetValue(report.Identifier, out storedOptions);
            printPreviewKontrolleViewModel.StoredReportOptionsInfo = storedOptions ?? new List<ReportInfoTag>();

            Current.GivenSignature = report.ReportSignatures;
            if (!string.IsNullOrEmpty(report.MappedChecklistId))
            {
                Current.SetSpecificChecklistResultForReport(report.MappedChecklistId, report.ReportInfo.GetTag("ShowCheckedChecklistItemsOnly") == null);
            }

            ReportManager.RenderReportAsync(report.Identifier, report.Title, Current);
        }

        /// <summary>
        /// Selecting a checklist loads its entries (with the stored result) in the background.
        /// </summary>
        private void DocumentKontrolleBaseChecklistViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SelectedChecklist")
            {
                return;
            }

            var selected = DocumentKontrolleBaseChecklistViewModel.SelectedChecklist;
            if (selected == null || checklistLoader == null || checklistLoader.IsBusy)
            {
                return;
            }

            DocumentKontrolleBaseChecklistViewModel.StartWait();
            // The control points go along so that checklist entries linked to a point show it.
            var kontrollPunkte = Current.KontrollBereiche != null
                ? Current.KontrollBereiche.Where(kb => kb.KontrollPunkte != null).SelectMany(kb => kb.KontrollPunkte).ToList()
                : new List<KontrollPunktBase>();
            checklistLoader.RunWorkerAsync(new ChecklistLoaderParams(
                selected.Id,
                selected.ChecklistResult,
                kontrollPunkte,
                DocumentKontrolleBaseChecklistViewModel.GetViewPortWidth(),
                GetUserTitelWidthForChecklist(selected.ExternalId)));
        }

        #endregion

        /// <summary>
        /// Log of problems while a checklist is loaded, e.g. a catalog type that cannot be found.
        /// </summary>
        private static class ChecklistLogger
        {
            private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("Checklist");

            public static void Error(string message, Exception exception, string catalogType)
            {
                Log.Error(exception, "{0} (Katalog: {1})", message, catalogType);
            }
        }
    }
}
