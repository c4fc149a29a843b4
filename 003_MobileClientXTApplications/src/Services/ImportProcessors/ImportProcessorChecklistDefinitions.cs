/*
 * Turns one incoming checklist definition record into a stored ChecklistDefinition, replacing any
 * earlier copy found by the same external id or deleting it when the record is flagged deleted.
 * ImportEntity builds the columns first and tracks a running position counter so that check
 * columns, the optional value column and the further columns follow one another. It then builds
 * the entries and their cells, and it reads each row's bit masks against the check column
 * positions. Parent links are resolved once while entries are added and again after all entries
 * exist, and the finished definition is then stored. PrepareProcessor must run before any
 * ImportEntity call, because it fills the control point catalog lookup that entries read.
 */
namespace MobileClientXT.Applications.Services.ImportProcessors {
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.Domain.Checklists;
    using MobileClientXT.Domain.Checklists.CellTypes;
    using MobileClientXT.Domain.External.Generated;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Persistence.Repositories;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Import processor for checklist definitions, built on the shared AbstractImportProcessor
    /// pipeline of PrepareProcessor, one ImportEntity call per record, and FinalizeProcessor.
    /// </summary>
    public class ImportProcessorChecklistDefinitions : AbstractImportProcessor {
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IChecklistDefinitionRepository checklistDefinitionRepository;
        /// <summary>
        /// Control point catalog entries, filled by PrepareProcessor and read for each entry in
        /// ImportEntity; it stays null until PrepareProcessor has run.
        /// </summary>
        private Dictionary<long, KontrollPunkteCatalogEntry> kontrollpunkteCatalogEntries;

        /// <summary>
        /// Both repositories are resolved from the MEF container, and GetExportedValue throws if
        /// the container has no matching export or more than one.
        /// </summary>
        public ImportProcessorChecklistDefinitions(CompositionContainer container) : base(container) {
            this.catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            this.checklistDefinitionRepository = container.GetExportedValue<IChecklistDefinitionRepository>();
        }

