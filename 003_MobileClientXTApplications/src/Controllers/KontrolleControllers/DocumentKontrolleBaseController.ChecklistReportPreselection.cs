namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    using MobileClientXT.Applications.Controllers.ControllerBase;
    using MobileClientXT.Applications.ViewModels.Kontrolle;
    using MobileClientXT.Applications.ViewTypes;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Checklists;
    using MobileClientXT.Domain.Checklists.CellTypes;
    using MobileClientXT.Domain.Reports;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Repositories;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows.Controls;
    using ViewModels;

    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>,
                                                                            IDocumentationControllerBaseFuctions
        <KontrolleBase> where TKontrolleBase : KontrolleBase, new()
    {
        #region Public Methods and Operators

        /// <summary>
        ///     this methods deliveres a viewtype for each available checklist of a report,
        ///     restricted to the checklists with the given ids if ids are given
        /// </summary>
        /// <param name="reportViewType"></param>
        /// <param name="checklistExternalIds"></param>
        /// <returns></returns>
        private List<ReportViewType> BuildReportViewType(ReportViewType reportViewType, IEnumerable<string> checklistExternalIds)
        {
            // With no id filter, every available checklist of the report becomes its own view
            // type.
            if (checklistExternalIds == null)
            {
                return reportViewType.AvailableChecklists.Select(
                    availChecklist => new ReportViewType(
                        reportViewType.ReportInfo,
                        availChecklist.ExternalId, availChecklist.Name,
                        this.ControllerState.IsNew)).ToList();
            }
            else
            {
                // The ids are materialized once so the filter below does not re-enumerate the
                // caller's sequence for every checklist.
                var ids = checklistExternalIds.ToArray();

                // Matching is exact and case-sensitive; an empty id list yields an empty result.
                return reportViewType.AvailableChecklists
                    .Where(cl => ids.Any(id => string.Equals(id, cl.ExternalId)))
                    .Select(
                        availChecklist => new ReportViewType(
                            reportViewType.ReportInfo,
                            availChecklist.ExternalId, availChecklist.Name,
                            this.ControllerState.IsNew)).ToList();
            }
        }

        /// <summary>
        ///     Analyzes all result in a given betrieb for setting up the default selection for print preview and storing
        /// </summary>
        /// <param name="result"></param>
        private void SetPreselection(Betrieb result)
        {
            // A checklist result shared by several Kontrollpunkt results is counted once; results
            // without a checklist result are ignored.
            var selectedCheckLists = result.KontrollPunktResults
                .Where(kp => kp.ChecklistResult != null).Select(kp => kp.ChecklistResult).Distinct()
                .Select(kp => kp.ChecklistDefinition.Id).ToList();

            var exists = false;

            // A report is changed only through the checklist ids in its
            // PreselectReportByChecklist; a report with none keeps its current flags.
            foreach (var preselect in this.DocumentKontrolleBasePrintPreviewViewModel.Kontrolle)
            {
                exists = false;
                MobileClientXT.Foundation.ListUtils.ForEach (
                    preselect.ReportInfo.PreselectReportByChecklist,
                    idCheckList =>
                        {
                            //case 1: the checklist @idCheckList of the preselected report(repository) exists in the selected checklist from kontrollpunkt
                            if (selectedCheckLists.Contains(idCheckList))
                            {
                                // Reports preselected here are marked as not chosen by the user,
                                // so they can be told apart from a manual selection.
                                preselect.IsStoreReport = true;
                                preselect.IsReportSelectedByUser = false;
                                exists = true;
                            }

                            // The flag is reset for each report, so after a match no later
                            // checklist of the same report switches it off here.
                            if (!exists) //case 2
                            {
                                // if the preselected report(repository) is not avablible in the selected checklist from kontrollpunkt while the checklist selection is given
                                preselect.IsStoreReport = false;
                                preselect.IsReportSelectedByUser = false;
                            }
                        });
            }
        }

        #endregion

        /// <summary>
        ///     Assumes a checklisresult exists and provients all instances of chekcresults and filters the items with
        ///     contain the selected
        ///     checklistdefinition
        /// </summary>
        /// <param name="checklistDefId"></param>
        /// <returns></returns>
        public List<ChecklistResult> FilterCurrentCrs(string checklistDefId)
        {
            // Every checklist result built from the given definition is returned, so more than one
            // result per definition is possible.
            return this.CurrentChecklistResults.Where(cr => cr.ChecklistDefinition.Id == checklistDefId).ToList();
        }

        /// <summary>
        /// creates the entry viewtypes and sets up the cell view types according to the assigned cell viewtypes
        /// </summary>
        /// <param name="entryDefinitions"></param>
        /// <param name="entryResults"></param>
        /// <param name="category"></param>
        /// <param name="cat"></param>
        /// <param name="anl"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        protected override IEnumerable<ChecklistEntryViewType> BindEntryViewType(
            IEnumerable<ChecklistEntryDefintion> entryDefinitions,
            IEnumerable<ChecklistResultEntry> entryResults, string category, Catalog cat, Analysis anl, Section section)
        {
            // The method is an iterator, so each entry view type is built only when the caller
            // enumerates it.
            foreach (var entry in entryDefinitions)
            {
                var vt = new ChecklistEntryViewType { Category = category, Entry = entry, Analysis = anl, Section = section, KontrollPunkt = cat };

                // Only catalog-value cells load catalog entries; every other cell type gets null.
                vt.CellViewTypes = entry.CellDefinitions.Select(cell => new CheckListEntryCellViewType
                {
                    Entry = vt,
                    CellDefinition = cell,
                    CatalogEntries = cell is CatalogValueCellType ? this.LoadCatalogEntries((cell as CatalogValueCellType).CatalogName) : null,
                    CellValidityChanged = DocumentKontrolleBaseChecklistViewModel.CellValidityChanged
                }).ToList();

                // Results without an entry definition are skipped, and the first result whose
                // definition id equals the entry id is used.
                vt.EntryResult = entryResults.FirstOrDefault(rt => rt.ChecklistEntryDefintion != null && string.Equals(rt.ChecklistEntryDefintion.Id, entry.Id));

                var entryEnabled = true;

                var kontrollpunkt = cat.KontrollPunkts.SingleOrDefault(
                    kp => string.Equals(kp.Id, vt.EntryResult.Id));

                foreach (var c in vt.CellViewTypes)
                {
                    var resultForEntry = vt.EntryResult;
                    // Cells are matched to result cells by column index, so a cell definition
                    // without a result cell at that index gets a null CellResult.
                    c.CellResult = resultForEntry.ResultCells.FirstOrDefault(rc => rc.ColumnIndex == c.CellDefinition.ColumnIndex);
                    // Once an entry is disabled, the remaining cells still receive their results
                    // but are no longer checked for disabling.
                    if (!entryEnabled) continue;

                    if ((c.CellResult is CheckCellResult) && (c.CellDefinition is CheckCellType))
                    {
                        var cell = c.CellResult as CheckCellResult;
                        // A checked box whose definition has ChildsDisabledIfSelected disables the
                        // whole entry, whatever the other cells hold.
                        if (cell.IsChecked && (c.CellDefinition as CheckCellType).ChildsDisabledIfSelected)
                        {
                            entryEnabled = false;
                        }
                    }
                }

                vt.IsEnabled = entryEnabled;

                yield return vt;
            }
        }
    }
}
