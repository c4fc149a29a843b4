/*
 * Constructs the NI food-sample view model: it registers property validation rules, builds one
 * catalog mapper per catalog-backed field, and seeds four fixed multi-select lists whose
 * selections are watched through CollectionChanged handlers. The manufacturer (Hersteller) and
 * supplier (Lieferant) mappers share one path: a selection copies that entry's data into the
 * Bezugsquelle properties and then asks the postcode mapper to resolve a matching postcode entry.
 * The postcode mapper's own callback writes BezugsQuellePLZ and BezugsQuelleOrt. The Bezugsquelle
 * fields are therefore shared state, written by three selection callbacks and by the
 * HerstellerDelete command. The keepHerstellerDataManuell and keepLieferantDataManuell flags let
 * one selection skip that copy.
 */
using System;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using NLog;
using System.Waf.Applications;
using System.Runtime.Versioning;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Only the view and the catalog repository go to the base class. The number services are
        /// stored on this instance for use elsewhere in the class.
        /// </summary>
        public DocumentLmProbenahmeNIViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository,
            INumberValidationService numberValidationService, INumberProvider numberProvider)
            : base(view, catalogEntryRepository)
        {
            spezProbenartColl = new List<string>();

            // Rules are keyed by property-name strings, so renaming a bound property means
            // changing the matching string here, or its rule silently stops applying.
            DataErrorSupport.AddValidationRule("ProbeNummerSegment3", ValidateProbeSegment3);
            DataErrorSupport.AddValidationRule("Bezeichnung", ValidateBezeichnung);
            DataErrorSupport.AddValidationRule("SelectedAuszeichnungenCatalogEntry", ValidateAuszeichnung);
            // Date and time share one validator, so editing either property re-runs the combined
            // date/time check.
            DataErrorSupport.AddValidationRule("EntnahmeDatum", ValidateEntnahmeDatumUhrzeit);
            DataErrorSupport.AddValidationRule("EntnahmeUhrzeit", ValidateEntnahmeDatumUhrzeit);
            DataErrorSupport.AddValidationRule("SelectedBetriebsart", ValidateBetriebsarten);
            DataErrorSupport.AddValidationRule("EntnahmeAbteilung", ValidateEntnahmeplatz);
            // Starting state: free-text entry for the sampling location is off, the location
            // catalog entry is treated as empty, and the self-produced option is enabled.
            isEntnahmeFreitextEnabled = false;
            isEntnahmeCatalogEntryEmpty = true;
            IsSelbstHergestelltEnabled = true;

            // Entries with a null or empty Code are dropped first, which also keeps the Equals
            // calls from running on a null Code. The codes 0203, 03, 06 and 05 are then excluded.
            // ToList captures the result once, so later changes to the repository do not reach
            // this list.
            auszeichnungenCatalog = catalogEntryRepository.ListAll<AuszeichnungenCatalogEntry>()
                .Where(
                    x => !string.IsNullOrEmpty(x.Code) && !x.Code.Equals("0203") && !x.Code.Equals("03")
                      && !x.Code.Equals("06") && !x.Code.Equals("05")).ToList();
            // Two fixed codes are seeded into the special sample-type collection.
            SpezProbenartColl.Add("01");
            SpezProbenartColl.Add("02");
            this.numberValidationService = numberValidationService;
            this.numberProvider = numberProvider;

            // Starts empty and is filled elsewhere in the class.
            betriebsAbteilungList = new List<BetriebsAbteilung>();

            // The lambda reads the mapper properties when the command executes, not when it is
            // built. Mappers assigned further down are therefore already set by the time a user
            // can invoke it.
            HerstellerDelete = new DelegateCommand(() =>
            {
                // Both the manufacturer and the supplier selection are cleared, because either one
                // can have filled the shared Bezugsquelle fields.
                HerstellerCatMapper.SelectedEntry = null;
                HerstellerCatMapper.IsAcTextEmpty = true;
                LieferantCatMapper.SelectedEntry = null;
                LieferantCatMapper.IsAcTextEmpty = true;

                // The Bezugsquelle fields are blanked one by one, including the postcode mapper
                // and the raw PLZ and Ort. The selection callbacks below do nothing for a null
                // entry, so clearing the selections alone would leave the old address in place.
                BezugsquelleBezeichnung = "";
                BezugsquelleZusatzbezeichnung = "";
                BezugsquelleStrasse = "";
                BezugsquelleHausnummer = "";
                PlzCatMapper1.SelectedEntry = null;
                BezugsQuellePLZ = "";
                BezugsQuelleOrt = "";
                BezugsquelleEMail = "";
            });

            // ShowDe runs on execute, and CanShowDe decides whether the command is currently
            // enabled.
            deCommand = new DelegateCommand(ShowDe, CanShowDe);

            // After each selection the view is told whether the entry's code is 010240; a null
            // selection passes false. The cast requires the view to implement
            // IDocumentLmProbenahmeNIView, or it throws InvalidCastException. The custom check
            // returns a message only when nothing is selected.
            ProbenartCatMapper = new VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme>(
                        catalogEntryRepository,
                        probe => probe.Probenart,
                        afterSelectedAction: ent => ((IDocumentLmProbenahmeNIView)ViewCore).SetIsVerfolgsprobe(ent != null && string.Equals("010240", ent.Code)),
                        customValidation: ent => ent == null ? "Eine Probenart muss ausgewählt werden" : ""
                        )
            {
                SelectFromList = true
            };

            // Bound to the sample's Angebotsform. It uses ForceSelectionInListMode, not
            // SelectFromList, and carries its own required-field message.
            AngebotsformCatMapper = new VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme>(
                       catalogEntryRepository,
                       probe => probe.Angebotsform)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Angebotsform muss ausgewählt werden."
            };

            // Bound to Herkunfsland (spelled that way on LmProbenahme); the user must pick from
            // the list.
            LandCatMapper = new VmCatalogMapper<LaenderCatalogEntry, LmProbenahme>(
                       catalogEntryRepository,
                       probe => probe.Herkunfsland)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Land muss ausgewählt werden."
            };

            // Bound to Produktart, and it uses a custom check in place of a default message. The
            // check returns an empty string for any non-null entry and the matrix-code message for
            // null.
            ProduktArtCatMapper = new VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme>(
                      catalogEntryRepository,
                      probenahme => probenahme.Produktart,
                      customValidation: entry => null != entry ? "" : "Ein Matrixcode muss ausgewählt werden.")
            {
                SelectFromList = true,
            };

            // Gebinde and the following Einheiten and Untersuchungsamt mappers follow the same
            // pattern: each is bound to one LmProbenahme property, uses list selection, and has a
            // required-field message.
            GebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, LmProbenahme>(
                        catalogEntryRepository,
                        probenahme => probenahme.Gebinde)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Gebinde muss ausgewählt werden."
            };

            EinheitenCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme>(
                       catalogEntryRepository,
                       probenahme => probenahme.MengenEinheit)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden."
            };
            UntersuchungsamtCatMapper = new VmCatalogMapper<UntersuchungsAemterCatalogEntry, LmProbenahme>(
                       catalogEntryRepository,
                       probenahme => probenahme.Labor)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Untersuchungsamt muss ausgewählt werden."
            };
            // The property selector is null and the target type is the view model, so this mapper
            // is not tied to a sample property. Its effect comes from the afterSelectedAction
            // callback, which fills the Bezugsquelle fields.
            HerstellerCatMapper = new VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                       catalogEntryRepository, null,
                       afterSelectedAction: entry =>
                       {
                           // A null selection, as set by HerstellerDelete, changes nothing here,
                           // and the keep flag is left as it was.
                           if (null != entry)
                           {
                               // When the flag is set, this one selection keeps the manually
                               // entered address rather than overwriting it with catalog data.
                               if (!keepHerstellerDataManuell)
                               {
                                   BezugsquelleBezeichnung = entry.Name;
                                   BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                                   BezugsquelleStrasse = entry.Strasse;
                                   BezugsquelleHausnummer = entry.Hausnummer;
                                   BezugsquelleEMail = entry.Email;

                                   // The lambda receives the postcode catalog and returns the
                                   // entry to select. PlzCatMapper1 is read when the callback
                                   // runs, so its assignment further down is already done.
                                   PlzCatMapper1.SafeSetValue(cat =>
                                         {
                                             // A match needs the same postcode Code and a catalog
                                             // Name that starts with the manufacturer's Ort,
                                             // ignoring case. For example, Ort "xyz" matches Name
                                             // "Xyz (Nord)". The null checks come first because
                                             // StartsWith throws on a null argument.
                                             PostleitzahlenCatalogEntry entry1 = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                                             // When no catalog entry matches, the raw Plz and Ort
                                             // are copied directly, so the address still shows
                                             // them. The method then returns null.
                                             if (null == entry1)
                                             {
                                                 BezugsQuellePLZ = entry.Plz;
                                                 BezugsQuelleOrt = entry.Ort;
                                             }
                                             return entry1;
                                         });
                               }

                               // The flag is reset after every non-null selection, so one set flag
                               // suppresses exactly one copy.
                               keepHerstellerDataManuell = false;
                           }
                       }
                       )
            { SelectFromList = true,
                DefaultValidationMessageText = "Ein Hersteller muss ausgewählt werden."
            };

            // Mirrors the manufacturer mapper with its own keep flag. Its callback copies name,
            // Zusatzbezeichnung, street and house number, but not an e-mail address.
            LieferantCatMapper = new VmCatalogMapper<LieferantCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                      catalogEntryRepository, null,
                      afterSelectedAction: entry =>
                      {
                          if (null != entry)
                          {
                              // Same one-shot suppression as for the manufacturer, using
                              // keepLieferantDataManuell, which is reset below.
                              if (!keepLieferantDataManuell)
                              {
                                  BezugsquelleBezeichnung = entry.Name;
                                  BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                                  BezugsquelleStrasse = entry.Strasse;
                                  BezugsquelleHausnummer = entry.Hausnummer;

                                  // Uses the same postcode-plus-Ort-prefix lookup and the same
                                  // fallback to the raw Plz and Ort as the manufacturer path.
                                  PlzCatMapper1.SafeSetValue(cat =>
                                      {
                                          PostleitzahlenCatalogEntry entry1 = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                                          if (null == entry1)
                                          {
                                              BezugsQuellePLZ = entry.Plz;
                                              BezugsQuelleOrt = entry.Ort;
                                          }
                                          return entry1;
                                      });
                              }

                              keepLieferantDataManuell = false;
                          }
                      }
                      )
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Lieferant muss ausgewählt werden."
            };

            // The postcode mapper is not bound to a property either. Its custom validation always
            // returns an empty string, so it never reports a missing postcode on its own.
            PlzCatMapper1 = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                      catalogEntryRepository, null,
                      afterSelectedAction: entry =>
                      {
                          // A picked postcode entry supplies both the PLZ (its Code) and the Ort
                          // (its Name). A null selection leaves both fields as they are.
                          if (null != entry)
                          {

                              BezugsQuellePLZ = entry.Code;
                              BezugsQuelleOrt = entry.Name;

                          }
                      },
                    customValidation: entry => ""

            ) {
                SelectFromList = true                 
            };

            // Two mappers use the same catalog but bind to the separate view-model properties
            // UZiel1 and UZiel2.
            UntersuchungsZieleCatMapper1 = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                       catalogEntryRepository,
                       vm => vm.UZiel1)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Untersuchungsziel muss ausgewählt werden."
            };
            UntersuchungsZieleCatMapper2 = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                       catalogEntryRepository,
                        vm => vm.UZiel2)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Untersuchungsziel muss ausgewählt werden."
            };
            SchwerpunktCatMapper = new VmCatalogMapper<PSchwerpunkteCatalogEntry, DocumentLmProbenahmeNIViewModel>(
                       catalogEntryRepository,
                          vm => vm.Schwerpunkt)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Schwerpunkt muss ausgewählt werden."
            };

            // All thirteen mappers built above are registered here, presumably so the base class
            // can manage them together. Any new mapper needs its own RegisterCatalogMapper call.
            RegisterCatalogMapper(ProbenartCatMapper);
            RegisterCatalogMapper(AngebotsformCatMapper);
            RegisterCatalogMapper(LandCatMapper);
            RegisterCatalogMapper(ProduktArtCatMapper);
            RegisterCatalogMapper(GebindeCatMapper);
            RegisterCatalogMapper(EinheitenCatMapper);
            RegisterCatalogMapper(UntersuchungsamtCatMapper);
            RegisterCatalogMapper(HerstellerCatMapper);
            RegisterCatalogMapper(PlzCatMapper1);
            RegisterCatalogMapper(LieferantCatMapper);
            RegisterCatalogMapper(UntersuchungsZieleCatMapper1);
            RegisterCatalogMapper(UntersuchungsZieleCatMapper2);
            RegisterCatalogMapper(SchwerpunktCatMapper);

            #region AngebotsformList Initialisierung

            // These fixed entries are created with only a Name, and GenerateIds runs on each list
            // before use.
            AngebotsformList = new List<HierarchicalCatalogEntry>
            {
                new HierarchicalCatalogEntry {Name = "Ausgangsprodukt wurde behandelt"},
                new HierarchicalCatalogEntry {Name = "Ausgangsprodukt wurde dem offenen Gebinde entnommen"},
            };
            GenerateIds(AngebotsformList);

            // Every selection collection starts empty, and its handler is attached right after it
            // is created, so every later add or remove reaches the handler.
            SelectedAngebotsform = new ObservableCollection<HierarchicalCatalogEntry>();
            SelectedAngebotsform.CollectionChanged += SelectedAngebotsformOnCollectionChanged;
            #endregion

            #region AllergenkennzeichnungList Initialisierung
            // Twenty-six fixed allergen labels, grouped as gluten cereals, single allergens, tree
            // nuts and the remaining allergens.
            AllergenkennzeichnungList = new List<HierarchicalCatalogEntry>
            {
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Dinkel"},
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Gerste"},
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Hafer"},
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Khorosan-Weizen"},
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Roggen"},
                new HierarchicalCatalogEntry { Name = "enthält glutenhaltiges Getreide Weizen"},

                new HierarchicalCatalogEntry { Name = "enthält Krebstiere"},
                new HierarchicalCatalogEntry { Name = "enthält Eier"},
                new HierarchicalCatalogEntry { Name = "enthält Fische"},
                new HierarchicalCatalogEntry { Name = "enthält Erdnüsse"},
                new HierarchicalCatalogEntry { Name = "enthält Sojabohnen"},
                new HierarchicalCatalogEntry { Name = "enthält Milch"},

                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Haselnüsse"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Kaschunüsse"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Macadamianüsse"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Mandeln"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Pecannüsse"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Pistazien"},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Queenslandnüsse "},
                new HierarchicalCatalogEntry { Name = "enthält Schalenfrüchte Walnüsse"},

                new HierarchicalCatalogEntry { Name = "enthält Sellerie"},
                new HierarchicalCatalogEntry { Name = "enthält Senf"},
                new HierarchicalCatalogEntry { Name = "enthält Sesamsamen"},
                new HierarchicalCatalogEntry { Name = "enthält Schwefeldioxid und Sulphite"},
                new HierarchicalCatalogEntry { Name = "enthält Lupinen"},
                new HierarchicalCatalogEntry { Name = "enthält Weichtiere"},
            };
            GenerateIds(AllergenkennzeichnungList);

            SelectedAllergenkennzeichnung = new ObservableCollection<HierarchicalCatalogEntry>();
            SelectedAllergenkennzeichnung.CollectionChanged += SelectedAllergenkennzeichnungOnCollectionChanged;
            #endregion

            #region ZusatzstoffList Initialisierung
            // Fifteen fixed additive labels; the chosen ones go into SelectedZusatzstoff.
            ZusatzstoffList = new List<HierarchicalCatalogEntry>
            {
                new HierarchicalCatalogEntry { Name = "mit Farbstoff"},
                new HierarchicalCatalogEntry { Name = "mit Konservierungsstoff"},
                new HierarchicalCatalogEntry { Name = "konserviert"},
                new HierarchicalCatalogEntry { Name = "mit Nitritpökelsalz"},
                new HierarchicalCatalogEntry { Name = "mit Nitrat"},
                new HierarchicalCatalogEntry { Name = "mit Nitritpökelsalz und Nitrat"},
                new HierarchicalCatalogEntry { Name = "mit Antioxidationsmittel"},
                new HierarchicalCatalogEntry { Name = "mit Geschmacksverstärker"},
                new HierarchicalCatalogEntry { Name = "geschwefelt"},
                new HierarchicalCatalogEntry { Name = "geschwärzt"},
                new HierarchicalCatalogEntry { Name = "gewachst"},
                new HierarchicalCatalogEntry { Name = "mit Phosphat"},
                new HierarchicalCatalogEntry { Name = "mit Süßungsmittel"},
                new HierarchicalCatalogEntry { Name = "enthält eine Phenylalaninquelle"},
                new HierarchicalCatalogEntry { Name = "kann bei übermäßigem Verzehr abführend wirken"},
            };
            GenerateIds(ZusatzstoffList);

            SelectedZusatzstoff = new ObservableCollection<HierarchicalCatalogEntry>();
            SelectedZusatzstoff.CollectionChanged += SelectedZusatzstoffOnCollectionChanged;

            #endregion

            #region KenntlichmachungList Initialisierung
            // Seven fixed labelling texts. The strings are used exactly as written, blanks
            // included.
            KenntlichmachungList = new List<HierarchicalCatalogEntry>
            {
                new HierarchicalCatalogEntry { Name = "Kann Aktivität und Aufmerksamkeit bei Kindern beeinträchtigen"},
                new HierarchicalCatalogEntry { Name = "koffeinhaltig"},
                new HierarchicalCatalogEntry { Name = "erhöhter Koffeingehalt (  mg / 100 ml)"},
                new HierarchicalCatalogEntry { Name = "chininhaltig"},
                new HierarchicalCatalogEntry { Name = "genetisch verändert"},
                new HierarchicalCatalogEntry { Name = "aus genetisch "+ "verändertem   hergestellt"},
                new HierarchicalCatalogEntry { Name = "enthält Sojaöl aus genetisch veränderter Soja hergestellt"},
            };
            GenerateIds(KenntlichmachungList);

            SelectedKenntlichmachung = new ObservableCollection<HierarchicalCatalogEntry>();
            SelectedKenntlichmachung.CollectionChanged += SelectedKenntlichmachungOnCollectionChanged;
            #endregion
        }
    }
}