        /// <summary>
        /// Returns the new definition, or null when the input is null or flagged deleted; in the
        /// deleted case only the existing copy is removed.
        /// </summary>
        public ChecklistDefinition ImportEntity(checklisteDefinitionType incomingChecklist) {
            ChecklistDefinition definition = null;
            
            if (incomingChecklist != null) {
                int pos;
                ChecklistColumnDefinition wertIpuntColumn = null;
                // Maps each further column's identifier to its column and value type, so that rows
                // can later add a typed cell under that column.
                Dictionary<string, Tuple<ChecklistColumnDefinition, optionTypeType>> valueCellsToAdd = new Dictionary<string, Tuple<ChecklistColumnDefinition, optionTypeType>>();
                // Pairs each entry with its raw parent external id so that parents can be linked
                // again once every entry exists.
                List<Tuple<long, ChecklistEntryDefintion>> entryParentOwnIdCombinations = new List<Tuple<long, ChecklistEntryDefintion>>();

                // Check for the Object
                ChecklistDefinition cd = checklistDefinitionRepository.FindByExternalId(incomingChecklist.sid);
                if (incomingChecklist.deleted) {
                    if (cd != null) {
                        this.checklistDefinitionRepository.Delete(cd);
                    }
                } else {
                    // A fresh object is always built; when a previous copy exists, its Id and
                    // CreatedOn are carried over before the old one is deleted, so the stored
                    // definition keeps its identity.
                    ChecklistDefinition newCd = new ChecklistDefinition();
                    if (cd != null) {
                        newCd.Id = cd.Id;
                        newCd.CreatedOn = cd.CreatedOn;
                        this.checklistDefinitionRepository.Delete(cd);
                    } else {
                        newCd.InitializeAndAdd();
                    }
                    newCd.ExternalId = incomingChecklist.sid;
                    definition = newCd;

                    newCd.Name = incomingChecklist.bezeichnung;
                    newCd.QmNummer = incomingChecklist.code;
                    newCd.GroupName = incomingChecklist.gruppe;
                    newCd.InitialSelectionCondition = incomingChecklist.initialSelectionCondition;

                    // The counter starts at 1 and rises to the highest check column position. It
                    // is then moved one step past that position so the next columns come after the
                    // check columns.
                    pos = 1;
                    // CheckspaltenImport
                    if (incomingChecklist.checkspalten != null) {
                        foreach (checkspalteType checkspalte in incomingChecklist.checkspalten) {
                            ChecklistColumnDefinition ccd = new ChecklistColumnDefinition();
                            ccd.InitializeAndAdd();
                            ccd.Caption = checkspalte.caption;
                            ccd.Pos = checkspalte.position;

                            ccd.ChecklistDefinition = newCd;
                            newCd.Columns.Add(ccd);
                            // Example: check columns at positions 1, 2 and 3 leave pos at 3, and
                            // the increment below makes it 4.
                            pos = Math.Max(pos, checkspalte.position);
                        }
                    }
                    pos++;

                    // WertIpunktSpalte
#pragma warning disable 612, 618
                    if ((incomingChecklist.werteingabe != null) && (incomingChecklist.werteingabe.wert != null) && (incomingChecklist.werteingabe.wert.jn)) {
                        // The value input column takes the next free position; in the example
                        // above it sits at 4 and pos moves to 5.
                        wertIpuntColumn = new ChecklistColumnDefinition();
                        wertIpuntColumn.InitializeAndAdd();
                        wertIpuntColumn.Caption = incomingChecklist.werteingabe.wert.caption;
                        wertIpuntColumn.Pos = pos;

                        wertIpuntColumn.ChecklistDefinition = newCd;
                        newCd.Columns.Add(wertIpuntColumn);
                        pos++;
                    }
#pragma warning restore 612, 618

                    if (incomingChecklist.weitereSpalten != null) {
                        foreach (spalteType checkspalte in incomingChecklist.weitereSpalten) {
                            ChecklistColumnDefinition ico = new ChecklistColumnDefinition();
                            ico.InitializeAndAdd();
                            ico.Caption = checkspalte.caption;
                            // Further column positions are 1-based offsets from pos; with pos at
                            // 5, positions 1 and 2 become 5 and 6.
                            ico.Pos = pos + checkspalte.position - 1;

                            ico.ChecklistDefinition = newCd;
                            ico.ColumnId = checkspalte.identifier;
                            newCd.Columns.Add(ico);
                            // Dictionary.Add throws ArgumentException if two further columns share
                            // an identifier.
                            valueCellsToAdd.Add(checkspalte.identifier, new Tuple<ChecklistColumnDefinition, optionTypeType>(ico, checkspalte.type));
                        }
                    }

                    // Checklistenpunkte
                    if (incomingChecklist.checklistenpunkte != null) {
                        foreach (var cpt in incomingChecklist.checklistenpunkte) {
                            ChecklistEntryDefintion ent = new ChecklistEntryDefintion();

                            // Deleted rows still produce an entry object, but it is never
                            // initialized, added or given cells.
                            if (!cpt.deleted) {
                                ent.ExternalId = cpt.sid;
                                ent.InitializeAndAdd();

                                ent.ChecklistDefinition = newCd;
                                newCd.Entries.Add(ent);

                                ent.Name = cpt.bezeichnung;

                                ent.Pos = cpt.tv_pos;
                                // This first lookup only finds parents that were already added
                                // earlier in the list; parents that come later are linked by the
                                // pass near the end.
                                ent.ParentEntry = newCd.Entries.FirstOrDefault(e => (e.ExternalId == cpt.tv_own));

                                ent.Beschreibung = cpt.beschreibung;

                                // The lookup runs against the catalog dictionary loaded in
                                // PrepareProcessor and may yield null, which turns off the
                                // complaint and checked flags on the check cells below.
                                ent.KontrollPunktTyp = this.FindByExternalId(kontrollpunkteCatalogEntries, cpt.kontrollpunkt_sid);

                                if (ent.KontrollPunktTyp != null) {
                                    // The catalog entry is marked as a Proxy, not as a new object,
                                    // since it comes from the shared lookup rather than from this
                                    // import.
                                    ent.KontrollPunktTyp.PersistenceState = ObjectState.Proxy;
                                }
                                
                                // Reverence Saving for later
                                entryParentOwnIdCombinations.Add(new Tuple<long, ChecklistEntryDefintion>(cpt.tv_own, ent));

                                // CheckspaltenZellen
                                if ((cpt.checkspalten != null) && (cpt.checkspalten.aktiv_jn > -1)) {
                                    checklistenpunktTypeCheckspalten cp = cpt.checkspalten;
                                    // An eing_pflicht value of 1 maps to Optional, 2 maps to
                                    // Neutral, and any other value maps to Mandatory.
                                    ent.ValidationRule = cp.eing_pflicht == 1 ?
                                        ChecklistEntryValidationRule.Optional :
                                        cp.eing_pflicht == 2 ?
                                            ChecklistEntryValidationRule.Neutral :
                                            ChecklistEntryValidationRule.Mandatory;

                                    if (cpt.checkspalten.exklusivSpecified) {
                                        ent.IsExclusiveCheckboxSelection = cpt.checkspalten.exklusiv;
                                    }

                                    // Each integer is read as a bit field in which bit i-1 belongs
                                    // to the check column at position i. The low 6 bits of
                                    // ausw_pflicht are used for the parent rule further down, and
                                    // here the bits above them feed subentry validation.
                                    BitArray mask = new BitArray(BitConverter.GetBytes(cp.aktiv_jn));
                                    BitArray val = new BitArray(BitConverter.GetBytes(cp.wert_jn));
                                    BitArray mand = new BitArray(BitConverter.GetBytes(cp.ausw_pflicht >> 6));
                                    BitArray besBei = new BitArray(BitConverter.GetBytes(cp.beanst_bei_jn));
                                    BitArray kontrBei = new BitArray(BitConverter.GetBytes(cp.ktrpkt_bei_jn));
                                    BitArray dasable = new BitArray(BitConverter.GetBytes(cp.entfaellt_bei));

                                    foreach (checkspalteType cst in incomingChecklist.checkspalten) {
                                        // A cell is created only for check columns with a positive
                                        // position whose bit is set in aktiv_jn. Example: aktiv_jn
                                        // = 5 sets bits 0 and 2, so only columns 1 and 3 receive
                                        // cells.
                                        if ((cst.position > 0) && mask.Get(cst.position - 1)) {
                                            CheckCellType cell = new CheckCellType();
                                            cell.InitializeAndAdd();
                                            cell.ColumnIndex = cst.position;
                                            cell.Entry = ent;
                                            cell.DefaultCheckValue = val.Get(cst.position - 1);
                                            cell.TriggersSubentryValidation = mand.Get(cst.position - 1);
                                            cell.BeanstandungIfSelected = besBei.Get(cst.position - 1) && (ent.KontrollPunktTyp != null);
                                            cell.KontrolliertIfSelected = kontrBei.Get(cst.position - 1) && (ent.KontrollPunktTyp != null);
                                            cell.ChildsDisabledIfSelected = dasable.Get(cst.position - 1);
                                            ent.Cells.Add(cell);
                                        }
                                    }
                                }

                                // WertIpktZelle
                                if ((cpt.werteingabe != null) && cpt.werteingabe.aktiv_wert && cpt.werteingabe.fld_typeSpecified && (wertIpuntColumn != null)) {
#pragma warning disable 612, 618
                                    checklistenpunktTypeWerteingabe werteingabe = cpt.werteingabe;
                                    // The value cell is created only when the row enables it,
                                    // gives a field type and the definition has a value column;
                                    // its concrete subclass follows fld_type.
                                    ChecklistEntryCellDefinition cell = CreateNewValueCellType(werteingabe.fld_type);
                                    cell.LabelCaption = werteingabe.wert_label;
                                    switch (werteingabe.fld_type) {
                                        case optionTypeType.String:
                                            (cell as StringValueCellType).DefaultStringValue = werteingabe.wert;
#pragma warning restore 612, 618
                                            break;
                                        case optionTypeType.Date:
                                            try {
#pragma warning disable 612, 618
                                                // A date that cannot be parsed is logged and the
                                                // default is left unset, so the import continues.
                                                // XmlConvert reads the value as an XML date and
                                                // converts it to local time.
                                                if (!string.IsNullOrEmpty(werteingabe.wert)) {
                                                    (cell as DateValueCellType).DefaultDateValue = XmlConvert.ToDateTime(werteingabe.wert, XmlDateTimeSerializationMode.Local);
                                                } else {
                                                    (cell as DateValueCellType).DefaultDateValue = null;
                                                }
                                            } catch (Exception e) {
                                                logger.Error(werteingabe.wert + " <- is not valid XML Date Format", e);
                                            }
#pragma warning restore 612, 618
                                            break;
                                        case optionTypeType.Catalog:
#pragma warning disable 612, 618
                                            (cell as CatalogValueCellType).CatalogName = werteingabe.katalog.Value;
                                            (cell as CatalogValueCellType).DisplayField1 = werteingabe.katalog.anzeigeFeldSpalte1;
                                            (cell as CatalogValueCellType).DisplayField2 = werteingabe.katalog.anzeigeFeldSpalte2;
                                            (cell as CatalogValueCellType).IdField = werteingabe.katalog.idFeld;
                                            (cell as CatalogValueCellType).ValueField = werteingabe.katalog.valueFeld;
                                            (cell as CatalogValueCellType).DefaultCatalogValue = werteingabe.wert;
                                            (cell as CatalogValueCellType).AllowPlainTextInput = werteingabe.match_anm_jn;
#pragma warning restore 612, 618
                                            break;
                                        case optionTypeType.Numeric:
#pragma warning disable 612, 618
                                            try {
                                                // Parsing follows the same pattern as dates: an
                                                // empty string gives a null default, and a value
                                                // that cannot be parsed is logged without aborting
                                                // the import.
                                                if (!string.IsNullOrEmpty(werteingabe.wert)) {
                                                    (cell as NumericValueCellType).DefaultNumericValue = XmlConvert.ToDouble(werteingabe.wert);
                                                } else {
                                                    (cell as NumericValueCellType).DefaultNumericValue = null;
                                                }
                                            } catch (Exception e) {
                                                logger.Error(werteingabe.wert + " <- has not valid Numeric Format", e);
                                            }
                                            (cell as NumericValueCellType).MinValue = (double)werteingabe.wert_min;
                                            (cell as NumericValueCellType).MaxValue = (double)werteingabe.wert_max;
                                            break;
#pragma warning restore 612, 618
                                        default:
                                            break;
                                    }

                                    // CreateNewValueCellType returns null for types outside the
                                    // four it handles, so no cell is added for those.
                                    if (cell != null) {
#pragma warning disable 612, 618
                                        cell.InputMask = werteingabe.fld_mask;
#pragma warning restore 612, 618
                                        cell.Entry = ent;
                                        cell.PersistenceState = ObjectState.Added;
                                        // The value cell is placed under the value column's
                                        // position, not under the row's own position.
                                        cell.ColumnIndex = wertIpuntColumn.Pos;
                                        ent.Cells.Add(cell);
                                    }

                                }

                                // Weitere Spalten
                                if (cpt.weitereSpalten != null) {
                                    foreach (checklistenpunktTypeSpalte cpte in cpt.weitereSpalten) {
                                        // A further column gets a cell only when the row marks it
                                        // as active and names a non-blank identifier that matches
                                        // a column declared at the definition level.
                                        if (cpte.Value && !String.IsNullOrWhiteSpace(cpte.identifier)) {
                                            Tuple<ChecklistColumnDefinition, optionTypeType> colPartner;
                                            valueCellsToAdd.TryGetValue(cpte.identifier, out colPartner);

                                            if (colPartner != null) {
                                                ChecklistEntryCellDefinition cell = CreateNewValueCellType(colPartner.Item2);
                                                cell.ColumnIndex = colPartner.Item1.Pos;
                                                cell.Entry = ent;
                                                cell.PersistenceState = ObjectState.Added;
                                                ent.Cells.Add(cell);
                                            }
                                        }
                                    }
                                }

                                // Mandatory Parents
                                var cl = incomingChecklist.checklistenpunkte;

                                // The parent is looked up in the raw incoming list, including rows
                                // flagged deleted, because it needs the parent's ausw_pflicht bits
                                // and not the built entry.
                                checklistenpunktType chklstEntry = cl.FirstOrDefault(cp => cp.sid == cpt.tv_own);
                                if ((chklstEntry != null) && (chklstEntry.checkspalten != null) && chklstEntry.checkspalten.ausw_pflichtSpecified && chklstEntry.checkspalten.ausw_pflicht > 0) {
                                    // Only the low 6 bits are used here. Example: ausw_pflicht =
                                    // 69 gives 69 & 63 = 5, so this row's cells in columns 1 and 3
                                    // become mandatory when the parent cell is selected. The same
                                    // value gives 69 >> 6 = 1 above, so column 1 also triggers
                                    // subentry validation.
                                    BitArray mand = new BitArray(BitConverter.GetBytes(chklstEntry.checkspalten.ausw_pflicht & 63));

                                    foreach (ChecklistEntryCellDefinition cell in ent.Cells) {
                                        // Every cell of the entry is checked, including value
                                        // cells. A column index past the 6 masked bits always
                                        // reads false.
                                        cell.IsMandatoryOnParentCellSelection = mand.Get(cell.ColumnIndex - 1);
                                    }
                                }
                            }
                        }
                    }

                    // Restor Entry Parent Relations.
                    entryParentOwnIdCombinations.ForEach(t => {
                        // This second pass also links parents that appear after their child in the
                        // input. Entries in Deleted state are skipped, and an unmatched parent id
                        // leaves ParentEntry null.
                        t.Item2.ParentEntry = newCd.Entries.FirstOrDefault(e => (e.PersistenceState != ObjectState.Deleted) && (e.ExternalId == t.Item1));
                    });

                    checklistDefinitionRepository.Store(newCd);
                }
            }
            return definition;
        }
        
