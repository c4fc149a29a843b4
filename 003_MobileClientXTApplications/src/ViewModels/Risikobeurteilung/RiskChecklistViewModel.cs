/*
 * Builds an interactive risk-assessment checklist from a serialized checklist definition and keeps
 * its point totals and risk class current as the user ticks cells. InitialValues starts a new
 * assessment and BindToViewModel reopens a stored one. Both store the Betrieb and the assessment
 * type, then GenerateRiskChecklist deserializes the definition. ProcessChecklistRow turns its rows
 * recursively into containers, grids, rows and cells, preselecting cells from stored positions or
 * from defaults. When a cell is checked, HandleCellPropertyChanged updates its row and calls
 * RenderResult. RenderResult runs BindToModel on a throwaway result to recompute points with the
 * two injected calculators and look up risk classes. BindToModel also recomputes IsValid as a side
 * effect.
 */
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Risikobeurteilung;
using MobileClientXT.Applications.Views;
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Waf.Applications;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Domain.External.Generated.checkliste;
using System.Collections.Generic;
using MobileClientXT.Domain;
using System.Linq;
using System.ComponentModel;
using NLog;
using MobileClientXT.Applications.Controllers.RiskAssessmentControllers.Calculation;


namespace MobileClientXT.Applications.ViewModels.Risikobeurteilung
{
    public class RiskChecklistViewModel : ViewModel<IRiskChecklistView>, IModelBinder<RiskAssessmentResult>
    {
        #region Fields



        /// <summary>
        /// Form-validation state has no getter; it only feeds IsValid, and only while
        /// HasRemarkFields is true.
        /// </summary>
        private bool isValidFormValidation;
        private DateTime datum;
        private bool isValid;
         private IEnumerable<RiskCheckListContainerViewType> riskCheckListContainers;
        /// <summary>
        /// Backs TotalCheckListRiskPoints, the checklist-only share of the points as reported by
        /// RiskAssessmentPointsCalculation.
        /// </summary>
        private double checkListRiskPointsSum;
        private double punkteRisikoBetriebsArt;
        private double totalRiskPoints;
        private bool isKontrollBarometerVisible;
        private bool isRiskCheckListResultVisible;
        /// <summary>
        /// Total from KontrollBarometerPointsCalculation, the method whose class is looked up with
        /// RiskCalculationMethod.KbMethod2.
        /// </summary>
        private double totalRiskPoints2;
        private string resultDescriptionMethod2;
        private RisikoKlassenCatalogEntry risikoKlasse;
        private string risikoBetriebsArt;
        private ICommand storeCommand;
        private ICommand showRiskRemarkCommand;
        private ICommand abortProcessCommand;
        private ICommand backCommand;
        private bool isFooterVisible;
        private bool isResultPanelVisible;
        private RisikoBeurteilungsartenCatalogEntry risikoBeurteilungsArt;
        /// <summary>
        /// Set only by InitialValues or BindToViewModel, before the containers are generated.
        /// BindToModel dereferences it once containers exist, so that order keeps it non-null
        /// there.
        /// </summary>
        private Betrieb betrieb;
        #endregion



        public RiskChecklistViewModel(IRiskChecklistView view)
            : base(view)
        {
            // Starts invalid until a checklist is generated. Form validation starts valid, so only
            // an explicit false from remark validation can block the result.
            IsValid = false;
            IsValidFormValidation = true;
            isFooterVisible = true;
            HasRemarkFields = false;
            // The date is still unset at this point, so it starts at today; binding later
            // overwrites it with the given or stored date.
            if (Datum == default(DateTime))
            {
                Datum = DateTime.Today;
            }
            isResultPanelVisible = true;
        }

        /// <summary>
        /// Zoom level of the risk checklist pages.
        /// 
        /// Note that this zoom level only has relevance for displaying checkboxes that have options that require much space.
        /// Such checkboxes have to hide some of their content for lower zoom levels in order to display properly.
        /// <seealso cref="RiskCheckListGridViewType"/>
        /// </summary>
        public ZoomLevel DocumentZoomLevel { get; set; }

