/*
 * Manages the risk-checklist step of a control document and saves per-checklist title column
 * widths to the user settings. IntitalizeRiskChecklist must run first: it builds the command that
 * opens the checklist, creates and configures RiskChecklistViewModel, and registers a binder that
 * moves the current document's RiskAssessmentResult between model and view model.
 * PrepareRiskChecklist then either starts a fresh result or loads a stored one. StartRiskChecklist
 * swaps that view into the detail area.
 */
namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Waf.Applications;

    using AutoMapper;

    using MobileClientXT.Applications.Controllers.ControllerBase;
    using MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation;
    using MobileClientXT.Applications.Views;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.Domain.Checklists;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.UI.Shared.Services;

    using ViewModels;
    using ViewModels.Kontrolle;
    using ViewModels.Risikobeurteilung;

    using ViewTypes;

    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
        #region Methods
        #region RiskAssesment
        /// <summary>
        /// Rebuilds the whole UserChecklistConfigurations array from AvailableChecklists, so stored
        /// entries for checklists that are no longer available are dropped. Each width comes from
        /// the first loaded checklist element's DefaultEntryCaptionColWidth. If the checklist is
        /// not loaded, the width stored earlier for the same ExternalId is kept, and failing that
        /// it is 0. For example, an unloaded checklist "A" with a stored width of 250 keeps 250,
        /// while an unknown id gets 0.
        /// </summary>
        public void SaveChecklistUserSettings()
        {
            // The settings are left untouched unless the license enables the checklist step and
            // both the checklist view model and its list exist.
            if (configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Checklist)
                && DocumentKontrolleBaseChecklistViewModel != null && DocumentKontrolleBaseChecklistViewModel.AvailableChecklists != null)
            {
                // ToArray runs the Select before the assignment completes, so the lookups inside
                // the lambda still see the previous configurations.
                var uc = ConfigurationService.GetUserSettings();

                // ResultScreen-TitleClmWidth
                uc.UserChecklistConfigurations =
                    DocumentKontrolleBaseChecklistViewModel.AvailableChecklists.Select(
                        cl =>
                        new UserChecklistConfig()
                        {
                            ChecklistId = cl.ExternalId,
                            TitleWidth =
                                cl.LoadedChecklist != null && cl.LoadedChecklist.FirstOrDefault() != null
                                    ? cl.LoadedChecklist.FirstOrDefault()
                                          .DefaultEntryCaptionColWidth
                                    : uc.UserChecklistConfigurations != null
                                      && uc.UserChecklistConfigurations.FirstOrDefault(
                                          conf => conf.ChecklistId == cl.ExternalId) != null
                                          ? uc.UserChecklistConfigurations.FirstOrDefault(
                                              conf => conf.ChecklistId == cl.ExternalId).TitleWidth
                                          : 0
                        }).ToArray();

                // The modified settings object is written back only after the new array has fully
                // replaced the old one.
                ConfigurationService.StoreUserSettings(uc);
            }
        }

        /// <summary>
        /// Must run before PrepareRiskChecklist or StartRiskChecklist, because both use
        /// RiskChecklistViewModel and the command created here.
        /// </summary>
        protected void IntitalizeRiskChecklist()
        {
            this.documentRiskChecklistCommand = new DelegateCommand(this.StartRiskChecklist);

            // The view model is embedded in the document, so the footer, barometer and result
            // panel are hidden, while the checklist result stays visible and standard point
            // calculation is used.
            this.RiskChecklistViewModel = this.ViewFactoryService.CreateViewWithViewModel<RiskChecklistViewModel>();
            this.RiskChecklistViewModel.IsFooterVisible = false;
            this.RiskChecklistViewModel.IsKontrollBarometerVisible = false;
            this.RiskChecklistViewModel.RiskAssessmentPointsCalculation = new RiskAssessmentPointsCalculationStandard();
            this.RiskChecklistViewModel.IsRiskCheckListResultVisible = true;
            this.RiskChecklistViewModel.IsResultPanelVisible = false;

            this.riskAssmentModelBinder = new RiskAssmentModelBinder(this.RiskChecklistViewModel);
            // Registering the binder in bindingInfos puts the risk result alongside the
            // controller's other binders.
            bindingInfos.Add(new BindingInfo(riskAssmentModelBinder));
        }

        /// <summary>The prepare risk checklist.</summary>
        /// <param name="isNew">The is new.</param>
        protected void PrepareRiskChecklist(bool isNew = false)
        {
            // A new document gets an empty RiskAssessmentResult, and the view model is seeded with
            // the catalog entry whose external id is 1, the current Betrieb and the current time.
            if (isNew)
            {
                this.Current.RiskAssessmentResult = new RiskAssessmentResult();

                var entry = this.CatalogEntryRepository.FindByExternalId<RisikoBeurteilungsartenCatalogEntry>(1);
                RiskChecklistViewModel.InitialValues(entry, CurrentBetrieb, DateTime.Now);
            }
            else
            {
                // For an existing document only the first stored result is used. If the repository
                // returns null or nothing, both Current.RiskAssessmentResult and the view model
                // keep their previous state.
                var currentRiskChecklistResult =
                    Container.GetExportedValue<IRiskAssessmentRepository>().ListByKontrolle(this.Current);
                if (currentRiskChecklistResult != null && currentRiskChecklistResult.Any())
                {
                    // The same result object is assigned to the document and bound to the view
                    // model, so later edits bound back through the binder land on it.
                    this.Current.RiskAssessmentResult = currentRiskChecklistResult.First();

                    this.RiskChecklistViewModel.BindToViewModel(currentRiskChecklistResult.First());
                }
            }
        }

        /// <summary>
        /// Does nothing when AllowStartSubProcess refuses. Otherwise it fades the detail area out,
        /// swaps in the checklist view and fades it back in.
        /// </summary>
        private void StartRiskChecklist()
        {
            if (!AllowStartSubProcess())
            {
                return;
            }

            this.DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();
            this.DocumentKontrolleBaseViewModel.KontrolleDetailView = this.RiskChecklistViewModel.View;
            this.DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();

            // Bounds are recalculated after the swap so that the layout reflects the new detail
            // view, and then the localized step title is set.
            this.DocumentKontrolleBaseViewModel.RecalcBoundings();
            this.ProcessContainerViewModel.ProcessStepTitle = this.i18N.Loc(
                "HEADER_KONTROLLE", this.i18N.Loc("KontrollCheckliste"));
        }
        #endregion
        #endregion

        #region Nested Types
        /// <summary>
        /// Groups the values needed to load one checklist into a single object. All properties stay
        /// settable after construction.
        /// </summary>
        private class ChecklistLoaderParams
        {
            public ChecklistLoaderParams(
                string checklistId,
                ChecklistResult checklistResult,
                IEnumerable<KontrollPunktBase> kontrollPunktList,
                int viewPortWidth,
                int? userTitelWidth)
            {
                this.ChecklistId = checklistId;
                this.ChecklistResult = checklistResult;
                this.KontrollPunktList = kontrollPunktList;
                this.ViewPortWidth = viewPortWidth;
                this.UserTitelWidth = userTitelWidth;
            }

            public string ChecklistId { get; set; }

            public ChecklistResult ChecklistResult { get; set; }

            public IEnumerable<KontrollPunktBase> KontrollPunktList { get; set; }

            public int ViewPortWidth { get; set; }

            public int? UserTitelWidth { get; set; }
        }

        #region RiskAssesment
        /// <summary>
        /// Model binder for the <see cref="RiskChecklistViewModel"/> which allows more than one instance of the risk checklist.
        /// </summary>
        internal class RiskAssmentModelBinder : IModelBinder<KontrolleBase>
        {
            /// <summary>the view model</summary>
            private readonly RiskChecklistViewModel vm;

            /// <summary>
            /// Initializes a new instance of the <see cref="RiskAssmentModelBinder"/> class.
            /// </summary>
            /// <param name="vm">The view model.</param>
            public RiskAssmentModelBinder(RiskChecklistViewModel vm)
            {
                this.vm = vm;
            }

            #region Implementation_of_IModelBinder<in TModel>
            /// <summary>
            /// Bind the instance to the view model.
            /// </summary>
            /// <param name="instance">The current risk checklist instance.</param>
            public void BindToViewModel(KontrolleBase instance)
            {
                // Pushes the instance's RiskAssessmentResult into the view model this binder was
                // built with.
                vm.BindToViewModel(instance.RiskAssessmentResult);
            }

            /// <summary>
            /// Merge the view model properties into the <paramref name="instance"/>.
            /// </summary>
            /// <param name="instance">The current risk checklist instance.</param>
            /// <returns>The instance of the edited risk checklist.</returns>
            public KontrolleBase BindToModel(KontrolleBase instance)
            {
                // The view model may return a different result object, so it replaces the
                // instance's one. The same instance is then returned.
                instance.RiskAssessmentResult = vm.BindToModel(instance.RiskAssessmentResult);
                return instance;
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
