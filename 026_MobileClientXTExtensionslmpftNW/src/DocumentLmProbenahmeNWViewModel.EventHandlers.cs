/*
 * Fills and maintains a food-sampling document's form state: the default values for a new sample,
 * the reset for a copied sample, and the reactions to user edits. InitialValues and
 * PrepareCopyValues both create a fresh sample number and timestamp, then call
 * FillFromProbenplanPosition, which overwrites product type, quantities, catalogs, remarks and
 * project number from the attached sampling-plan position. Changing IsPPFilterEnabled re-filters
 * the product-type catalog through SetProduktArtProbenplanFilter. The private On… handlers clear
 * or mirror dependent address and catalog fields when one selection changes.
 */
using System;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using NLog;

namespace MobileClientXT.Extensions.lmpftNW
{
    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        #region Probenplan

        /// <summary>
        /// Copies the sampling-plan position into the form; with no position attached nothing
        /// changes. It runs last in InitialValues and PrepareCopyValues, so its values win over the
        /// defaults set before it.
        /// </summary>
        private void FillFromProbenplanPosition()
        {
            if (CurrentLmProbenahme.ProbenplanPosition != null)
            {
                var pp = CurrentLmProbenahme.ProbenplanPosition as LmProbenplanPosition;

                // Product type is chosen in three tiers: the preferred type if it has an Id; else
                // the single alternative if exactly one exists; else, with several alternatives,
                // the catalog is narrowed to them and the user picks.
                if (pp.PreferedProduktart != null && pp.PreferedProduktart.Id != null)
                {
                    Bezeichnung = pp.PreferedProduktart.Name;
                    ProduktArtCatMapper.SafeSetValue(cat => pp.PreferedProduktart);
                }
                else if(pp.PreferedProduktart == null || string.IsNullOrEmpty(pp.PreferedProduktart.Id))
                {
                    if (pp.AlternativeProduktarten != null && pp.AlternativeProduktarten.Count == 1)
                    {
                        ProduktArtCatMapper.SafeSetValue(cat => pp.AlternativeProduktarten.FirstOrDefault());
                        Bezeichnung = pp.AlternativeProduktarten.FirstOrDefault().Name;
                    }
                    else if (pp.AlternativeProduktarten != null && pp.AlternativeProduktarten.Any())
                    {
                        // Goes through the property setter, which applies the alternatives filter
                        // to ProduktArtCatMapper.
                        IsPPFilterEnabled = true;
                    }
                }


                // A zero count means the plan sets no amount, so the fields are cleared to null
                // rather than showing 0. For example, ProbenumfangAnzahl 3 sets both Anzahl and
                // GPAnzahl to 3.0.
                if (pp.ProbenumfangAnzahl == 0)
                {
                    Anzahl = null;
                    GPAnzahl = null;
                }
                else
                {
                    Anzahl = (double)pp.ProbenumfangAnzahl;
                    GPAnzahl = (double)pp.ProbenumfangAnzahl;
                }

                if (pp.ProbenumfangMenge == 0)
                {
                    Menge= null;
                    GPMenge = null;
                }
                else
                {
                    Menge = pp.ProbenumfangMenge;
                    GPMenge = pp.ProbenumfangMenge;
                }
                


                if (pp.Probenart != null)
                {
                    ProbenartCatMapper.SafeSetValue(cat => pp.Probenart);
                }


                // Package and unit go to both the sample mappers and the GZP mappers, so the two
                // start out the same.
                GebindeCatMapper.SafeSetValue(cat => pp.ProbenumfangGebinde);

                EinheitenCatMapper.SafeSetValue(cat => pp.ProbenumfangEinheit);

                GzpGebindeCatMapper.SafeSetValue(cat => pp.ProbenumfangGebinde);

                GzpEinheitenCatMapper.SafeSetValue(cat => pp.ProbenumfangEinheit);

                // The plan's laboratory code replaces the inspection office set earlier from the
                // account in InitialValues.
                if (pp.LaborAdvKennung != null)
                {
                    UamtCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<Domain.Catalogs.UntersuchungsAemterCatalogEntry>(pp.LaborAdvKennung));
                }
              


                // Remark and examination targets are reset first, so a position without targets
                // leaves no stale values. Targets named "A" and "B" produce the remark "A, B".
                Bemerkung = "";
                DomainModel.UntersuchungsZiele.Clear();

                if (pp.UntersuchungsZiele != null && pp.UntersuchungsZiele.Count > 0)
                {
                    Bemerkung = string.Join(", ",
                        pp.UntersuchungsZiele.Select(uz => uz.Name));

                    pp.UntersuchungsZiele.ForEach(uz => DomainModel.UntersuchungsZiele.Add(uz));
                }


                // Only the first focus point is taken; the selection is cleared first so a
                // position without focus points leaves it empty.
                SchwerpunkteCatMapper.SelectedEntry = null;

                if (pp.Schwerpunkte != null && pp.Schwerpunkte.Count > 0)
                {
                    SchwerpunkteCatMapper.SafeSetValue(cat => pp.Schwerpunkte.ElementAt(0));
                }


                // Project title and plan remark are joined on a newline even when either is null
                // or empty.
                DomainModel.BemerkungUamt = pp.ProjektBezeichnung + "\n" + pp.Bemerkung;
                
                if(pp.ProjektNummer!=null)
                    Projektnummer = pp.ProjektNummer;
                else
                {
                    // Fallback project number: the current four-digit year, a hyphen, then
                    // "99999".
                    Projektnummer = (string.Format("{0:yyyy}-", DateTime.Now)) + "99999";
                }
            }
        }

        #endregion


        /// <summary>
        /// Sets defaults for a new sample document. Order matters: the account's inspection office
        /// and the project number set here can be overwritten by FillFromProbenplanPosition at the
        /// end.
        /// </summary>
        public override void InitialValues()
        {
            NeueNummer();
            AktuelleUhrzeit();

            // Default catalog entries are picked by fixed codes; FirstOrDefault yields null when a
            // code is absent from the catalog.
            ProbenartCatMapper.SafeSetValue(cat => cat.FirstOrDefault(pa => string.Equals(pa.Code, "010210")));
            ProbenahmeMethodenCatMapper.SafeSetValue(cat => cat.FirstOrDefault(pm => string.Equals(pm.Code, "0102")));
            GZPCatMapper.SafeSetValue(cat => cat.FirstOrDefault(gz => string.Equals(gz.Code, "01")));

            // The GZP unsealing date defaults to three months after now.
            GzpEntsiegelungsDatum = DateTime.Now.AddMonths(3);
                

            IsAnzahlCa = false;
            IsGPAnzahlCa = false;

            EntnahmebetriebGKZ =entnahmeBetrieb.Gkz8;
            

            // All six business-category flags start unchecked and disabled; the loop below turns
            // on only those backed by the business's types.
            IsKategorieErzeuger = false;
            IsKategorieHersteller = false;
            IsKategorieImporteur = false;
            IsKategorieEinzelHaendler = false;
            IsKategorieDienstleistung = false;
            IsKategorieDirektVermarktung = false;

            IsKategorieErzeugerEnabled = false;
            IsKategorieHerstellerEnabled = false;
            IsKategorieImporteurEnabled = false;
            IsKategorieEinzelHaendlerEnabled = false;
            IsKategorieDienstleistungEnabled = false;
            IsKategorieDirektVermarktungEnabled = false;

            IsUamtCvua = true;

            var hb=CurrentLmProbenahme.Betrieb.HauptBetriebsArt;
            if (CurrentLmProbenahme.Betrieb.BetriebsartList != null)
            {
                foreach (var ba in CurrentLmProbenahme.Betrieb.BetriebsartList)
                {
                    // A category is enabled when any business type's code starts with its
                    // two-digit prefix ("10" Erzeuger … "60" DirektVermarktung), and it is checked
                    // only if the main business type has the same prefix. Example: types "2010"
                    // and "4005" with main "2010" enable Hersteller and EinzelHaendler but check
                    // only Hersteller. Codes shorter than two characters are skipped.
                    if (ba.BetriebsartenCatalogEntry != null && ba.BetriebsartenCatalogEntry.Code.Length >= 2)
                    {
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "10")
                        {
                            IsKategorieErzeuger = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("10");
                            IsKategorieErzeugerEnabled = true;
                        }
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "20")
                        {
                            IsKategorieHersteller = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("20");
                            IsKategorieHerstellerEnabled = true;
                        }
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "30")
                        {
                            IsKategorieImporteur = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("30");
                            IsKategorieImporteurEnabled = true;
                        }
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "40")
                        {
                            IsKategorieEinzelHaendler = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("40");
                            IsKategorieEinzelHaendlerEnabled = true;
                        }
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "50")
                        {
                            IsKategorieDienstleistung = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("50");
                            IsKategorieDienstleistungEnabled = true;
                        }
                        if (ba.BetriebsartenCatalogEntry.Code.Substring(0, 2) == "60")
                        {
                            IsKategorieDirektVermarktung = hb != null && hb.BetriebsartenCatalogEntry != null && hb.BetriebsartenCatalogEntry.Code != null && hb.BetriebsartenCatalogEntry.Code.StartsWith("60");
                            IsKategorieDirektVermarktungEnabled = true;
                        }
                    }
                }
            }


            {
                if (CurrentLmProbenahme.ProbenplanPosition != null)
                {
                    var pp = CurrentLmProbenahme.ProbenplanPosition as LmProbenplanPosition;
                    

                    // Assigned even when null here; FillFromProbenplanPosition then applies the
                    // year-based fallback in that case.
                    Projektnummer = pp.ProjektNummer;
                }
                else
                {
                    Projektnummer = (string.Format("{0:yyyy}-", DateTime.Now)) + "99999";
                }


                // Sets the backing field directly, so no property-change notification is raised
                // for the staff list.
                vorhBetriebspersonal = EntnahmeBetrieb.BetriebsPersonalList;

                if (CurrentAccount.Behoerde.UntersuchungsamtCode != null)
                    UamtCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<Domain.Catalogs.UntersuchungsAemterCatalogEntry>(CurrentAccount.Behoerde.UntersuchungsamtCode));


                FillFromProbenplanPosition();

            }         
            
        }

        /// <summary>
        /// Resets a copied document so it becomes a new sample: base handling first, then a new
        /// number and current time, a blank stored number, default project number and empty office
        /// remark, and finally the plan values refilled over them.
        /// </summary>
        public override void PrepareCopyValues()
        {
            base.PrepareCopyValues();

            NeueNummer();
            AktuelleUhrzeit();
            currentLmProbenahme.Nummer = "";

            
            Projektnummer = (string.Format("{0:yyyy}-", DateTime.Now)) + "99999";
                        
            DomainModel.BemerkungUamt = "";


            vorhBetriebspersonal = EntnahmeBetrieb.BetriebsPersonalList;


            FillFromProbenplanPosition();

            // A copy is not a follow-up sample, so the reference to the earlier sample number is
            // dropped.
            NachprobeZuNummer = null;
        }

        
        /// <summary>
        /// Builds the second sample-number segment from the current year plus the next number from
        /// numberProvider. If the provider returns n = 17, the segment becomes "&lt;year&gt;-17";
        /// if it cannot supply a number, only "&lt;year&gt;-" remains.
        /// </summary>
        private void NeueNummer()
        {
            ProbeNummerSegment2 = "";
            string suffixPatternDefinition = string.Format("{0:yyyy}-", DateTime.Now);           
            // The format constant is used both as the format string and inside its own argument;
            // the result is the key passed to the number provider.
            string nurSuffix = string.Format(NW_PROBENUMMER_FORMAT, suffixPatternDefinition + NW_PROBENUMMER_FORMAT);
		
            int n = 0;

            ProbeNummerSegment2 = numberProvider.TryGetNextNumber(out n, nurSuffix) ? suffixPatternDefinition + n.ToString() : suffixPatternDefinition;
        }

        /// <summary>
        /// Date and time are both taken from DateTime.Now; the two calls can differ by a few ticks.
        /// </summary>
        private void AktuelleUhrzeit()
        {
            EntnahmeDatum = DateTime.Now;
            EntnahmeUhrzeit = DateTime.Now;
        }

        /// <summary>
        /// Applies an edited business to the form: its GKZ, its staff list, and a staff selection
        /// that is kept only if an entry with the same Id is still in the new list; otherwise it is
        /// cleared.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            EntnahmeBetrieb = modifiedBetrieb;
            EntnahmebetriebGKZ = modifiedBetrieb.Gkz8;

            VorhBetriebspersonal = modifiedBetrieb.BetriebsPersonalList;
            if (SelectedBetriebspersonalEntry != null)
            {
                SelectedBetriebspersonalEntry = VorhBetriebspersonal != null
                    ? VorhBetriebspersonal.Any(ba => string.Equals(ba.Id, SelectedBetriebspersonalEntry.Id))
                    ? SelectedBetriebspersonalEntry : null : null;
            }

            // The business property is raised explicitly so bindings on EntnahmeBetrieb refresh
            // after the edit.
            RaisePropertyChanged("EntnahmeBetrieb");
        }


        #region Filter

        /// <summary>
        /// When active, only product types whose Id appears among the plan position's alternatives
        /// pass the filter; the position is read from DomainModel each time the filter is
        /// evaluated. When inactive, every entry passes.
        /// </summary>
        public void SetProduktArtProbenplanFilter(bool active)
        {
            if (active)
            {
                ProduktArtCatMapper.UpdateFilter(ent => ((DomainModel.ProbenplanPosition as LmProbenplanPosition)).AlternativeProduktarten.Any(altent => string.Equals(ent.Id, altent.Id)));
            }
            else
            {
                ProduktArtCatMapper.UpdateFilter(ent => true);
            }
        }


        /// <summary>
        /// The setter acts only on a real change: it applies or removes the catalog filter first
        /// and then notifies the binding.
        /// </summary>
        public bool IsPPFilterEnabled
        {
            get
            {
                return isPPFilterEnabled;
            }
            set
            {
                if(isPPFilterEnabled != value)
                {
                    isPPFilterEnabled = value;

                    SetProduktArtProbenplanFilter(value);

                    RaisePropertyChanged("IsPPFilterEnabled");
                }
            }
        }

        #endregion


        #region Auswahllisten Events
        
		/// <summary>
		/// Typing in the manufacturer field drops the picked catalog entry and clears all
		/// manufacturer address fields and the source GKZ, so no stale address stays with the new
		/// text.
		/// </summary>
		private void OnHerstellerTextChanged()
        {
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
        }

        /// <summary>
        /// Same reset as for the manufacturer, for the supplier fields; no GKZ is cleared here.
        /// </summary>
        private void OnLieferantTextChanged()
        {
            LieferantCatMapper.SelectedEntry = null;
            LieferantCatMapper.IsAcTextEmpty = true;

            LieferantBezeichnung = "";
            LieferantZusatzbezeichnung = "";
            LieferantStrasse = "";
            LieferantHausnummer = "";

            PlzCatMapper2.SelectedEntry = null;

            LieferantPLZ = "";
            LieferantOrt = "";
        }
        
		/// <summary>
		/// Validation text: an empty string means a product type is selected.
		/// </summary>
		private static string GenerateProduktArtErrorMessage(Domain.Catalogs.ProduktartenCatalogEntry produktart)
        {
            return produktart == null ? "Eine Produktart muss ausgewählt werden." : "";
        }

		
        /// <summary>
        /// A chosen package is mirrored into the GZP package mapper; null is ignored, so the GZP
        /// choice stays as it was.
        /// </summary>
        private void OnPPackEntrySelected(GebindeCatalogEntry entry)
        {
            if (entry != null)
            {
                GzpGebindeCatMapper.SelectedEntry = entry;
            }
        }

        private void OnPPunitEntrySelected(EinheitenCatalogEntry entry)
        {
            if (entry != null)
            {
                GzpEinheitenCatMapper.SelectedEntry = entry;
            }
        }

        /// <summary>
        /// The selected municipality's code becomes the sampling business's GKZ; clearing the
        /// selection keeps the old GKZ.
        /// </summary>
        private void OnEntnahmebetriebOrtEntrySelected(GemeindenCatalogEntry entry)
        {
            if (entry != null)
            {
                EntnahmebetriebGKZ = entry.Code;
            }
        }

        /// <summary>
        /// A sampling location is required only when HasBetriebGkz5 is true; otherwise no message
        /// is returned.
        /// </summary>
        private string GenerateEntnahmeortErrorMessage(Domain.Catalogs.GemeindenCatalogEntry ent)
        {
            return ent == null && HasBetriebGkz5 ? "Ein Entnahmeort muss ausgewählt werden" : "";
        }

        #endregion
    }

}
