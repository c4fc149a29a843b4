/*
 * Runs the risk assessment documentation process for a Betrieb, using a checklist view and an
 * optional remark view. StartDocumentationNew checks the preconditions, builds a new
 * RiskAssessmentResult and either copies positions from a matching template or marks the checklist
 * for fresh initial values. The overridden hooks then fill the checklist view, wire the property
 * and configuration events, and pick the point calculation strategies. They also bind both views
 * back onto the model, render the configured reports as PDF attachments and fill the finish page.
 * The IsNew and IsWithInitialValues flags in the controller state carry the choice made at start
 * into InitializeEditView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.Reporting;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation;
using MobileClientXT.Applications.Views;
using NLog;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers
{
    public class DocumentRiskAssessmentController : DocumentationControllerBase<RiskAssessmentResult>
    {
        #region Public Properties & Constructor

        /// <summary>
        /// The constructor assigns a DocumenationRiskAssessmentControllerState, and this property
        /// exposes it. Because it uses as, any other state type yields null.
        /// </summary>
        protected DocumenationRiskAssessmentControllerState CurrentControllerState
        {
            get { return ControllerState as DocumenationRiskAssessmentControllerState; }
        }

        public DocumentRiskAssessmentController(CompositionContainer container) : base(container)
        {
            // ShowFinishPage is set to true, which goes together with the SetupFinishedPage
            // override further down.
            ControllerState = new DocumenationRiskAssessmentControllerState();
            ControllerState.ShowFinishPage = true;
            catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            riskAssessmentRepository = container.GetExportedValue<IRiskAssessmentRepository>();

            ControllerProcessId = "DocumentRiskAssessment";
            i18N = new I18N("MobileClientXT.Applications:Loc.DocumentRiskAssessmentControllerRes");
            Repository = riskAssessmentRepository;

            // The remark command's CanExecute is CanStore, so the user reaches the remark step
            // only with a valid checklist and loaded reports. The lambda reads
            // showRiskRemarkViewTransition when it runs, so assigning that field later in the
            // constructor is fine.
            stepBackFromRiskRemark = new DelegateCommand(StepBackFromRiskRemark);
            showRiskRemarkCommand = new DelegateCommand(() => ExecuteForwardTransition(showRiskRemarkViewTransition, Current), CanStore);

            riskChecklistViewModel = ViewFactoryService.CreateViewWithViewModel<RiskChecklistViewModel>();
            riskChecklistViewModel.AbortProcessCommand = AbortProcessCommand;
            // Back from the checklist leaves the whole process, while back from the remark view
            // only returns to the checklist.
            riskChecklistViewModel.BackCommand = LeaveProcessCommand;

            riskRemarkViewModel = ViewFactoryService.CreateViewWithViewModel<RiskRemarkViewModel>();
            riskRemarkViewModel.AbortProcessCommand = AbortProcessCommand;
            riskRemarkViewModel.BackCommand = stepBackFromRiskRemark;
            // The remark view carries the StoreCommand, so storing can happen from that second
            // step when remarks are enabled.
            riskRemarkViewModel.StoreCommand = StoreCommand;

            // The transition shows the remark view under a localized heading and calls
            // ShowRiskRemarkView with the parameter given at execution, which here is Current.
            showRiskRemarkViewTransition = new ProcessTransition(riskRemarkViewModel.View, i18N.Loc("HEADING_ADD_REMARK"), ShowRiskRemarkView);

            // The checklist is the edit view that the base returns to from the remark step.
            EditView = riskChecklistViewModel.View as IView;
        }
        #endregion
        #region DocumentationControllerBase<RiskAssessmentResult> Members

        /// <summary>
        /// The preconditions are checked in order: a set AenderungenBaZRDatum, no risk Betriebsart,
        /// FlMobile without editable checklist entries, and a missing catalog or checklist. Each
        /// failure shows a warning and passes the same message to
        /// RaiseDocumentationControllerStartException.
        /// </summary>
        public override void StartDocumentationNew(DocumentationNewOptions options)
        {
            DocumenationRiskAssessmentNewOptions op = options as DocumenationRiskAssessmentNewOptions;

            if (op.Betrieb.AenderungenBaZRDatum.HasValue)
            {
                var msg = i18N.Loc("AenderungenBaZRDatumMessage");
                MessageWindowService.ShowWarningMessage(i18N.Loc("AenderungenBaZRDatumTitle"), msg);
                RaiseDocumentationControllerStartException(msg);
            }

            if (!op.Betrieb.BetriebsartList.Any(v => v.IsRisikoBetriebsArt))
            {
                var msg = i18N.Loc("NoRisikobetriebsartMessage");
                MessageWindowService.ShowWarningMessage(i18N.Loc("NoRisikobetriebsartTitle"), msg);
                RaiseDocumentationControllerStartException(msg);
            }

            if (FbGlobal.Current == FbGlobal.MobilFachbereich.FlMobile)
            {
                // This check applies only to FlMobile, and a null list and an empty list both fail
                // it. The message joins two localized texts with a newline.
                if (op.Betrieb.EditableRiskChecklistEntries == null || op.Betrieb.EditableRiskChecklistEntries.Count < 1)
                {
                    var msg = string.Format("{0}\n{1}", i18N.Loc("KeineRisikoMerkmalBearbeitungMessage"), i18N.Loc("KeineRisikoMerkmalBearbeitungMessageZusatzFM"));
                    MessageWindowService.ShowWarningMessage(i18N.Loc("KeineRisikoMerkmalBearbeitungTitle"), msg);
                    RaiseDocumentationControllerStartException(msg);
                }
            }

            // The catalog entry is looked up by the id of the Betrieb's RisikoBeurteilungsart, and
            // it also decides whether a template can be reused.
            var riskassessmentkatalog = catalogEntryRepository.FindById<RisikoBeurteilungsartenCatalogEntry>(op.Betrieb.RisikoBeurteilungsart.Id);

            if (riskassessmentkatalog == null || riskassessmentkatalog.CheckListCatalogEntry == null)
            {
                var msg = i18N.Loc("KeineRisikoMerkmalBearbeitungMessage");
                MessageWindowService.ShowWarningMessage(i18N.Loc("KeineRisikoMerkmalBearbeitungTitle"), msg);
                RaiseDocumentationControllerStartException(msg);
            }

            Current = new RiskAssessmentResult();
            Current.Kontrolle = op.Kontrolle;
            Current.Datum = DateTime.Now;
            Current.Betrieb = op.Betrieb;
            Current.RisikoBeurteilungsartenCatalogEntry = riskassessmentkatalog;
            Current.IsEmailVersand = true;

            // When multi-day visits are enabled and the Kontrolle was imported, the result is also
            // marked Imported. The finish page then shows it as not synced.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled &&
                op.Kontrolle.State == MutableState.Imported)
            {
                Current.State = MutableState.Imported;
            }

            // A template is reused only if every condition holds. It must use the same catalog id,
            // have at least one position and a RisikoBetriebsart, and that Betriebsart id must
            // equal the Betrieb's first risk Betriebsart. For example, if the catalog ids match
            // but the Betrieb's first risk Betriebsart has a different id, the else branch runs
            // and the checklist starts from initial values.
            if (op.Template != null &&
                riskassessmentkatalog != null &&
                op.Template.RisikoBeurteilungsartenCatalogEntry != null &&
                string.Equals(op.Template.RisikoBeurteilungsartenCatalogEntry.Id, riskassessmentkatalog.Id) &&
                op.Template.RiskAssessmentPositions != null && op.Template.RiskAssessmentPositions.Count > 0 &&
                op.Template.RisikoBetriebsart != null &&
                op.Betrieb.BetriebsartList.Any(v => v.IsRisikoBetriebsArt) &&
                string.Equals(op.Betrieb.BetriebsartList.FirstOrDefault(v => v.IsRisikoBetriebsArt).Id, op.Template.RisikoBetriebsart.Id))
            {
                if (op.Template.RiskAssessmentPositions != null)
                {
                    Current.RiskAssessmentPositions = op.Template.RiskAssessmentPositions;
                }

                // With false, InitializeEditView binds the prefilled result into the checklist.
                // With true, it builds the checklist from the catalog, the Betrieb and the date.
                this.CurrentControllerState.IsWithInitialValues = false;
            }
            else
            {
                this.CurrentControllerState.IsWithInitialValues = true;
            }

            base.StartDocumentationNew(options);
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// The Account is overwritten from the user settings on every call. A new result with
        /// initial values goes through InitialValues, and every other case binds the object itself
        /// to the checklist.
        /// </summary>
        protected override RiskAssessmentResult InitializeEditView(RiskAssessmentResult obj)
        {
            obj.Account = ConfigurationService.GetFbUserSettings().Account;
            if (CurrentControllerState.IsNew)
            {
                if (CurrentControllerState.IsWithInitialValues)
                {
                    riskChecklistViewModel.InitialValues(obj.RisikoBeurteilungsartenCatalogEntry, obj.Betrieb, obj.Datum);
                }
                else
                {
                    riskChecklistViewModel.BindToViewModel(obj);
                }
            }

            if (!CurrentControllerState.IsNew)
            {
                riskChecklistViewModel.BindToViewModel(obj);
            }

            // Exactly one of the two commands is set on the checklist. With remarks enabled, the
            // checklist leads on to the remark view, which stores. Otherwise the checklist stores
            // directly.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().RiskRemarkEnabled)
            {
                riskChecklistViewModel.StoreCommand = null;
                riskChecklistViewModel.ShowRiskRemarkCommand = showRiskRemarkCommand;
            }
            else
            {
                riskChecklistViewModel.ShowRiskRemarkCommand = null;
                riskChecklistViewModel.StoreCommand = StoreCommand;
            }

            // The user setting is stored as a number and cast to ZoomLevel here.
            riskChecklistViewModel.DocumentZoomLevel = (ZoomLevel)ConfigurationService.GetUserSettings().DocumentZoomLevel;

            return obj;
        }

        protected override void PrepareDocumentation()
        {
            MobilProcessService.SetProcess(MobilProcessService.MobilProcess.Risikobeurteilung);

            // The handler is removed before it is added, so that preparing again does not attach
            // it twice. Both view models feed the same handler.
            riskChecklistViewModel.PropertyChanged -= HandleRiskChecklistViewModelPropertyChanged;
            riskChecklistViewModel.PropertyChanged += HandleRiskChecklistViewModelPropertyChanged;

            riskRemarkViewModel.PropertyChanged -= HandleRiskChecklistViewModelPropertyChanged;
            riskRemarkViewModel.PropertyChanged += HandleRiskChecklistViewModelPropertyChanged;

            riskChecklistViewModel.RemoveErrors();

            // The barometer shows only if the user setting is on and the license defines a
            // barometer calculation other than None.
            riskChecklistViewModel.IsKontrollBarometerVisible = ConfigurationService.GetUserSettings().IsKontrollBarometerVisible &&
                 ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrollBarometerCalculation != KontrollBarometerCalculation.None;

            riskChecklistViewModel.IsRiskCheckListResultVisible = ConfigurationService.GetUserSettings().IsRiskCheckListResultVisible &&
                                                                  FbGlobal.Current != FbGlobal.MobilFachbereich.FlMobile;


            // Only Standard and Bayern assign a strategy. Any other value leaves
            // RiskAssessmentPointsCalculation as it was.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().RiskAssessmentCalculation == RiskAssessmentCalculation.Standard)
            {
                riskChecklistViewModel.RiskAssessmentPointsCalculation = new RiskAssessmentPointsCalculationStandard();
            }
            else if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().RiskAssessmentCalculation == RiskAssessmentCalculation.Bayern)
            {
                riskChecklistViewModel.RiskAssessmentPointsCalculation = new RiskAssessmentPointsCalculationBayern();
            }

            // A barometer strategy is assigned only for Relevant. Otherwise the property keeps its
            // current value.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrollBarometerCalculation ==
                KontrollBarometerCalculation.Relevant)
            {
                riskChecklistViewModel.KontrollBarometerPointsCalculation = new KontrollBarometerPointsCalculationMarkedRelevant();
            }

            // The subscription follows the same remove-then-add pattern, and CleanUp detaches it
            // again.
            var cc = Container.GetExportedValue<ConfigurationController>();
            cc.ConfigurationChangedEvent -= HandleConfigurationChanged;
            cc.ConfigurationChangedEvent += HandleConfigurationChanged;


            this.riskRemarkViewModel.IsRechtschreibung = ConfigurationService.GetUserSettings().SpellCheck;
        }

        /// <summary>
        /// The configuration handler added in PrepareDocumentation is detached before the base
        /// cleanup runs.
        /// </summary>
        protected override void CleanUp()
        {
            var cc = Container.GetExportedValue<ConfigurationController>();
            cc.ConfigurationChangedEvent -= HandleConfigurationChanged;
            base.CleanUp();
        }

        private void HandleConfigurationChanged(object sender, EventArgs e)
        {
            if (riskChecklistViewModel != null)
            {
                // After a configuration change, the barometer also requires the domain not to be
                // FlMobile, along with the user setting and a calculation other than None.
                riskChecklistViewModel.IsKontrollBarometerVisible = ConfigurationService.GetUserSettings().IsKontrollBarometerVisible && FbGlobal.Current != FbGlobal.MobilFachbereich.FlMobile &&
                 ConfigurationService.GetLicenseInfo().GetFachbereichSettings().KontrollBarometerCalculation != KontrollBarometerCalculation.None;
                riskChecklistViewModel.IsRiskCheckListResultVisible = ConfigurationService.GetUserSettings().IsRiskCheckListResultVisible &&
                                      FbGlobal.Current != FbGlobal.MobilFachbereich.FlMobile;
            }
        }

        private void StepBackFromRiskRemark()
        {
            BackToEditView();
        }

        /// <summary>
        /// A parameter that is not a RiskAssessmentResult reaches BindToViewModel as null. The
        /// return value is null.
        /// </summary>
        private object ShowRiskRemarkView(object param)
        {
            riskRemarkViewModel.BindToViewModel(param as RiskAssessmentResult);
            return null;
        }

        /// <summary>
        /// Only changes to IsValid in either view model refresh the command states. Other property
        /// changes are ignored.
        /// </summary>
        private void HandleRiskChecklistViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (String.Equals(e.PropertyName, "IsValid"))
            {
                UpdateCommands();
            }
        }

        protected override bool CanStore()
        {
            // For example, with a valid checklist but reports not yet loaded this returns false.
            // That disables both StoreCommand and the remark command, which shares this check.
            return base.CanStore() && riskChecklistViewModel.IsValid && ReportManager.ReportsLoaded();
        }

        protected override RiskAssessmentResult PrepareObjectForStore(RiskAssessmentResult obj, bool unfinished = false)
        {
            // The remark view model binds onto the result returned by the checklist binding, so
            // both views contribute to the object that is stored.
            RiskAssessmentResult res = riskChecklistViewModel.BindToModel(obj);
            res = riskRemarkViewModel.BindToModel(res);

            // Attach the generated reports to this risk assessment
            if (!unfinished)
            {
                res.AttachedDocuments.Clear();
                var reportsels = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().RisikobeurteilungReports;
                if (reportsels != null)
                {
                    foreach (var reportname in reportsels)
                    {
                        var reportinfo = ReportManager.ReportExists(reportname);
                        if (reportinfo != null)
                        {
                            // A formatted title is used only when the report defines a title
                            // format. A null or empty result falls back to the plain report title
                            // when rendering.
                            var titleFormat = reportinfo.HasTitleFormat ? reportinfo.GetFormattedTitle(res) : null;

                            // The fallback name is Title_BetriebNr_ followed by the date as
                            // yyyyMMdd; for example, title Bericht and BetriebNr 123 give
                            // Bericht_123_ plus the eight date digits.
                            var defaultTitle = String.Format("{0}_{1}_{2:yyyyMMdd}", reportinfo.Title, res.Betrieb.BetriebNr, res.Datum);
                            var result = ReportManager.RenderReport(reportname, String.IsNullOrEmpty(titleFormat) ? reportinfo.Title : titleFormat, res);
                            if (result != null)
                            {
                                // A report whose document class is adcUnknown is filed as
                                // adcRisikobeurteilungBericht instead.
                                var doc = new AttachedDocument
                                {
                                    SourceExtension = reportname,
                                    Name = string.IsNullOrEmpty(titleFormat) ? defaultTitle : titleFormat,
                                    Class = reportinfo.DocumentClass == AttachedDocumentClass.adcUnknown ? AttachedDocumentClass.adcRisikobeurteilungBericht : reportinfo.DocumentClass
                                };
                                doc.AddDocumentInstance(result.PdfRenderResult, AttachedDocumentFormat.adfPDF);
                                res.AttachedDocuments.Add(doc);
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Hook to customize the finish page
        /// </summary>
        protected override void SetupFinishedPage(RiskAssessmentResult result, ProcessStepFinishDocumentationViewModel processStepFinishDocumentationViewModel,
            DocumentOutputSettingsController documentOutputSettingsController)
        {
            // InfoText is cleared because the page content is given as the label/value list built
            // below.
            processStepFinishDocumentationViewModel.InfoText = null;

            processStepFinishDocumentationViewModel.Heading = i18N.Loc("RisikobeurteilungHeading");
            processStepFinishDocumentationViewModel.SubHeading = i18N.Loc("RisikobeurteilungSubHeading");
            processStepFinishDocumentationViewModel.InfoHeading = i18N.Loc("RisikobeurteilungInfoHeading");

            var l = new List<Tuple<string, string>>();
            // The Zusatzbezeichnung gets its own line only when it is not null. An empty but
            // non-null value still adds the line break.
            l.Add(new Tuple<string, string>(i18N.Loc("Betrieb"),
                                            String.Format("{0}{1}{2}\n{3}\n{4}",
                                                result.Betrieb.Bezeichnung,
                                                result.Betrieb.Zusatzbezeichnung != null ? "\n" : "",
                                                result.Betrieb.Zusatzbezeichnung,
                                                result.Betrieb.StrasseHausnummer,
                                                result.Betrieb.PlzOrt)));
            l.Add(new Tuple<string, string>(i18N.Loc("Risikobetriebsart"), result.RisikoBetriebsart != null && result.RisikoBetriebsart.BetriebsartenCatalogEntry != null ? result.RisikoBetriebsart.BetriebsartenCatalogEntry.Name : ""));
            l.Add(new Tuple<string, string>(i18N.Loc("Punktzahl"), String.Format("{0}", result.PointResult)));
            // Outside FlMobile, the barometer points, the rating, the risk class and its deadline
            // are added. A missing risk class leaves both class values empty.
            if (FbGlobal.Current != FbGlobal.MobilFachbereich.FlMobile)
            {
                l.Add(new Tuple<string, string>(i18N.Loc("Kontrollbarometer"), String.Format("{0}", result.PointResultOfMethod2)));
                l.Add(new Tuple<string, string>(i18N.Loc("Bewertung"), result.ResultDescriptionOfMethod2));
                l.Add(new Tuple<string, string>(i18N.Loc("Risikoklasse"), result.RisikoKlassenCatalogEntry != null ? result.RisikoKlassenCatalogEntry.Name : ""));
                l.Add(new Tuple<string, string>(i18N.Loc("Kontrollfrist"), result.RisikoKlassenCatalogEntry != null ? result.RisikoKlassenCatalogEntry.DeadLine.ToString() : ""));
            }

            // The sync row reads Ja for every state except Imported, which reads Nein.
            if (ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsBetriebsBesuchMehrtaegigEnabled)
            {
                // Determine if not synced will be shown
                l.Add(result.State != MutableState.Imported
                          ? new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Ja"))
                          : new Tuple<string, string>(i18N.Loc("IsSync"), i18N.Loc("Nein")));
            }

            processStepFinishDocumentationViewModel.InfoTextList = l;
        }

        protected override void UpdateCommands()
        {
            // The remark command is refreshed together with the base commands because its
            // CanExecute depends on the same CanStore check.
            showRiskRemarkCommand.RaiseCanExecuteChanged();
            base.UpdateCommands();
        }

        #endregion

        #region ICommand
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IRiskAssessmentRepository riskAssessmentRepository;
        /// <summary>
        /// Both view models are created once in the constructor and reused by every hook in this
        /// controller.
        /// </summary>
        private readonly RiskChecklistViewModel riskChecklistViewModel;
        private readonly RiskRemarkViewModel riskRemarkViewModel;

        private ProcessTransition showRiskRemarkViewTransition;

        private DelegateCommand stepBackFromRiskRemark;
        private DelegateCommand showRiskRemarkCommand;
        #endregion
    }
}