        /// <summary>
        /// Maps each of the four value types to its cell subclass. Initialize is called rather than
        /// InitializeAndAdd, so callers set PersistenceState to Added themselves.
        /// </summary>
        private ChecklistEntryCellDefinition CreateNewValueCellType(optionTypeType ofType) {
            ChecklistEntryCellDefinition ret = null;

            if (ofType == optionTypeType.String) {
                ret = new StringValueCellType();
            }

            if (ofType == optionTypeType.Numeric) {
                ret = new NumericValueCellType();
            }

            if (ofType == optionTypeType.Catalog) {
                ret = new CatalogValueCellType();
            }

            if (ofType == optionTypeType.Date) {
                ret = new DateValueCellType();
            }
            
            if (ret != null) {
                ret.Initialize();
            }
            
            return ret;
        }

        public override void PrepareProcessor() {
            // Loads the control point catalog into the lookup used by ImportEntity, which is why
            // this call must come first.
            this.kontrollpunkteCatalogEntries = ToDictionary<KontrollPunkteCatalogEntry>(this.catalogEntryRepository);
        }

        /// <summary>
        /// No work is needed after the import, because each definition is already stored inside
        /// ImportEntity.
        /// </summary>
        public override void FinalizeProcessor(SyncJobResult result) {
        }
    }
}
