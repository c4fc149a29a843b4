/*
 * Sets up a view model for a food sample-taking document. It registers property validation rules,
 * keeps the number services and builds two commands that clear the manufacturer or supplier
 * fields. It then creates catalog mappers that tie catalog lists to properties of the sample
 * entity or of this view model. Several mappers chain into each other: picking a manufacturer or
 * supplier fills address fields and looks up a matching postal code entry, which fills the city
 * and a municipality key. Picking a container or unit also preselects the counter-sample mapper.
 * Callbacks refer to mappers assigned further down, so they must not fire before the constructor
 * finishes.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using System.Waf.Applications;
using MobileClientXT.Foundation;

namespace MobileClientXT.Extensions.lmpftNW
{
    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        [ImportingConstructor]
        public DocumentLmProbenahmeNWViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository, INumberValidationService numberValidationService, INumberProvider numberProvider)
            : base(view, catalogEntryRepository)
        {
            // Entnahmeplatz and SelectedEntnahmeplatzCatalogEntry share one validator, so the same
            // check covers the typed place and the catalog selection.
            DataErrorSupport.AddValidationRule("ProbeNummerSegment2", ValidateProbeSegment2)
                .AddValidationRule("Bezeichnung", ValidateBezeichnung)
                .AddValidationRule("Anzahl", ValidateAnzahl)
                .AddValidationRule("HerstellerBezeichnung", ValidateHerstellerBezeichnung)
                .AddValidationRule("SelectedAuszeichnungenCatalogEntry", ValidateAuszeichnung)
                .AddValidationRule("Entnahmeplatz", ValidateEntnahmeplatz)
				.AddValidationRule("SelectedEntnahmeplatzCatalogEntry", ValidateEntnahmeplatz);

            // The sampling-location catalog selection starts out marked as empty.
            isEntnahmeortCatalogEntryEmpty = true;

            this.numberValidationService = numberValidationService;
            this.numberProvider = numberProvider;

            // Clears the manufacturer selection and every manufacturer address field. The
            // municipality key BezugsquelleGKZ is cleared too, because PlzCatMapper1 fills it from
            // the manufacturer's postal code entry.
            HerstellerDelete = new DelegateCommand(() =>
            {
                // Herstellertabelle
                HerstellerCatMapper.SelectedEntry = null;
                HerstellerCatMapper.IsAcTextEmpty = true;
                HerstellerBezeichnung = "";
                HerstellerZusatzbezeichnung = "";
                HerstellerStrasse = "";
                HerstellerHausnummer = "";
                PlzCatMapper1.SelectedEntry = null;
                HerstellerPLZ = "";
                HerstellerOrt = "";
                BezugsquelleGKZ = "";
            });
            // Works like HerstellerDelete but clears no municipality key, because PlzCatMapper2
            // sets none.
            LieferantDelete = new DelegateCommand(() =>
            {
                // Lieferanttabelle
                LieferantCatMapper.SelectedEntry = null;
                LieferantCatMapper.IsAcTextEmpty = true;
                LieferantBezeichnung = "";
                LieferantZusatzbezeichnung = "";
                LieferantStrasse = "";
                LieferantHausnummer = "";
                PlzCatMapper2.SelectedEntry = null;
                LieferantPLZ = "";
                LieferantOrt = "";
            });

            // Loads the sampling-place catalog once, sorted by name and then by code, and allows
            // the cached list to be used.
            entnahmeplatzCatalog = catalogEntryRepository.ListAll2<EntnahmeplatzCatalogEntry>(new[] { CatalogOrder.coName, CatalogOrder.coCode }, useCache: true);
            ProbenahmeMethodenCatMapper = new VmCatalogMapper<ProbenahmeMethodenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.ProbenahmeMethode);
            ProbenartCatMapper = new VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Probenart)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Probenart muss ausgewählt werden.",
            };
            // The validator returns an empty string when the value is valid and a message
            // otherwise. Here a null product type gives the error text.
            ProduktArtCatMapper = new VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme>(catalogEntryRepository, probenahme => probenahme.Produktart, null, null,
                    produktart => produktart != null ? "" : "Eine Produktart muss ausgewählt werden.")
            {
                SelectFromList = true,
            };
            // A non-null container choice is copied into the counter-sample container mapper. A
            // null choice leaves that mapper as it was.
            GebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Gebinde, null, entry =>
            {
                if (entry != null)
                {
                    GzpGebindeCatMapper.SelectedEntry = entry;
                }
            })
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Gebinde muss ausgewählt werden.",
            };
            // Like the container mapper: a non-null unit also preselects the counter-sample unit
            // mapper.
            EinheitenCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.MengenEinheit, null, entry =>
            {
                if (entry != null)
                {
                    GzpEinheitenCatMapper.SelectedEntry = entry;
                }
            })
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden.",
            };
            GZPCatMapper = new VmCatalogMapper<GzpCatalogEntry, LmProbenahme>(catalogEntryRepository, probenahme => probenahme.GegenZweitprobeArt);
            // The chosen municipality's code goes into EntnahmebetriebGKZ. A selection is required
            // only while HasBetriebGkz5 is true. For example, with no entry and HasBetriebGkz5
            // false, the validator returns "" and no error is shown.
            GemeindeCatMapper1 = new VmCatalogMapper<GemeindenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.SonderEntnahmePLZ, null,
                entry =>
                {
                    if (entry != null)
                    {
                        EntnahmebetriebGKZ = entry.Code;
                    }
                },
                ent => ent == null && HasBetriebGkz5 ? "Ein Entnahmeort muss ausgewählt werden" : "")
            {
                SelectFromList = true,
            };
            // No property selector is given, so the visible effect of a selection is the callback
            // that copies the entry into the manufacturer fields.
            HerstellerCatMapper = new VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, null, null, entry =>
            {
                if (entry != null)
                {
                    if (!keepHerstellerDataManuell)
                    {
                        HerstellerBezeichnung = entry.Name;
                        HerstellerZusatzbezeichnung = entry.Zusatzbezeichnung;
                        HerstellerStrasse = entry.Strasse;
                        HerstellerHausnummer = entry.Hausnummer;
                        PlzCatMapper1.SafeSetValue(cat =>
                        {
                            // A postal code entry matches only if its code equals the
                            // manufacturer's Plz, it has a Gkz8, and its name starts with the
                            // manufacturer's Ort, ignoring case. For example, Plz "12345" with Ort
                            // "Musterstadt" matches an entry with Code "12345" and Name
                            // "Musterstadt-Nord". If no entry matches, the raw Plz and Ort are
                            // written into the text fields directly.
                            var plz = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Gkz8 != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                            if (plz == null)
                            {
                                HerstellerPLZ = entry.Plz;
                                HerstellerOrt = entry.Ort;
                            }
                            // The matching entry, or null, is handed back to SafeSetValue.
                            return plz;
                        });
                    }
                    keepHerstellerDataManuell = false;
                }
            }, null,
                l => l.OrderBy(h => h.Name).ToList())
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Hersteller muss ausgewählt werden.",
            };
            LieferantCatMapper = new VmCatalogMapper<LieferantCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, null, null, entry =>
            {
                if (entry != null)
                {
                    // Same one-shot rule as keepHerstellerDataManuell, applied to the supplier
                    // fields.
                    if (!keepLieferantDataManuell)
                    {
                        LieferantBezeichnung = entry.Name;
                        LieferantZusatzbezeichnung = entry.Zusatzbezeichnung;
                        LieferantStrasse = entry.Strasse;
                        LieferantHausnummer = entry.Hausnummer;
                        PlzCatMapper2.SafeSetValue(cat =>
                        {
                            // Unlike the manufacturer lookup, no Gkz8 is required here, because
                            // the supplier's postal code mapper does not use it.
                            var plz = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                            if (plz == null)
                            {
                                LieferantPLZ = entry.Plz;
                                LieferantOrt = entry.Ort;
                            }
                            return plz;
                        });
                    }
                    keepLieferantDataManuell = false;
                }
            }, null,
                l => l.OrderBy(h => h.Name).ToList())
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Lieferant muss ausgewählt werden.",
            };
            // A non-null entry fills the manufacturer PLZ, Ort and BezugsquelleGKZ. A null entry
            // clears only the key and leaves the typed PLZ and Ort in place. The validator always
            // returns "", so this mapper never reports an error.
            PlzCatMapper1 = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, null, null, entry =>
            {
                if (entry != null)
                {
                    HerstellerPLZ = entry.Code;
                    HerstellerOrt = entry.Name;
                    BezugsquelleGKZ = entry.Gkz8;
                }
                else
                    BezugsquelleGKZ = null;
            }, entry => "")
            {
                SelectFromList = true,
            };
            // Fills the supplier PLZ and Ort from a chosen entry. A null entry changes nothing,
            // and the validator never reports an error.
            PlzCatMapper2 = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, null, null,
                entry =>
                {
                    if (entry != null)
                    {
                        LieferantPLZ = entry.Code;
                        LieferantOrt = entry.Name;
                    }
                }, entry => "")
            {
                SelectFromList = true,
            };
            // A laboratory is required only while IsUamtCvua is true. Otherwise a null selection
            // passes.
            UamtCatMapper = new VmCatalogMapper<UntersuchungsAemterCatalogEntry, LmProbenahme>(catalogEntryRepository, labor => labor.Labor, null, null,
                labor => labor != null || !IsUamtCvua ? "" : "Eine Untersuchungsamt muss ausgewählt werden.")
            {
                SelectFromList = true,
            };
            AngebotsformCatMapper = new VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Angebotsform)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Angebotsform muss ausgewählt werden.",
            };
            KuehlungCatMapper = new VmCatalogMapper<KuehlungenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.Kuehlung, null, entry =>
            {
                if (entry != null)
                {
                    // Codes "02" and "03" switch IsLagerTemperatur on. Other codes, or clearing
                    // the selection, never switch it back off.
                    if (entry.Code == "02" || entry.Code == "03")
                    {
                        IsLagerTemperatur = true;
                    }
                }
            })
            {
                ForceSelectionInListMode = true,
            };
            // The counter-sample container and unit are bound to view model properties. The main
            // container and unit mappers preselect them.
            GzpGebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.GzpGebinde)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Gebinde muss ausgewählt werden.",
            };
            GzpEinheitenCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.GzpEinheit)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden.",
            };
            ExtProbenKennzCatMapper = new VmCatalogMapper<ExterneProbenkennungsArtenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.ExterneProbenkennungsArt)
            {
                ForceSelectionInListMode = true,
            };
            SchwerpunkteCatMapper = new VmCatalogMapper<PSchwerpunkteCatalogEntry, DocumentLmProbenahmeNWViewModel>(catalogEntryRepository, vm => vm.Schwerpunkt)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Schwerpunkt wird benötigt.",
            };
            // Each of the eighteen mappers created above is registered here. A mapper added above
            // needs its own call in this list.
            RegisterCatalogMapper(ProbenahmeMethodenCatMapper);
            RegisterCatalogMapper(ProbenartCatMapper);
            RegisterCatalogMapper(ProduktArtCatMapper);
            RegisterCatalogMapper(GebindeCatMapper);
            RegisterCatalogMapper(EinheitenCatMapper);
            RegisterCatalogMapper(GZPCatMapper);
            RegisterCatalogMapper(GemeindeCatMapper1);
            RegisterCatalogMapper(HerstellerCatMapper);
            RegisterCatalogMapper(LieferantCatMapper);
            RegisterCatalogMapper(PlzCatMapper1);
            RegisterCatalogMapper(PlzCatMapper2);
            RegisterCatalogMapper(UamtCatMapper);
            RegisterCatalogMapper(AngebotsformCatMapper);
            RegisterCatalogMapper(KuehlungCatMapper);
            RegisterCatalogMapper(GzpGebindeCatMapper);
            RegisterCatalogMapper(GzpEinheitenCatMapper);
            RegisterCatalogMapper(ExtProbenKennzCatMapper);
            RegisterCatalogMapper(SchwerpunkteCatMapper);
        }
    }
}