        /// <summary>
        /// IsValid for validation-rule field. note, that this has to be false as long as some of the
        /// validation rules are invalid. Therefore some code can be made easier.
        /// </summary>
        public bool IsValidFormValidation
        {
            set
            {
                if (isValidFormValidation != value)
                {
                    isValidFormValidation = value;
                    // Raises IsValid rather than its own name because the IsValid getter is the
                    // only reader of this field.
                    RaisePropertyChanged("IsValid");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has remark fields.
        /// whether there are remark checkboxes and therefore we need to validate those as well
        /// </summary>
        public bool HasRemarkFields
        {
            get;
            set;
        }


        public DateTime Datum
        {
            get { return datum; }
            set
            {
                if (datum != value)
                {
                    datum = value;
                    RaisePropertyChanged("Datum");
                }
            }
        }

        public bool IsValid
        {
            get {
                // Remark validation matters only when at least one row has an editable or
                // validated remark; otherwise the row-selection state alone decides.
                if(this.HasRemarkFields)
                    return isValid && isValidFormValidation;
                return isValid;
            }
            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");
                }
            }
        }



        public IEnumerable<RiskCheckListContainerViewType> RiskCheckListContainers
        {
            get { return riskCheckListContainers; }
            set
            {
                if (riskCheckListContainers != value)
                {
                    riskCheckListContainers = value;
                    RaisePropertyChanged("RiskCheckListContainers");
                }
            }
        }

        public double TotalCheckListRiskPoints
        {
            get { return checkListRiskPointsSum; }
            set
            {
                if (checkListRiskPointsSum != value)
                {
                    checkListRiskPointsSum = value;
                    RaisePropertyChanged("TotalCheckListRiskPoints");
                }
            }
        }

        public double PunkteRisikoBetriebsArt
        {
            get { return punkteRisikoBetriebsArt; }
            set
            {
                if (punkteRisikoBetriebsArt != value)
                {
                    punkteRisikoBetriebsArt = value;
                    RaisePropertyChanged("PunkteRisikoBetriebsArt");
                }
            }
        }



        public double TotalRiskPoints
        {
            get { return totalRiskPoints; }
            set
            {
                if (totalRiskPoints != value)
                {
                    totalRiskPoints = value;
                    RaisePropertyChanged("TotalRiskPoints");
                }
            }
        }




        public bool IsKontrollBarometerVisible
        {
            get { return isKontrollBarometerVisible; }
            set
            {
                if (isKontrollBarometerVisible != value)
                {
                    isKontrollBarometerVisible = value;
                    RaisePropertyChanged("IsKontrollBarometerVisible");
                }
            }
        }


        public bool IsRiskCheckListResultVisible
        {
            get { return isRiskCheckListResultVisible; }
            set
            {
                if (isRiskCheckListResultVisible != value)
                {
                    isRiskCheckListResultVisible = value;
                    RaisePropertyChanged("IsRiskCheckListResultVisible");
                }
            }
        }

        
        public double TotalRiskPoints2
        {
            get { return totalRiskPoints2; }
            set
            {
                if (totalRiskPoints2 != value)
                {
                    totalRiskPoints2 = value;
                    RaisePropertyChanged("TotalRiskPoints2");
                }
            }
        }

        public string ResultDescriptionMethod2
        {
            get { return resultDescriptionMethod2; }
            set
            {
                if (resultDescriptionMethod2 != value)
                {
                    resultDescriptionMethod2 = value;
                    RaisePropertyChanged("ResultDescriptionMethod2");
                }
            }
        }


        public RisikoKlassenCatalogEntry RisikoKlasse
        {
            get { return risikoKlasse; }
            set
            {
                if (risikoKlasse != value)
                {
                    risikoKlasse = value;
                    RaisePropertyChanged("RisikoKlasse");
                }
            }
        }

        public string RisikoBetriebsArt
        {
            get { return risikoBetriebsArt; }
            set
            {
                if (risikoBetriebsArt != value)
                {
                    risikoBetriebsArt = value;
                    RaisePropertyChanged("RisikoBetriebsArt");
                }
            }
        }



        public ICommand StoreCommand
        {
            get { return storeCommand; }
            set
            {
                if (storeCommand != value)
                {
                    storeCommand = value;
                    RaisePropertyChanged("StoreCommand");
                }
            }
        }

        public ICommand ShowRiskRemarkCommand
        {
            get { return showRiskRemarkCommand; }
            set
            {
                if (showRiskRemarkCommand != value)
                {
                    showRiskRemarkCommand = value;
                    RaisePropertyChanged("ShowRiskRemarkCommand");
                }
            }
        }



        public ICommand AbortProcessCommand
        {
            get { return abortProcessCommand; }
            set 
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand"); 
                }
            }
        }


