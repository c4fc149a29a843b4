/*
 * Builds the list of reports shown in the Kontrolle print preview and renders the chosen ones as
 * PDF attachments of the inspection. The full report set in allAvailableReports is split into
 * unmapped reports, reports mapped to selected checklists and reports mapped to attachments marked
 * for creation, and SetReports joins these into the preview view model. Preselection runs in two
 * stages: PreselectStoredReports restores stored choices and IsReportSelectedByUser flags when an
 * existing Kontrolle is opened, and entering the preview applies checklist-based preselection
 * before Kontrollbereich-based preselection, which skips reports the checklist pass claims.
 * StoreReports renders the mobile reports on a task and the stored reports inline, attaching every
 * resulting PDF to the Kontrolle. HandleRenderingComplete hands a finished preview PDF to the
 * document view model.
 */
namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    using MobileClientXT.Applications.Controllers.ControllerBase;
    using MobileClientXT.Applications.Services;
    using MobileClientXT.Applications.Services.Reporting;
    using MobileClientXT.Applications.ViewModels;
    using MobileClientXT.Applications.ViewModels.Kontrolle;
    using MobileClientXT.Applications.ViewTypes;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Reports;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Services;
    using MobileClientXT.UI.Shared.Services;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
            where TKontrolleBase : KontrolleBase, new()
    {
        #region Methods


        /// <summary>
        /// Rebuilds the preview list from the lists last produced by SetChecklistReports and
        /// SetAttachmentReports. Order is unmapped reports first, then checklist reports, then
        /// attachment reports.
        /// </summary>
        private void SetReports()
        {
            if (allAvailableReports == null) return;

            // 1. Tip: unmappedReports + availableChecklistReports + availableAttachmentReports 
            List<ReportViewType> list = allAvailableReports.Where(rep => string.IsNullOrEmpty(rep.MappedChecklistId)).ToList();
            list.AddRange(availableChecklistReports);
            list.AddRange(availableAttachmentReports);
            printPreviewKontrolleViewModel.AvailableReports = list;
        }

        private void SetChecklistReports(AvailableChecklistDefinitionViewType changedChecklistDefinitionViewType = null)
        {
            if (availableChecklists == null || allAvailableReports == null) return;

            var externalChecklistDefinitionIds = availableChecklists.Where(avcl => avcl.IsSelected).Select(avcl => avcl.ExternalId);
            // A report is kept when its MappedChecklistId equals the ExternalId of any selected
            // checklist, ignoring case. For example, selected ids "CL1" and "CL2" keep reports
            // mapped to "cl2" but drop those mapped to "CL3".
            availableChecklistReports = allAvailableReports.Where(rep => externalChecklistDefinitionIds.Any(id => string.Equals(id, rep.MappedChecklistId, StringComparison.InvariantCultureIgnoreCase))).ToList();

            if (changedChecklistDefinitionViewType == null) return;
            if (!changedChecklistDefinitionViewType.IsSelected) return;

            // Only the report mapped to the changed checklist gets its store flag set, so store
            // choices made for the other selected checklists stay as they are.
            var matchingReport = availableChecklistReports.FirstOrDefault(rep => string.Equals(rep.MappedChecklistId, changedChecklistDefinitionViewType.ExternalId));
            if (matchingReport != null) matchingReport.IsStoreReport = configurationService.GetUserSettings().IsAutoGenerateChecklistDocument;
        }

        /// <summary>
        /// Works like SetChecklistReports, but for attachments. Here an attachment's Identifier is
        /// matched against a report's MappedChecklistId, ignoring case. The auto-generate setting
        /// used is the one for attachment documents.
        /// </summary>
        private void SetAttachmentReports(AvailableAttachmentViewType changedAttachmentViewType = null)
        {
            if (availableAttachments == null || allAvailableReports == null) return;

            var externalAttachmentIds = availableAttachments.Where(ava => ava.IsCreateAttachment).Select(ava => ava.Identifier);
            availableAttachmentReports = allAvailableReports.Where(rep => externalAttachmentIds.Any(id => string.Equals(id, rep.MappedChecklistId, StringComparison.InvariantCultureIgnoreCase))).ToList();

            if (changedAttachmentViewType == null) return;
            if (!changedAttachmentViewType.IsCreateAttachment) return;

            // The changed attachment is located here through the report's Identifier rather than
            // through MappedChecklistId.
            var matchingReport = availableAttachmentReports.FirstOrDefault(rep => string.Equals(rep.Identifier, changedAttachmentViewType.Identifier));
            if (matchingReport != null) matchingReport.IsStoreReport = configurationService.GetUserSettings().IsAutoGenerateAttachmentDocument;
        }

        private void ResetPrintPreview()
        {
            printPreviewKontrolleViewModel.IsEnableSignatures = true;
        }

        /// <summary>
        /// Renders every report that is to be stored and adds the PDFs to
        /// localInstance.AttachedDocuments. The returned list holds the SelectionIdentifier of each
        /// stored report rendered in the main loop. Mobile reports add documents but no
        /// identifiers. An empty list is returned when no preview view model exists.
        /// </summary>
        private List<string> StoreReports(KontrolleBase localInstance)
        {
            var result = new List<string>();

            if (printPreviewKontrolleViewModel == null) return result;

            // The list is rebuilt first so that checklist or attachment selections made since the
            // preview was last shown are included.
            SetReports();

            var reports = printPreviewKontrolleViewModel.AvailableReports;

            // For filenames
            var namesuffix = string.Format("_{1:yyyyMMdd}_{0}", localInstance.Betrieb.BetriebNr, localInstance.StartTime);

            // Mobile reports (the mobilReports field, captured here as a tuple) render on a worker
            // thread that finishes before the loop below renders the selected reports on the calling thread.
            // Their documents are only added to AttachedDocuments after Wait(), so the list is
            // changed from one thread only.
            Task<List<AttachedDocument>> taskMobilReports = new Task<List<AttachedDocument>>(param =>
            {
                // Every mobile report in the tuple's list is rendered, whatever its IsStoreReport
                // or Usage. A null render result is skipped and produces no document.
                List<AttachedDocument> docs = new List<AttachedDocument>();
                var tuppel = param as System.Tuple<KontrolleBase, List<ReportViewType>>;
                foreach (var report in tuppel.Item2)
                {
                    // A formatted title is used as the document name as it stands. Without one,
                    // the report title plus namesuffix is used; for example, Betrieb number "B1"
                    // yields "Title_yyyyMMdd_B1", with the start day placed before the number.
                    var title = report.ReportInfo.HasTitleFormat ? report.ReportInfo.GetFormattedTitle(localInstance) : null;
                    var result1 = ReportManager.RenderReport(report.Identifier, string.IsNullOrEmpty(title) ? report.Title : title, tuppel.Item1);
                    if (result1 != null)
                    {
                        var attDoc = new AttachedDocument
                        {
                            SourceExtension = report.SelectionIdentifier,
                            Name = string.IsNullOrEmpty(title) ? report.Title + namesuffix : title,
                            Class = report.AttachedDocumentClass
                        };
                        attDoc.AddDocumentInstance(result1.PdfRenderResult, AttachedDocumentFormat.adfPDF);
                        docs.Add(attDoc);
                    }
                }
                return docs;
            }, new Tuple<KontrolleBase, List<ReportViewType>>(localInstance, mobilReports));
            // Kick off the task
            taskMobilReports.Start();
            taskMobilReports.Wait();


            foreach (var report in reports)
            {
                // Because && binds tighter than ||, a report is rendered when it is marked for
                // storing and its Usage is below MobilAutomatic, or whenever its Usage is Bericht,
                // whatever its store flag.
                if (report.IsStoreReport && report.Usage < ReportUsage.MobilAutomatic || report.Usage == ReportUsage.Bericht)
                {
                    // localInstance is shared by all reports in this loop, so each report's
                    // signatures must be set before it renders. Otherwise the signatures of the
                    // previous report would appear in the PDF.
                    localInstance.GivenSignature = report.ReportSignatures; // Pass signatures to attachment and all elements used in the PDF-Export

                    if (!string.IsNullOrEmpty(report.MappedChecklistId))
                    {
                        //!!! Mobil Conditions - Show All Items on Mobil Report
                        localInstance.SetSpecificChecklistResultForReport(report.MappedChecklistId, report.ReportInfo.GetTag("ShowCheckedChecklistItemsOnly") == null);
                    }

                    var title = report.ReportInfo.HasTitleFormat ? report.ReportInfo.GetFormattedTitle(localInstance) : null;
                    var renderResult = ReportManager.RenderReport(report.Identifier, string.IsNullOrEmpty(title) ? report.Title : title, localInstance);
                    if (renderResult != null)
                    {
                        var attDoc = new AttachedDocument
                        {
                            SourceExtension = report.SelectionIdentifier,
                            Name = string.IsNullOrEmpty(title) ? report.Title + namesuffix : title,
                            Class = (report.AttachedDocumentClass == AttachedDocumentClass.adcUnknown) ? AttachedDocumentClass.adcKontrollBericht : report.AttachedDocumentClass
                        };
                        attDoc.AddDocumentInstance(renderResult.PdfRenderResult, AttachedDocumentFormat.adfPDF);
                        localInstance.AttachedDocuments.Add(attDoc);
                        result.Add(report.SelectionIdentifier);
                    }
                }
            }

            // Wait() blocks until every mobile report has rendered. An exception thrown inside the
            // task comes back out of the first Wait() as an AggregateException.
            taskMobilReports.Wait();
            // The mobile documents are appended after those from the loop, so they follow them in
            // AttachedDocuments.
            localInstance.AttachedDocuments.AddRange(taskMobilReports.Result);

            return result;
        }

        /// <summary>
        /// Unsubscribes the preview from rendering events and frees the shown document. Both steps
        /// are skipped when no preview view model was ever created.
        /// </summary>
        private void ExitPrintPreview()
        {
            if (printPreviewKontrolleViewModel == null) return;
            ReportManager.RenderingCompleted -= HandleRenderingComplete;
            documentPrintViewModel.DisposeDocument();
        }

        /// <summary>
        /// Reports whether any report carries a signature. With remove set, the user is first asked
        /// whether to discard them. Yes clears the signatures of all reports and revalidates the
        /// preview. No returns the UI to the print preview part.
        /// </summary>
        protected bool SignaturesProvided(bool remove = true)
        {
            if (allAvailableReports == null) return false;

            if (allAvailableReports.Any(rep => rep.IsSignatureProvided))
            {
                if (remove)
                {
                    if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("SignatureRemove_Title"), i18N.Loc("SignatureRemove")))
                    {
                        allAvailableReports.ForEach(rep => rep.ResetSignatures());
                        printPreviewKontrolleViewModel.ValidatePrintPreview();
                    }
                    else if (DocumentKontrolleBaseViewModel != null)
                    {
                        DocumentKontrolleBaseViewModel.SelectedPart = "btnPrintPreview";
                    }
                }
            }

            // The check runs again after the prompt, so the result reflects any signatures reset
            // there.
            return (allAvailableReports.Any(rep => rep.IsSignatureProvided));
        }

        /// <summary>
        /// For an existing Kontrolle, marks as stored every report whose SelectionIdentifier is in
        /// the saved selection, and always every Bericht report. New Kontrollen skip both this and
        /// the IsReportSelectedByUser restoration.
        /// </summary>
        private void PreselectStoredReports(KontrolleBase kontrolle, IList<ReportViewType> reports, bool isNew)
        {

            if (isNew)
                return;

            if (reports != null && kontrolle != null)
            {
                // Preselect stored reports
                foreach (var rep in reports)
                    rep.IsStoreReport = kontrolle.IsExtensionOrReportWithIdSelected(rep.SelectionIdentifier) || (rep.Usage == ReportUsage.Bericht);
            }
            setReporstSelectedByUser(kontrolle, reports);

        }

        /// <summary>
        /// Restores IsReportSelectedByUser from the semicolon-separated saved selection. For
        /// example, "R1;R2" becomes the list ["R1", "R2"]; a null value becomes an empty list.
        /// </summary>
        private void setReporstSelectedByUser(KontrolleBase kontrolle, IList<ReportViewType> availableReports)
        {
            var selectedByUserReportList = kontrolle.SelectedExtensionsAndReports == null ? new List<string>() : kontrolle.SelectedExtensionsAndReports.Split(';').ToList();
            // This filter guarantees a non-null MappedChecklistId for the Equals call in
            // existExternalIdInSupportedChecklistDefinitionIds.
            IList<ReportViewType> mappedChecklistReports = availableReports.Where(rep => rep.MappedChecklistId != null).ToList();
            IList<ReportViewType> hasPreselectByChecklistIdInReport = availableReports.Where(rep => rep.ReportInfo.PreselectReportByChecklist != null).ToList();
            foreach (var preselectRep in hasPreselectByChecklistIdInReport)
            {
                if (selectedByUserReportList.Exists(r => preselectRep.SelectionIdentifier.Equals(r)))
                {
                    // The two branches make the flag true exactly when the saved choice differs
                    // from what checklist mapping implies. A saved report with a mapped checklist
                    // report gets false; an unsaved one with such a mapping gets true.
                    preselectRep.IsReportSelectedByUser = !existExternalIdInSupportedChecklistDefinitionIds(preselectRep, mappedChecklistReports);
                }
                else
                {
                    preselectRep.IsReportSelectedByUser = existExternalIdInSupportedChecklistDefinitionIds(preselectRep, mappedChecklistReports);
                }
            }
            // With at least one checked, named Kontrollbereich, Kontrollbereich-preselected
            // reports missing from the saved selection are flagged as user choices.
            // SetPreselectReportByKontrollPunkt skips flagged reports, so they stay unselected.
            if (kontrolle.KontrollBereiche != null && kontrolle.KontrollBereiche.Exists(kb => kb.IsKontrolliert && kb.Name != null))
            {
                var preselectedReportsByDispInstanceKbName = allAvailableReports.FindAll(rep => rep.ReportInfo.PreselectReportIfKontrollBereich && !rep.IsReportSelectedByUser);
                foreach (var reportViewType in preselectedReportsByDispInstanceKbName)
                {
                    if (!selectedByUserReportList.Exists(r => reportViewType.SelectionIdentifier.Equals(r)))
                    {
                        reportViewType.IsReportSelectedByUser = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true on the first ExternalId in the report's PreselectReportByChecklist that
        /// equals, case-sensitively, the MappedChecklistId of any given report. An empty preselect
        /// list yields false.
        /// </summary>
        private bool existExternalIdInSupportedChecklistDefinitionIds(ReportViewType preselectRep, IList<ReportViewType> mappedChecklistReports)
        {
            //ExternalID's in PreselectReportByChecklist (Report - attribute) (security check)
            foreach (var checklistExternalId in preselectRep.ReportInfo.PreselectReportByChecklist)
            {
                foreach (var checklistReport in mappedChecklistReports)
                {
                    if (checklistReport.MappedChecklistId.Equals(checklistExternalId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears reportoptions that will not come from config file
        /// </summary>
        private void ClearUnwantedReportOptions()
        {
            // Example: keys "_clear_Note" and "Note_clear_" both get an empty value, while "Note"
            // keeps its value.
            if (printPreviewSettings == null) return;

            foreach (KeyValuePair<string, List<ReportInfoTag>> pair in printPreviewSettings.Container)
            {
                foreach (ReportInfoTag li in pair.Value)
                {
                    if (li.Key.StartsWith("_clear_") || li.Key.EndsWith("_clear_"))
                        li.Value = "";
                }
            }
        }


        /// <summary>
        /// False until SetReports has put at least one report into the view model.
        /// </summary>
        private bool CanPrintPreviewKontrolle()
        {
            return printPreviewKontrolleViewModel != null && printPreviewKontrolleViewModel.AvailableReports != null && printPreviewKontrolleViewModel.AvailableReports.Count > 0;
        }

        /// <summary>
        /// Switches the detail area to the print preview and refreshes its report selection.
        /// SetReports must run before a report is selected, so that the first available report can
        /// be chosen. InstanceKontrolle must be set before SetPreselectReportByKontrollPunkt, which
        /// reads its KontrollBereiche.
        /// </summary>
        private void PrintPreviewKontrolle()
        {
            if (!AllowStartSubProcess()) return;

            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();
            DocumentKontrolleBaseViewModel.KontrolleDetailView = printPreviewKontrolleViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
            DocumentKontrolleBaseViewModel.RecalcBoundings();

            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("VorschauKontrollbericht"));

            SetReports();

            // refresh preview!!
            if (printPreviewKontrolleViewModel.SelectedReport != null)
            {
                // The selection is unchanged, so no assignment happens here. Calling the
                // SelectedReport handler directly re-renders the preview for the current report.
                PrintPreviewKontrolleViewModelPropertyChanged(this, new PropertyChangedEventArgs("SelectedReport"));
            }
            else
            {
                // An empty report list leaves SelectedReport null.
                printPreviewKontrolleViewModel.SelectedReport = printPreviewKontrolleViewModel.AvailableReports.FirstOrDefault();
            }
            printPreviewKontrolleViewModel.InstanceKontrolle = Current;
            // Checklist preselection runs first, because the Kontrollbereich pass below excludes
            // reports that IsReportPreselectByChecklist claims.
            SetPreselectReportByChecklist();
            SetPreselectReportByKontrollPunkt();
            SetSwipes4Kontrolle(KontrolleProcessStepElement.Vorschau);
            SetReportSettings(false);
        }

        /// <summary>
        /// Among Kontrollbereich-preselected reports that carry no user flag and are not claimed by
        /// a selected checklist, all are stored when a checked, named Kontrollbereich exists.
        /// Otherwise none of them are stored. Either way the user flag is cleared.
        /// </summary>
        private void SetPreselectReportByKontrollPunkt()
        {
            if (printPreviewKontrolleViewModel.InstanceKontrolle.KontrollBereiche != null)
            {
                var preselectedReportsByDispInstanceKbName = allAvailableReports.FindAll(rep => rep.ReportInfo.PreselectReportIfKontrollBereich && !rep.IsReportSelectedByUser && !IsReportPreselectByChecklist(rep));
                //man muss zuerst kontrolle speichern wenn man zuerst an KontrolleBereiche mindestens einen kontrollpunkt setztzt, daher der boolean "IsKontrolliert"
                if (printPreviewKontrolleViewModel.InstanceKontrolle.KontrollBereiche.Exists(kb => kb.IsKontrolliert && kb.Name != null))
                {
                    preselectedReportsByDispInstanceKbName.ForEach(rep => { rep.IsStoreReport = true; rep.IsReportSelectedByUser = false; });
                }
                else
                {
                    preselectedReportsByDispInstanceKbName.ForEach(rep => { rep.IsStoreReport = false; rep.IsReportSelectedByUser = false; });
                }

            }
        }

        /// <summary>
        /// True when any report with the same Identifier has no user flag and lists, in
        /// PreselectReportByChecklist, the ExternalId of a currently selected checklist. Without
        /// checklists the answer is false.
        /// </summary>
        private bool IsReportPreselectByChecklist(ReportViewType report)
        {
            if (availableChecklists == null) return false;


            var preselectedReportsByDispInstanceKbName = allAvailableReports.FindAll(
                rep =>
                rep.ReportInfo.PreselectReportByChecklist != null
                && !rep.IsReportSelectedByUser
                && rep.Identifier.Equals(report.Identifier));

            var selectedCheckLists = availableChecklists.FindAll(checkL => checkL.IsSelected).Select(id => id.ExternalId).ToList();
            bool result = false;
            preselectedReportsByDispInstanceKbName.ForEach(r => r.ReportInfo.PreselectReportByChecklist.ForEach(r2 =>
            {
                if (selectedCheckLists.Contains(r2)) { result = true; }
            }));

            return result;
        }

        /// <summary>
        /// Each report with a checklist preselect list and no user flag is stored exactly when one
        /// of its listed ExternalIds belongs to a selected checklist, compared case-sensitively.
        /// Its user flag is cleared in both outcomes, so later changes of the checklist selection
        /// move it again.
        /// </summary>
        private void SetPreselectReportByChecklist()
        {
            if (availableChecklists == null) return;


            var preselectedReportsByDispInstanceKbName = allAvailableReports.FindAll(rep => rep.ReportInfo.PreselectReportByChecklist != null && !rep.IsReportSelectedByUser);

            var selectedCheckLists = availableChecklists.FindAll(checkL => checkL.IsSelected).Select(id => id.ExternalId).ToList();

            preselectedReportsByDispInstanceKbName.ForEach(rep =>
            {
                bool exists = false;
                foreach (var checklistExternalId in rep.ReportInfo.PreselectReportByChecklist)
                {
                    foreach (var selectedCheckList in selectedCheckLists)
                    {
                        if (selectedCheckList.Equals(checklistExternalId))
                        {
                            exists = true;
                        }
                    }

                }
                if (exists)
                {
                    rep.IsStoreReport = true;
                    rep.IsReportSelectedByUser = false;
                }
                else
                {
                    rep.IsStoreReport = false;
                    rep.IsReportSelectedByUser = false;
                }
            });
        }

        private void ConfigurationChangedPrintPreview()
        {
            if (documentPrintViewModel == null) return;
            // The integer user setting is cast directly to the ZoomLevel enum.
            documentPrintViewModel.DocumentZoomLevel = (Views.ZoomLevel)configurationService.GetUserSettings().DocumentZoomLevel;
        }

        /// <summary>
        /// Shows a finished preview PDF only when the render result has a non-empty buffer, so an
        /// empty or missing result keeps the previous document. The wait indicator stops and the
        /// scroll position is restored in every case where both view models exist.
        /// </summary>
        protected void HandleRenderingComplete(object sender, RenderResultEventArgs e)
        {
            if (documentPrintViewModel == null || printPreviewKontrolleViewModel == null) return;

            if (e.RenderResult != null)
                if (e.RenderResult.PdfRenderResult != null)
                    if (e.RenderResult.PdfRenderResult.Length > 0)
                        documentPrintViewModel.PdfDocumentBuffer = e.RenderResult.PdfRenderResult;

            printPreviewKontrolleViewModel.StopWait();
            printPreviewKontrolleViewModel.RestoreVerticalScrollPosition();
        }

        #endregion
    }
}
