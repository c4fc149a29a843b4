/*
 * Base record for an inspection. It holds catalog selections, personnel, follow-up deadlines, risk
 * assessment and checklist results, and supplies email, copy-count and extended-property data.
 * GetFlatChecklistResult walks a checklist definition tree depth-first by Pos and emits one
 * FlatChecklistRow per visited entry, pairing result cells with their column and cell definitions.
 * SetSpecificChecklistResultForReport must run before ChecklistResult and FlatChecklistResult
 * return anything other than fresh empty objects, because it fills the two private fields those
 * getters read. ProvideEmailSettings builds a single recipient setting from Betrieb and the
 * Fachbereich user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Domain.Reports;
using NLog;

namespace MobileClientXT.Domain
{
    public class KontrolleBase : TaetigkeitBase, IExtendedPropertiesProvider, IAttachedDocumentEmailSettingsProvider, ITypeSpecificPrintSettingsProvider
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so ExtendedPropertiesContainerData
        /// and ExtendedPropertiesContainer always refer to the same instance.
        /// </summary>
        private readonly SerializedPropertyContainer extendedPropertiesContainer;

        public KontrolleBase()
        {
            State = MutableState.OPEN;
            Massnahmen = new List<Massnahme>();
            Betriebsarten = new List<Betriebsart>();
            Schwerpunkte = new List<KSchwerpunkteCatalogEntry>();
            Merkblaetter = new List<MerkblaetterCatalogEntry>();
            BehoerdenPersonal = new List<BehoerdenPersonalCatalogEntry>();
            BetriebsPersonalList = new List<BetriebsPersonal>();
            extendedPropertiesContainer = new SerializedPropertyContainer();
            KontrollBereiche = new List<KontrollBereichBase>();
            IsNachkontrolleOhneTermin = false;
            GivenSignature = new List<Unterschrift>();
            ChecklistResults = new List<ChecklistResult>();
            IsNichtKontrolliert = false;
            ReportProperties = new Dictionary<string, List<ReportInfoTag>>();
        }

        public VorgangCatalogEntry Vorgang { get; set; }

        public string Aktenzeichen { get; set; }


        /// <summary>
        /// This property is write-only; assigning it loads raw bytes into the container's Data.
        /// </summary>
        public byte[] ExtendedPropertiesContainerData
        {
            set { extendedPropertiesContainer.Data = value; }
        }

        public SerializedPropertyContainer ExtendedPropertiesContainer
        {
            get { return extendedPropertiesContainer; }
        }

        public List<KontrollBereichBase> KontrollBereiche { get; set; }

        /// <summary>
        /// This alias and the two below only forward to Betrieb, StartTime and EndTime, so both
        /// names share one stored value.
        /// </summary>
        [Obsolete("Property Betrieb benutzen")]
        public Betrieb KontrollBetrieb
        {
            get { return Betrieb; }
            set { Betrieb = value; }
        }

        [Obsolete("Property StartTime benutzen")]
        public DateTime KontrollDatum
        {
            get { return StartTime; }
            set { StartTime = value; }
        }

        [Obsolete("Property EndTime benutzen")]
        public DateTime? KontrollEnde
        {
            get { return EndTime; }
            set { EndTime = value; }
        }

        public string KontrollStatus { get; set; }

        public bool IsNichtKontrolliert { get; set; }

        public KontrollartenCatalogEntry KontrollArt { get; set; }

        public bool IsFristRelevant { get; set; }

        public bool IsGebuehrenRelevant { get; set; }

        public bool IsGebuehrBezahlt { get; set; }

        public string BelegNummer { get; set; }

        public List<KSchwerpunkteCatalogEntry> Schwerpunkte { get; set; }

        public List<Betriebsart> Betriebsarten { get; set; }

        public List<Massnahme> Massnahmen { get; set; }

        public bool IsNiederschriftFolgt { get; set; }

        public bool IsLichtbilderAngefertigt { get; set; }

        public virtual int AnzahlEntnommeneProben { get; set; }

        public List<MerkblaetterCatalogEntry> Merkblaetter { get; set; }

        public List<QmArbeitsAnweisungenCatalogEntry> QmArbeitsAnweisungen { get; set; }

        public double? Gebuehr { get; set; }

        public double? WegstreckeKM { get; set; }

        public int? ZeitaufwandMinuten { get; set; }

        public int? ZeitaufwandWegstreckeMinuten { get; set; }

        public string BetriebsPersonal { get; set; }

        public string BegleitPersonal { get; set; }

        public List<BetriebsPersonal> BetriebsPersonalList { get; set; }

        public List<BehoerdenPersonalCatalogEntry> BehoerdenPersonal { get; set; }

        public DeadLine NachkontrolleZeitraum { get; set; }

        public DateTime? NachkontrolleDatum { get; set; }

        public string BemerkungNachkontrolle { get; set; }

        public bool IsNachkontrolleOhneTermin { get; set; }

        public DeadLine WiedervorlageZeitraum { get; set; }

        public string BemerkungWiedervorlage { get; set; }

        public BetriebsPersonal Verantwortlicher { get; set; }

        public BetriebsPersonal Anwesender { get; set; }

        public string InfoVerantwortlicher { get; set; }

        public string SchwerpunktText { get; set; }

        /// <summary>
        /// String for Reports
        /// </summary>
        public string InfoPersonal
        {
            // The report text prefers the present person's full name, then the responsible
            // person's full name. If neither person is set, it falls back to the free-text
            // InfoVerantwortlicher.
            get { return Anwesender != null ? Anwesender.KompletterName : Verantwortlicher != null ? Verantwortlicher.KompletterName : InfoVerantwortlicher; }
        }

        public string VerantwortlicherVorname
        {
            get { return Verantwortlicher != null ? Verantwortlicher.Vorname : null; }
        }

        public string VerantwortlicherNachname
        {
            get { return Verantwortlicher != null ? Verantwortlicher.Nachname : null; }
        }

        public string VerantwortlicherAnrede
        {
            get { return Verantwortlicher != null ? Verantwortlicher.Anrede : null; }
        }

        public string AnwesenderVorname
        {
            get { return Anwesender != null ? Anwesender.Vorname : null; }
        }

        public string AnwesenderNachname
        {
            get { return Anwesender != null ? Anwesender.Nachname : null; }
        }

        public string AnwesenderAnrede
        {
            get { return Anwesender != null ? Anwesender.Anrede : null; }
        }

        public string Bemerkung { get; set; }

        public string AnmerkungBericht { get; set; }

        public RiskAssessmentResult RiskAssessmentResult { get; set; }

        public bool HasRiskAssessment
        {
            get
            {
                // A result object with a null or empty Id counts as no assessment.
                return RiskAssessmentResult != null && !string.IsNullOrEmpty(RiskAssessmentResult.Id);
            }
        }

        public List<ChecklistResult> ChecklistResults { get; set; }

        /// <summary>
        /// If the result has no complete definition, the method returns an empty
        /// FlatChecklistResult. The all flag becomes showAllEntries in AddChecklistChildren.
        /// </summary>
        public FlatChecklistResult GetFlatChecklistResult(ChecklistResult cr, bool all)
        {
            var res = new FlatChecklistResult();

            if (cr.CompleteChecklistDefinition != null)
            {
                res.ChecklistDefinition = cr.CompleteChecklistDefinition;
                // Only top-level entries are ordered here; each recursive call orders its own
                // children by Pos.
                foreach (var checklistEntryDefintion in cr.CompleteChecklistDefinition.EntryTree.OrderBy(ent => ent.Pos))
                {
                    AddChecklistChildren(res, checklistEntryDefintion, cr.ResultEntries, all);
                }
            }

            res.SortCheckColumnIndices();

            return res;
        }

        /// <summary>
        /// Builds the row for one entry and adds it before visiting the children, so a parent row
        /// always precedes its subtree rows. Cells stays null when the entry has no result.
        /// </summary>
        private void AddChecklistChildren(FlatChecklistResult target, ChecklistEntryDefintion currentEntryDefintion, List<ChecklistResultEntry> results, bool showAllEntries = true)
        {
            var row = new FlatChecklistRow();
            row.EntryDefintion = currentEntryDefintion;

            var setEntry = true;

            // Results are matched by definition Id, and the first match wins if several share an
            // Id.
            var resultForEntry = results.FirstOrDefault(resent => (resent.ChecklistEntryDefintion != null) && (resent.ChecklistEntryDefintion.Id == currentEntryDefintion.Id));
            if (resultForEntry != null)
            {
                row.Cells = new List<FlatChecklistCell>();

                foreach (var rescell in resultForEntry.ResultCells.OrderBy(cell => cell.ColumnIndex))
                {
                    if (rescell is CheckCellResult)
                    {
                        // Collects distinct check-column indices across the whole checklist;
                        // SortCheckColumnIndices orders them after the walk.
                        if (!target.CheckColumnIndices.Contains(rescell.ColumnIndex))
                        {
                            target.CheckColumnIndices.Add(rescell.ColumnIndex);
                        }

                        var defCheckCell = currentEntryDefintion.Cells.FirstOrDefault(celldef=>celldef.ColumnIndex == rescell.ColumnIndex) as CheckCellType;
                        // A checked cell whose definition sets ChildsDisabledIfSelected suppresses
                        // the whole subtree below this entry. The entry's own row is still
                        // considered for output.
                        if ((defCheckCell != null) && defCheckCell.ChildsDisabledIfSelected && (rescell as CheckCellResult).IsChecked)
                        {
                            setEntry = false;
                        }
                    }

                    var cell = new FlatChecklistCell();
                    cell.CellValue = rescell;
                    // The column is matched by Pos and the cell definition by ColumnIndex; either
                    // one is null when nothing matches.
                    cell.Column = currentEntryDefintion.ChecklistDefinition.Columns.FirstOrDefault(col => col.Pos == rescell.ColumnIndex);
                    cell.Definition = currentEntryDefintion.Cells.FirstOrDefault(celldef => celldef.ColumnIndex == rescell.ColumnIndex);
                    row.Cells.Add(cell);
                }

                // Only the first area flagged IsChecklistenKontrollBereich is searched. Its point
                // is matched by the result entry's Id.
                var kontrollBereich = KontrollBereiche.FirstOrDefault(kb => kb.IsChecklistenKontrollBereich);
                if (kontrollBereich != null)
                {
                    row.KontrollPunkt = kontrollBereich.KontrollPunkte.FirstOrDefault(kp => kp.Id == resultForEntry.Id);
                }
            }

            // In filtered mode a row is kept only if this entry or any descendant has a filled
            // value. For example, an empty parent with one checked grandchild is still listed.
            if (showAllEntries || IsChildSet(new List<ChecklistEntryDefintion>() { currentEntryDefintion }, results))
            {
                target.Add(row);
            }

            // When setEntry is false, children are skipped even if showAllEntries is true.
            if (setEntry)
            {
                foreach(var subentry in currentEntryDefintion.Children.OrderBy(ent=>ent.Pos))
                {
                    AddChecklistChildren(target, subentry, results, showAllEntries);
                }
            }
        }

        /// <summary>
        /// Returns true at the first entry in the list whose result has a filled cell, checking the
        /// entry itself before its children. A cell counts as filled if it is a checked check cell,
        /// a catalog cell with a non-empty SelectedEntryId, a date or numeric cell with a value, or
        /// a non-empty string cell. An empty list yields false.
        /// </summary>
        private static bool IsChildSet(List<ChecklistEntryDefintion> entries, List<ChecklistResultEntry> results)
        {
            foreach (var entry in entries)
            {
                var resForEntry = results.FirstOrDefault(resent => (resent.ChecklistEntryDefintion != null) && (resent.ChecklistEntryDefintion.Id == entry.Id));

                if (resForEntry != null &&
                    resForEntry.ResultCells.Any(
                        rescell =>
                            (((rescell is CheckCellResult) && (rescell as CheckCellResult).IsChecked ||
                             (rescell is CatalogValueCellResult) && !string.IsNullOrEmpty((rescell as CatalogValueCellResult).SelectedEntryId) ||
                             (rescell is DateValueCellResult) && (rescell as DateValueCellResult).DateValue.HasValue ||
                             (rescell is NumericValueCellResult) && (rescell as NumericValueCellResult).NumericValue.HasValue ||
                             (rescell is StringValueCellResult) && !string.IsNullOrEmpty((rescell as StringValueCellResult).StringValue)))))
                {
                    return true;
                }

                if (IsChildSet(entry.Children, results))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Filled only by SetSpecificChecklistResultForReport.
        /// </summary>
        private ChecklistResult checklistResult = null;

        public ChecklistResult ChecklistResult
        {
            get 
            { 
                // While unset, each read returns a new empty instance, so changes made to it are
                // not kept.
                return checklistResult ?? new ChecklistResult(); 
            }
        }

        private FlatChecklistResult flatChecklistResult = null;

        public FlatChecklistResult FlatChecklistResult
        {
            get 
            { 
                return flatChecklistResult ?? new FlatChecklistResult();; 
            }
        }

        public void SetSpecificChecklistResultForReport(string externalChecklistDefId, bool showEmptyResults = true)
        {
            // The definition's ExternalId is compared as a string. If no result matches, both
            // fields become null and the getters fall back to empty objects.
            checklistResult = ChecklistResults != null ? ChecklistResults.FirstOrDefault(cr => cr.ChecklistDefinition.ExternalId.ToString() == externalChecklistDefId) : null;

            // showEmptyResults is passed as the all flag, so false limits the rows to entries with
            // filled values in their subtree.
            flatChecklistResult = checklistResult != null ? GetFlatChecklistResult(checklistResult, showEmptyResults) : null;
        }

        public RiskAssessmentResult FormerRiskAssessmentResult { get; set; }

        public bool HasChecklistResults
        {
            get
            {
                return ChecklistResults != null && ChecklistResults.Any();
            }
        }

        public List<Unterschrift> GivenSignature { get; set; }

        public List<Termin> ErledigteTerminList { get; set; }

        public bool IsSignatureProvided { get; set; }

        public Dictionary<string, List<ReportInfoTag>> ReportProperties { get; set; }

        public IEnumerable<KontrollPunktBase> AllKontrollPunkte
        {
            get
            {
                // Flattens the points of every area into one sequence ordered by Sort. It yields
                // null, not an empty sequence, when KontrollBereiche is null.
                return KontrollBereiche == null ? null : KontrollBereiche.SelectMany(kb => kb.KontrollPunkte).OrderBy(kb => kb.Sort);
            }
        }

        /// <summary>
        /// The count depends only on the user settings, not on this record.
        /// </summary>
        public int GetCopyCount(UserSettings userSettings)
        {
            return userSettings.CopyCountKontrolle;
        }

        public string SelectedExtensionsAndReports { get; set; }



        /// <summary>
        /// Virtual so that subclasses can veto or change the recipients. FmKontrolle, for example,
        /// returns null for internal measures.
        /// </summary>
        public virtual List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, bool sendDocument2AllRecipiens = false)
        {
            // The address prefers Betrieb.EmailPruefbericht when it is non-empty and otherwise
            // uses Betrieb.Email. It is null without a Betrieb.
            var settings = new EmailSettings
            {
                Address = Betrieb != null ? !string.IsNullOrEmpty(Betrieb.EmailPruefbericht) ? Betrieb.EmailPruefbericht : Betrieb.Email : null,
                IsCc = userSettings.GetFachbereichUserSettings().IsKontrolleEmailCC,
                IsLocalizable = !userSettings.GetFachbereichUserSettings().IsKontrolleEmail
            };

            settings.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsKontrolle);

            // Both attachment flags can apply: images are requested with a null type filter, and
            // all files with afGeneric.
            if (userSettings.GetFachbereichUserSettings().IsKontrolleAttachImagesToEmails)
            {
                settings.SetFurtherAttachmentInfo(Id, null, true);
            }

            if (userSettings.GetFachbereichUserSettings().IsKontrolleAttachAllFilesToEmails)
            {
                settings.SetFurtherAttachmentInfo(Id, new AttachedFileType[] { AttachedFileType.afGeneric }, true);
            }

            if (userSettings.GetFachbereichUserSettings().IsKontrolleEmail)
            {
                settings.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectKontrolle;
                settings.Body = userSettings.GetFachbereichUserSettings().EmailBodyKontrolle;
            }
            else
            {
                // Without a configured Kontrolle email, these fixed key strings are used, and
                // IsLocalizable was set to true above.
                settings.Subject = "SendMail_Subject_Kontrolle";
                settings.Body = "SendMail_Body_Kontrolle";
            }

            // Missing approval is only logged here; the return decision follows below.
            if (!IsEmailVersand)
            {
                logger.Info("Emailversand ist nicht genehmigt (Taetigkeit: {0})", Bezeichnung);
            }

            // Null is returned only when a Betrieb exists and IsEmailVersand is false. Otherwise
            // the list holds exactly one setting.
            if (Betrieb == null || IsEmailVersand)
            {
                return new List<EmailSettings> { settings };
            }

            return null;
        }

       /// <summary>
       /// A static NLog logger shared by all instances of this class.
       /// </summary>
       static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