        public ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (backCommand != value)
                {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                }
            }
        }


        public bool IsFooterVisible
        {
            get { return isFooterVisible; }
            set
            {
                if (isFooterVisible != value)
                {
                    isFooterVisible = value;
                    RaisePropertyChanged("IsFooterVisible");
                }
            }
        }

        public bool IsResultPanelVisible
        {
            get { return isResultPanelVisible; }
            set
            {
                if (isResultPanelVisible != value)
                {
                    isResultPanelVisible = value;
                    RaisePropertyChanged("IsResultPanelVisible");
                }
            }
        }


        /// <summary>
        /// When either calculator is null, BindToModel and RenderResult use 0 for its points, and
        /// the risk class is then looked up for 0. Set both before binding to get real totals.
        /// </summary>
        public IRiskAssessmentPointsCalculation RiskAssessmentPointsCalculation { get; set; }
        public IRiskAssessmentPointsCalculation KontrollBarometerPointsCalculation { get; set; }

        #region Methods

        /// <summary>
        /// Reopens a stored result. If Betrieb, the assessment type or the Betrieb's
        /// BetriebsartList is missing, only IsValid is cleared and earlier state stays. The
        /// checklist is generated from the stored positions before RenderResult, so the totals
        /// reflect the stored selections.
        /// </summary>
        public void BindToViewModel(RiskAssessmentResult instance)
        {
            if (instance.Betrieb != null && instance.RisikoBeurteilungsartenCatalogEntry != null && instance.Betrieb.BetriebsartList != null)
            {
                this.betrieb = instance.Betrieb;
                this.Datum = instance.Datum;
                this.risikoBeurteilungsArt = instance.RisikoBeurteilungsartenCatalogEntry;

                this.GenerateRiskChecklist(risikoBeurteilungsArt, instance.RiskAssessmentPositions);
                this.InitializeRisikoBetriebsart(instance.Betrieb);

                // load model full and render risk klasse etc...
                this.RenderResult();
            }
            else
            {
                this.IsValid = false;
            }
        }

        /// <summary>
        /// Rebuilds the position list from scratch. IsValid is set true first, and
        /// GeneratePositionList clears it for any row without a selection. Every call, including
        /// the one inside RenderResult, therefore recomputes validity. Each top-level container's
        /// Header is used as the group name for all rows beneath it.
        /// </summary>
        public RiskAssessmentResult BindToModel(RiskAssessmentResult instance)
        {
            instance.RiskAssessmentPositions = new List<RiskAssessmentPositon>();
            IsValid = true;
            if (this.RiskCheckListContainers != null)
            {
                foreach (RiskCheckListContainerViewType container in this.RiskCheckListContainers)
                {
                    GeneratePositionList(container, instance.RiskAssessmentPositions, container.Header);
                }
                instance.RisikoBetriebsart = this.betrieb.RisikoBetriebsart;
                instance.Betrieb = this.betrieb;
                instance.RisikoBeurteilungsartenCatalogEntry = this.risikoBeurteilungsArt;
                instance.Datum = this.Datum;
                // The points are calculated only after the positions, Betrieb and assessment type
                // are filled in, so the calculator sees the complete result.
                instance.PointResult = RiskAssessmentPointsCalculation != null ? RiskAssessmentPointsCalculation.CalculateOverallPoints(instance) : 0;
                // The class is chosen by inclusive range, e.g. 35 points falls in an entry with
                // RangeStart 30 and RangeEnd 40. It is null if no entry matches.
                instance.RisikoKlassenCatalogEntry = GetRisikoKlasseByPoints(instance.PointResult, this.risikoBeurteilungsArt);
                instance.PointResultOfMethod2 = KontrollBarometerPointsCalculation != null ? KontrollBarometerPointsCalculation.CalculateOverallPoints(instance) : 0;
                instance.CalcMethod2CatalogEntry = GetRisikoKlasseByPoints(instance.PointResultOfMethod2, this.risikoBeurteilungsArt, RiskCalculationMethod.KbMethod2);
            }

            else
            {
                // The containers stay null until GenerateRiskChecklist gets a usable assessment
                // type, so no positions or points are produced and the result is marked invalid.
                logger.Error("RiskCheckListContainers are empty! Parsing problem of RiskChecklist Definition?");
                this.IsValid = false;
            }

            return instance;
        }

        /// <summary>
        /// Walks depth-first, with child containers before the container's own grids, and appends
        /// one position per grid row. Rows without a selection are still added, with 0 points and
        /// no selection, and they mark the model invalid.
        /// </summary>
        private void GeneratePositionList(RiskCheckListContainerViewType root, List<RiskAssessmentPositon> positions, string groupName)
        {
            if (root.ChildContainers != null)
            {
                foreach (RiskCheckListContainerViewType container in root.ChildContainers)
                    GeneratePositionList(container, positions, groupName);
            }

            if (root.Grids != null)
            {
                foreach (RiskCheckListGridViewType choiceGrid in root.Grids)
                {
                    if (choiceGrid.Rows != null)
                    {
                        foreach (RiskCheckListGridRowViewType row in choiceGrid.Rows)
                        {
                            RiskAssessmentPositon position = new RiskAssessmentPositon();
                            position.GroupName = groupName;
                            position.Name = row.Title;

                            // its a difference if we take the row risk points or the cellTypeRiskpoints directely 
                            // in method 2 the rowpoints must be taken.
                            position.Points = row.IsCellSelected ? row.RiskPoints : 0;

                            position.RowDefinitionId = row.RowDefinitionId;
                            position.Remark = row.Remark;
                            position.IsKontrollbarometerRelevant = row.IsKontrollbarometerRelevant;

                            // If more than one cell is checked, only the first one found supplies
                            // Selection and SelectionId.
                            RiskCheckListGridCellViewType selectedCell = row.Cells.FirstOrDefault(c => c.IsChecked);
                            if (selectedCell != null)
                            {
                                RiskCheckListGridColumnViewType selection = choiceGrid.Columns.FirstOrDefault(col => String.Equals(col.TypeId, selectedCell.ColumnTypeId));
                                // An empty header is stored when no column has the cell's code.
                                // SelectionId still holds the code, and ProcessChecklistRow
                                // matches on that code when the result is reloaded.
                                position.Selection = selection != null ? selection.Header : "";
                                position.SelectionId = selectedCell.ColumnTypeId;
                            }
                            positions.Add(position);
                            if (!row.IsCellSelected)
                            {
                                IsValid = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a new assessment. The empty position list makes every row fall back to its
        /// standard choice. Unlike BindToViewModel, it also requires the checklist catalog entry up
        /// front.
        /// </summary>
        public void InitialValues(RisikoBeurteilungsartenCatalogEntry risikoBeurteilungsArt, Betrieb betrieb, DateTime dt)
        {
            if (risikoBeurteilungsArt != null && risikoBeurteilungsArt.CheckListCatalogEntry != null && betrieb != null && betrieb.BetriebsartList != null)
            {
                this.betrieb = betrieb;
                this.risikoBeurteilungsArt = risikoBeurteilungsArt;
                this.Datum = dt;

                this.GenerateRiskChecklist(risikoBeurteilungsArt, new List<RiskAssessmentPositon>());
                this.RenderResult();
                this.InitializeRisikoBetriebsart(betrieb);
            }
            else
                this.IsValid = false;
        }

        private void InitializeRisikoBetriebsart(Betrieb betrieb)
        {
            PunkteRisikoBetriebsArt = betrieb.BaseRiskPoints;
            // The label puts the operation-type catalog name, passed through
            // CommonUtils.ShortenString with 40, in quotes and follows it with a colon. It is
            // empty when the Betrieb has no RisikoBetriebsart.
            RisikoBetriebsArt = betrieb.RisikoBetriebsart != null ? "Punkte \"" + CommonUtils.ShortenString(betrieb.RisikoBetriebsart.BetriebsartenCatalogEntry.Name, 40) + "\":" : "";
        }

        /// <summary>
        /// Replaces the whole container tree and sets IsValid true as a provisional value that the
        /// next BindToModel pass corrects. A null deserialization result leaves an empty container
        /// list. Without a checklist entry, the existing containers stay and the model is marked
        /// invalid.
        /// </summary>
        private void GenerateRiskChecklist(RisikoBeurteilungsartenCatalogEntry risikoBeurteilungsArt, List<RiskAssessmentPositon> positions)
        {
            if (risikoBeurteilungsArt != null && risikoBeurteilungsArt.CheckListCatalogEntry != null)
            {
                CheckListCatalogEntry chekListEntry = risikoBeurteilungsArt.CheckListCatalogEntry;

                    checkliste checklist = AdvancedSerializationService<checkliste>.Deserialize(chekListEntry.Definition);
                    List<RiskCheckListContainerViewType> containers = new List<RiskCheckListContainerViewType>();
                    if (checklist != null)
                    {
                        RiskCheckListContainerViewType container = null;
                        foreach (zeilenTyp row in checklist.zeile)
                        {
                            // Passing the previous top-level container lets a choice row be
                            // appended to that container's last grid instead of opening a new one.
                            container = ProcessChecklistRow(row, containers.LastOrDefault(), positions);
                            if (container != null)
                            {
                                containers.Add(container);
                            }
                        }
                    }
                    this.RiskCheckListContainers = containers;
                    IsValid = true;
            }
            else
            {
                IsValid = false;
            }
        }

        /// <summary>
        /// Three cases. A row with sub-rows becomes a container of its processed children, or null
        /// if nothing survives. A choice row either gets a new container with a new grid, or is
        /// appended to the previous container's grid and returns null. Any other row returns null.
        /// Null tells the caller to add nothing.
        /// </summary>
        private RiskCheckListContainerViewType ProcessChecklistRow(zeilenTyp row, RiskCheckListContainerViewType lastChildContainer, List<RiskAssessmentPositon> positions)
        {

            RiskCheckListContainerViewType currentRiskContainer = new RiskCheckListContainerViewType();
            String headerText = row.bezeichnung != null ? row.bezeichnung.Replace("\n", "").Trim() : "";
            currentRiskContainer.Header = headerText;

            if (row.zeile.Count > 0)
            {
                RiskCheckListContainerViewType childContainer = null;
                foreach (zeilenTyp subRow in row.zeile)
                {
                    childContainer = ProcessChecklistRow(subRow, currentRiskContainer.ChildContainers.LastOrDefault(), positions);
                    if (childContainer != null)
                    {
                        currentRiskContainer.ChildContainers.Add(childContainer);
                    }
                }
                if (currentRiskContainer.ChildContainers.Count == 0 && currentRiskContainer.Grids.Count == 0)
                {
                    return null;
                }
            }

            else if (row.zellen.Count > 0 && row.zellen[0] is zelleTypAuswahl)
            {
                // In this department, when the Betrieb lists editable entries, only rows whose id
                // equals "S" plus an entry are kept, ignoring case. For example, entry 12 keeps
                // row id "s12" and drops every other row.
                if (FbGlobal.Current == FbGlobal.MobilFachbereich.Mobil_HMT_WBM && betrieb.EditableRiskChecklistEntries != null)
                {
                    if (!betrieb.EditableRiskChecklistEntries.Any(er => String.Equals(row.id, "S" + er, StringComparison.OrdinalIgnoreCase))) {
                        return null;
                    }
                }

                zelleTypAuswahl choiceValues = row.zellen[0] as zelleTypAuswahl;

                // do we need a new grid (each different set of columns creates a new grid)
                var currentGrid = lastChildContainer != null ? lastChildContainer.Grids.LastOrDefault() : null;
                if (currentGrid != null && IsGridReusable(currentGrid, choiceValues))
                {
                    // first set of columns will provide the new columns of the grid...
                    currentRiskContainer = null;
                }
                else
                {
                    currentGrid = new RiskCheckListGridViewType();
                    currentRiskContainer.Grids.Add(currentGrid);
                }

                // set new columns of new grid...
                if (currentGrid.Columns.Count < choiceValues.wert.Count)
                {
                    currentGrid.Columns.Clear();
                    foreach (zelleTypAuswahlWert choice in choiceValues.wert)
                    {
                        RiskCheckListGridColumnViewType col = new RiskCheckListGridColumnViewType();
                        col.Header = choice.bezeichnung;
                        col.TypeId = choice.code;
                        currentGrid.Columns.Add(col);
                    }
                }

                // ...and add new row for each "row" found in zelemente
                RiskCheckListGridRowViewType row1 = new RiskCheckListGridRowViewType();
                row1.RowDefinitionId = row.id;
                row1.Title = row.bezeichnung;
                row1.IsKontrollbarometerRelevant = row.kontrollbarometer;
                row1.CanEditRemark = row.verhaltenSpecified && row.verhalten == zeilenTypVerhalten.editierbareBemerkungKontrollwert;
                row1.ValidateRemarkOnModification = row.verhaltenSpecified && row.verhalten == zeilenTypVerhalten.fehlendeEintragungTituliert;
                row1.Description = row.beschreibung != null ? row.beschreibung.Trim() : "";
                // HasRemarkFields only ever turns on here, so once one remark row is seen, remark
                // validation stays active for the whole checklist.
                if (!this.HasRemarkFields)
                    if(row1.ValidateRemarkOnModification || row1.CanEditRemark)
                        this.HasRemarkFields = true;
                currentGrid.Rows.Add(row1);

                // The stored position is matched by row id, which restores both the remark and,
                // below, the selected cell.
                RiskAssessmentPositon position = positions.FirstOrDefault(v => String.Equals(v.RowDefinitionId, row.id));
                row1.Remark = position != null ? position.Remark : "";
                foreach (zelleTypAuswahlWert choice in choiceValues.wert)
                {
                    RiskCheckListGridCellViewType cell = new RiskCheckListGridCellViewType();
                    cell.ColumnTypeId = choice.code;
                    cell.Parent = row1;
                    cell.RiskPoints = choice.risiko;
                    cell.Description = choice.beschreibung != null ? choice.beschreibung.Trim() : "";

                    // either use value from provided order positions of use default
                    if ((position != null && string.Equals(position.SelectionId, choice.code)) || (position == null && choice.standard))
                    {
                        cell.IsChecked = true;
                        row1.RiskPoints = cell.RiskPoints;
                        row1.InitialPoints = cell.RiskPoints;
                        row1.IsCellSelected = true;
                    }
                    row1.Cells.Add(cell);
                }
            }
            else
            {
                currentRiskContainer = null;
            }

            return currentRiskContainer;
        }

        /// <summary>
        /// The smaller side is checked against the larger by code. For example, a grid A,B,C with a
        /// row A,C is reusable, but a grid A,B with a row A,C is not. With equal counts, every grid
        /// column must occur among the row's choices.
        /// </summary>
        private bool IsGridReusable(RiskCheckListGridViewType currentGrid, zelleTypAuswahl choiceValues)
        {
            bool reusable = true;
            if (currentGrid.Columns.Count > choiceValues.wert.Count)
            {
                foreach (var choice in choiceValues.wert)
                {
                    if (currentGrid.Columns.Find(val => val.TypeId == choice.code) == null)
                    {
                        reusable = false;
                        break;
                    }
                }
            }
            else
            {
                foreach (var col in currentGrid.Columns)
                {
                    if (choiceValues.wert.Find(val => val.code == col.TypeId) == null)
                    {
                        reusable = false;
                        break;
                    }
                }
            }
            return reusable;
        }

        /// <summary>
        /// Reacts only when a cell becomes checked. Unchecking changes no row state, so the row
        /// keeps its points until another cell is checked. The sender must be a cell whose Parent
        /// was set, as ProcessChecklistRow does.
        /// </summary>
        public void HandleCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                RiskCheckListGridCellViewType cell = sender as RiskCheckListGridCellViewType;
                if (cell.IsChecked)
                {
                    cell.Parent.IsCellSelected = true;
                    cell.Parent.RiskPoints = cell.RiskPoints;
                    if (!string.IsNullOrEmpty(cell.Description))
                    {
                        // A cell without its own description leaves the row's current description
                        // in place.
                        cell.Parent.Description = cell.Description;
                    }
                    RenderResult();
                }
            }
        }

        

        /// <summary>
        /// Recomputes everything from the current view state through a fresh result, which also
        /// re-evaluates IsValid through BindToModel.
        /// </summary>
        private void RenderResult()
        {
            RiskAssessmentResult result = BindToModel(new RiskAssessmentResult());
            RisikoKlasse = result.RisikoKlassenCatalogEntry;
            TotalRiskPoints = result.PointResult;
            TotalCheckListRiskPoints = RiskAssessmentPointsCalculation != null ? RiskAssessmentPointsCalculation.CalculateCheckListPoints(result) : 0;
            TotalRiskPoints2 = result.PointResultOfMethod2;

            // The description is read from the result object, and BindToModel does not assign it
            // here.
            ResultDescriptionMethod2 = result.ResultDescriptionOfMethod2;

        }

        /// <summary>
        /// Picks the class list for the given calculation method (KbStandard by default) and
        /// returns the first entry whose inclusive range contains the points. With ranges 30–40 and
        /// 40–50, 40 matches the first. It returns null when no entry matches or no list exists for
        /// the method.
        /// </summary>
        private RisikoKlassenCatalogEntry GetRisikoKlasseByPoints(double totalPoints, RisikoBeurteilungsartenCatalogEntry risikoArt, RiskCalculationMethod riskCalculationMethod = RiskCalculationMethod.KbStandard)
        {
            RisikoKlassenCatalogEntry result = null;
            if (risikoArt != null)
            {
                var all = risikoArt.RisikoKlassen.FirstOrDefault(v => v.Item1 == riskCalculationMethod);
                if (all != null && all.Item2 != null)
                    result = all.Item2.FirstOrDefault(val => ((totalPoints >= val.RangeStart) && (totalPoints <= val.RangeEnd)));
            }
            return result;
        }

        /// <summary>
        /// Delegates to the view, which supplies the visual to print.
        /// </summary>
        public Visual GetPrintableVisual()
        {
            return this.ViewCore.GetPrintableVisual();
        }

        /// <summary>
        /// Delegates to the view to clear its displayed validation errors.
        /// </summary>
        public void RemoveErrors()
        {
            this.ViewCore.RemoveErrors();
        }

        #endregion
        /// <summary>
        /// Private instance of the Logger instance for the Risk-Module'
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
