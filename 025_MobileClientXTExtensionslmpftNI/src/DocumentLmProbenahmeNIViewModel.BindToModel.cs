/*
 * Fills a food-sampling record from the form's state, sets up a new form, and prepares a copied
 * form. BindToModel copies the entered values onto the LmProbenahme, builds the source-address,
 * examination-goal and attachment lists from flags, serializes the view model into the record's
 * property container, calls the base binding, and finally reports the sample's running number to
 * numberProvider as used. InitialValues and PrepareCopyValues both draw a fresh sample number
 * through NeueNummer, stamp the current time and finish with Probenplan. Probenplan runs last so
 * that values from a linked sampling-plan position are applied on top of the defaults or cleared
 * fields set just before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
  
        /// <summary>
        /// Order matters: the flag-driven blocks below overwrite some plainly copied fields, and
        /// the running number is declared only after base.BindToModel has run.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
        {
            lmProbenahme.Account = CurrentAccount;
            lmProbenahme.Nummer = ProbeNummer;
            lmProbenahme.DateOfStartTime = EntnahmeDatum;
            lmProbenahme.TimeOfStartTime = EntnahmeUhrzeit;
            lmProbenahme.Verantwortlicher = SelectedBetriebspersonalEntry;
            // The typed surname is used only when no staff entry is selected, so a selected entry
            // takes precedence.
            if (lmProbenahme.Verantwortlicher == null)
            {
                lmProbenahme.VerantwortlicherNachname = ManuellerVerantwortlicher;
            }
            
            
            // The list is replaced on every bind, so binding twice does not duplicate source
            // entries.
            lmProbenahme.BezugsQuellen = new List<BezugsQuelle>();

            if (IsBezugsQuelleSelbstHergestellt)
            {
                // The self-produced source copies the address of the Betrieb on
                // currentLmProbenahme, not on the record passed in, and it can coexist with a
                // second, typed source added below.
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                {
                    Quelle = new CommonAddress
                    {
                        Bezeichnung = ((LmProbenahme)currentLmProbenahme).Betrieb.Bezeichnung,
                        ZusatzBezeichnung = ((LmProbenahme)currentLmProbenahme).Betrieb.Zusatzbezeichnung,
                        Strasse = ((LmProbenahme)currentLmProbenahme).Betrieb.Strasse,
                        Hausnummer = ((LmProbenahme)currentLmProbenahme).Betrieb.Hausnummer,
                        Postleitzahl = ((LmProbenahme)currentLmProbenahme).Betrieb.Plz,
                        Ort = ((LmProbenahme)currentLmProbenahme).Betrieb.Ort
                    },
                    BezugsQuellenArt = BezugsQuellenArt,
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer,
                    
                });
            }

            // The typed source is added only if at least one of these six address fields has text;
            // a filled BezugsquelleEMail alone does not count.
            if (!string.IsNullOrEmpty(BezugsquelleBezeichnung) || !string.IsNullOrEmpty(BezugsquelleZusatzbezeichnung) || !string.IsNullOrEmpty(BezugsquelleStrasse) || !string.IsNullOrEmpty(BezugsquelleHausnummer) || !string.IsNullOrEmpty(BezugsQuellePLZ) || !string.IsNullOrEmpty(BezugsQuelleOrt))
            {
                // Hersteller, Lieferant and Importeur are checked in that order, so at most one
                // typed source is added even if several flags are set. Only the Hersteller entry
                // carries the e-mail address.
                if (IsBezugsQuelleHersteller)
                {
                    lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                    {
                        Quelle = new CommonAddress
                        {
                            Bezeichnung = BezugsquelleBezeichnung,
                            ZusatzBezeichnung = BezugsquelleZusatzbezeichnung,
                            Strasse = BezugsquelleStrasse,
                            Hausnummer = BezugsquelleHausnummer,
                            Postleitzahl = BezugsQuellePLZ,
                            Ort = BezugsQuelleOrt,
                            Email = BezugsquelleEMail
                        },
                        BezugsQuellenArt = catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller"),
                        IsInverkehrbringer = IsBezugsQuelleInverkehrbringerHersteller,
                        BetriebExternalId = HerstellerCatMapper.SelectedEntry != null ? HerstellerCatMapper.SelectedEntry.Code : null,
                    });
                }
                else if (IsBezugsQuelleLieferant)
                {
                    // The art is looked up by code, and the external id comes from the supplier
                    // catalog selection. It is null when nothing is selected.
                    lmProbenahme.BezugsQuellen.Add(new BezugsQuelle()
                    {
                        Quelle = new CommonAddress()
                        {
                            Bezeichnung = BezugsquelleBezeichnung,
                            ZusatzBezeichnung = BezugsquelleZusatzbezeichnung,
                            Strasse = BezugsquelleStrasse,
                            Hausnummer = BezugsquelleHausnummer,
                            Postleitzahl = BezugsQuellePLZ,
                            Ort = BezugsQuelleOrt
                        },
                        BezugsQuellenArt = catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Lieferant"),
                        IsInverkehrbringer = IsBezugsQuelleInverkehrbringerLieferant,
                        BetriebExternalId = LieferantCatMapper.SelectedEntry != null ? LieferantCatMapper.SelectedEntry.Code : null,
                    });
                }
                else if (IsBezugsQuelleImporteur)
                {
                    // Unlike the other two branches, the Importeur entry takes the form's
                    // BezugsQuellenArt and general Inverkehrbringer flag and sets no
                    // BetriebExternalId.
                    lmProbenahme.BezugsQuellen.Add(new BezugsQuelle()
                    {
                        Quelle = new CommonAddress()
                        {
                            Bezeichnung = BezugsquelleBezeichnung,
                            ZusatzBezeichnung = BezugsquelleZusatzbezeichnung,
                            Strasse = BezugsquelleStrasse,
                            Hausnummer = BezugsquelleHausnummer,
                            Postleitzahl = BezugsQuellePLZ,
                            Ort = BezugsQuelleOrt
                        },
                        BezugsQuellenArt = BezugsQuellenArt,
                        IsInverkehrbringer = IsBezugsQuelleInverkehrbringer
                    });
                }
            }

            lmProbenahme.Betrieb = EntnahmeBetrieb;
            lmProbenahme.Bezeichnung = Bezeichnung;
            lmProbenahme.ExterneProbenKennung = ExterneProbenKennung;
            lmProbenahme.EANCode = EANCode;
            lmProbenahme.NachprobeZuNummer = NachprobeZuNummer;
            // Haltbarkeit is set here first and may be overwritten by the Haltbarkeitsdatum block
            // further down.
            lmProbenahme.Haltbarkeit = Haltbarkeit;
            lmProbenahme.LieferDatum = LieferDatum;
            lmProbenahme.HerstellungsDatum = HerstellungsDatum;
            lmProbenahme.VersandDatum = VersandDatum;
            lmProbenahme.Bemerkung = Bemerkung;
            lmProbenahme.IsAnzahlCa = IsAnzahlCa;
            lmProbenahme.Anzahl = Anzahl;
            lmProbenahme.IsMengeCa = IsMengeCa;
            lmProbenahme.Menge = Menge;
            lmProbenahme.IsVorhandeneAnzahlCa = IsVorhandeneAnzahlCa;
            lmProbenahme.VorhandeneAnzahl = VorhandeneAnzahl;
            lmProbenahme.IsBVMengeCa = IsBVMengeCa;
            lmProbenahme.BVMenge = BVMenge;
            lmProbenahme.Haltbarkeitsart = Haltbarkeitsart;
            lmProbenahme.Auszeichnungen = Auszeichnungen;
            // When both flags are set, the Chargen lookup runs second and its entry is the one
            // kept.
            if (IsLosNr)
                lmProbenahme.ExterneProbenkennungsArt = catalogEntryRepository.FindByCode<ExterneProbenkennungsArtenCatalogEntry>("000302");
            if (IsChargenNr)
                lmProbenahme.ExterneProbenkennungsArt = catalogEntryRepository.FindByCode<ExterneProbenkennungsArtenCatalogEntry>("000301");

            lmProbenahme.GegenZweitprobeArt = GegenZweitprobeArt;
            lmProbenahme.GzpEntsiegelungsDatum = GzpEntsiegelungsDatum;

            //############
            //Schwerpunkt
            if (SchwerpunktCatMapper.SelectedEntry != null)
            {
                // Schwerpunkte is appended to, not replaced; the selected entry is only added when
                // the record does not already hold it.
                if (!lmProbenahme.Schwerpunkte.Contains(SchwerpunktCatMapper.SelectedEntry))
                    lmProbenahme.Schwerpunkte.Add(SchwerpunktCatMapper.SelectedEntry);
            }
            //#############
            // Entnahmeplatz
            if (DomainModel.EntnahmeAbteilung != null && !IsEntnahmeFreitextEnabled)
            {
                // The catalog entry of the department on DomainModel is used unless free text is
                // enabled. In every other case Entnahmeplatz is cleared.
                lmProbenahme.Entnahmeplatz = DomainModel.EntnahmeAbteilung.EntnahmeplatzCatalogEntry;
            }
            else
            {
                lmProbenahme.Entnahmeplatz = null;
            }
            //############
            //Haltbarkeitsdatum          
            if (IsVerbrauchsDatum)
            {
                // With a null HaltbarkeitsDatum, string.Format yields an empty string. A date of 5
                // March 2024 yields "05.03.2024".
                lmProbenahme.Haltbarkeit = string.Format("{0:dd.MM.yyyy}", HaltbarkeitsDatum);
            }
            else if (IsMhdDatum)
            {
                // A picked date wins over typed text. If both are empty, the value copied earlier
                // from Haltbarkeit stays.
                if (MhdDatum != null)
                {
                    lmProbenahme.Haltbarkeit = string.Format("{0:dd.MM.yyyy}", MhdDatum);
                }
                else if (!string.IsNullOrEmpty(MhdDatumText))
                {
                    lmProbenahme.Haltbarkeit = MhdDatumText;
                }

            }
            //##############
            // Schwerpunkte
            if (SchwerpunktCatMapper.SelectedEntry != null)
            {
                // Mirrors the selected focus id into the view model so the serialization below
                // also captures it.
                SelectedPSchwerpunkteCatalogEntryId = SchwerpunktCatMapper.SelectedEntry.ExternalId;
            }



            //Verkehrsweg
            if (IsUeberKurierdienst)
            {
                // The three shipping flags are checked in order. If none is set, VersandArt on the
                // record and the selected shipping fields are left as they were. A failed lookup
                // stores a null entry and the id -1.
                SelectedVersandartenCatalogEntry = catalogEntryRepository.FindByCode<VersandartenCatalogEntry>("07");
                SelectedVersandartenCatalogEntryId = SelectedVersandartenCatalogEntry != null ? SelectedVersandartenCatalogEntry.ExternalId : -1;
                lmProbenahme.VersandArt = SelectedVersandartenCatalogEntry;
            }
            else if (IsDirektUebergeben)
            {
                SelectedVersandartenCatalogEntry = catalogEntryRepository.FindByCode<VersandartenCatalogEntry>("03");
                SelectedVersandartenCatalogEntryId = SelectedVersandartenCatalogEntry != null ? SelectedVersandartenCatalogEntry.ExternalId : -1;
                lmProbenahme.VersandArt = SelectedVersandartenCatalogEntry;
            }
            else if (IsUeberSonstige)
            {
                SelectedVersandartenCatalogEntry = catalogEntryRepository.FindByCode<VersandartenCatalogEntry>("90");
                SelectedVersandartenCatalogEntryId = SelectedVersandartenCatalogEntry != null ? SelectedVersandartenCatalogEntry.ExternalId : -1;
                lmProbenahme.VersandArt = SelectedVersandartenCatalogEntry;
            }

            // Untersuchungsziele

            lmProbenahme.UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
            // Selected goals come first, and then the goals of the plan position are appended
            // without a duplicate check.
            if (IsUZiel1Active && UntersuchungsZieleCatMapper1.SelectedEntry != null)
                lmProbenahme.UntersuchungsZiele.Add(UntersuchungsZieleCatMapper1.SelectedEntry);
            if (IsUZiel2Active && UntersuchungsZieleCatMapper2.SelectedEntry != null)
                lmProbenahme.UntersuchungsZiele.Add(UntersuchungsZieleCatMapper2.SelectedEntry);

            // Übernahme der geplanten Untersuchungsziele über die ProbenplanPosition
            if (lmProbenahme.ProbenplanPosition != null)
            {
                // The position is cast with as, and its goals are read only when the list is not
                // null.
                var pp = lmProbenahme.ProbenplanPosition as LmProbenplanPosition;
                if (pp.UntersuchungsZiele != null)
                    foreach (UntersuchungsZieleCatalogEntry uz in pp.UntersuchungsZiele)
                        lmProbenahme.UntersuchungsZiele.Add(uz);
            }

            //Anhänge
            lmProbenahme.FormAttachedDocuments = new List<string>();
             // Attachment names and distribution actions share one list. Post, printout and fax
             // together add a single print action.
             if (IsAnlZusatzstoffe)
                lmProbenahme.FormAttachedDocuments.Add("lmpattNI.zusatzstoffe");
            if (IsAnlAllergene)
                lmProbenahme.FormAttachedDocuments.Add("lmpattNI.allergene");

            //Z Verteiler
            if (IsPost || IsAusdruck || IsFax)
                lmProbenahme.FormAttachedDocuments.Add(CommonUtils.GetFullyQualifiedEnumName(DocumentFormAction.DocumentAction.print));
            if (IsEmail)
                lmProbenahme.FormAttachedDocuments.Add(CommonUtils.GetFullyQualifiedEnumName(DocumentFormAction.DocumentAction.email));         

            // Save all settings of the form into a merged property container of the domain model object
            lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(
                ModelPropertySerializationService.Serialize(this),
                GetType().FullName);

            // BetriebsArt is assigned after the base call, so any value the base writes to it is
            // replaced by SelectedBetriebsart.
            base.BindToModel(lmProbenahme);
            lmProbenahme.BetriebsArt = SelectedBetriebsart;


            // An empty segment makes Convert.ToInt32 throw a FormatException. This happens, for
            // example, when NeueNummer found no number. The exception is only logged, and the bind
            // itself still completes.
            try
            {
                numberProvider.DeclareUsedNumber(Convert.ToInt32(ProbeNummerSegment3));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        
       

        
         /// <summary>
         /// Sets the defaults of a fresh form. The number and time come first, and Probenplan comes
         /// last so that the plan position can override defaults such as Probenart.
         /// </summary>
         public override void InitialValues()
        {
            NeueNummer();
            AktuelleUhrzeit();

            // The default Probenart is matched by its code. Probenplan passes the plan's Probenart
            // to the same mapper afterwards whenever a plan position exists.
            ProbenartCatMapper.SafeSetValue(cat => cat.FirstOrDefault(pa => String.Equals(pa.Code, "010210_02")));
            AngebotsformCatMapper.SafeSetValue(cat => cat.FirstOrDefault(af => String.Equals(af.Code, "01")));
            EntnahmebetriebGKZ = entnahmeBetrieb.Gkz8;
            IsAnzahlCa = false;
            IsMengeCa = false;
            IsVorhandeneAnzahlCa = false;
            IsBVMengeCa = false;
            IsProbenahme = true;
            IsRichtig = true;
            IsUeberKurierdienst = true;
            IsZweitProbe = true;
            IsGZZurueckgelassen = true;
            IsEmail = true;
            // The unsealing date is one month after DomainModel.DateOfStartTime, not after the
            // EntnahmeDatum just set. AddMonths clamps the day, so 31 January becomes the last day
            // of February.
            GzpEntsiegelungsDatum = DomainModel.DateOfStartTime.AddMonths(1);
            HaltbarkeitsDatum = null;

                       
            // This assigns the lower-case field directly, while UpdatePersonal goes through the
            // VorhBetriebspersonal property.
            vorhBetriebspersonal = EntnahmeBetrieb.BetriebsPersonalList;
            SelectedBetriebsart = EntnahmeBetrieb.HauptBetriebsArt;
            
            SelbstbedienungJa = true;
            WarenvorratJa = true;
            IsAuszeichnungAufdruck = true;
            Probenplan();
        }

        /// <summary>
        /// Resets the sample-specific fields of a copied form so that only shared context carries
        /// over, then re-applies the plan position.
        /// </summary>
        public override void PrepareCopyValues()
        {
            base.PrepareCopyValues();

            // Segment 3 and the model's Nummer are cleared before NeueNummer draws the next
            // running number for the copy.
            ProbeNummerSegment3 = "";
            currentLmProbenahme.Nummer = "";
            NeueNummer();
            AktuelleUhrzeit();
            vorhBetriebspersonal = EntnahmeBetrieb.BetriebsPersonalList;
            ProduktArtCatMapper.SelectedEntry = null;
            ProjektNr = string.Empty;
            NachprobeZuNummer = null;
            Bezeichnung = null;
            EANCode = null;
            IsLosNr = false;
            IsChargenNr = false;
            ExterneProbenKennung = null;
            IsMhdDatum = false;
            MhdDatumText = null;
            MhdDatum = null;
            IsVerbrauchsDatum = false;
            HaltbarkeitsDatum = null;
            VerbrauchsTemperatur = null;
            //Bezugsquelle
            ZusatzAngaben = null;
            LandCatMapper.SelectedEntry = null;
            IsLieferdatumCa = false;
            LieferDatum = null;
            TempKuehleinrichtung = null;
            //Anhänge
            IsAnlZusatzstoffe = false;
            IsAnlAllergene = false;
            IsAnlFoto = false;
            //Bemerkung
            Bemerkung = null;
            IsUZiel3Active = false;
            // The planned goals are cleared here. Probenplan refills them and sets IsUZiel3Active
            // again if the plan position lists any.
            GeplanteUntersuchungsZiele = null;
            UntersuchungszieleText = null;

            Probenplan();     
        }

        /// <summary>
        /// Date and time are both taken from DateTime.Now, and the two properties may receive
        /// readings a few ticks apart.
        /// </summary>
        private void AktuelleUhrzeit()
        {
            EntnahmeDatum = DateTime.Now;
            EntnahmeUhrzeit = DateTime.Now;
        }


        /// <summary>
        /// Copies defaults from the LmProbenplanPosition linked to CurrentLmProbenahme into the
        /// mappers and amounts. Without a position it does nothing.
        /// </summary>
        private void Probenplan()
        {
            if (((LmProbenahme)CurrentLmProbenahme).ProbenplanPosition != null)
            {
                var pp = ((LmProbenahme)CurrentLmProbenahme).ProbenplanPosition as LmProbenplanPosition;
                if (pp.ProjektNummer != null)
                    ProjektNr = pp.ProjektNummer;
                // Only the first focus of the position is selected.
                if (pp.Schwerpunkte != null && pp.Schwerpunkte.Count > 0)
                    SchwerpunktCatMapper.SafeSetValue(cat => pp.Schwerpunkte.ElementAt(0));
                if (pp.PreferedProduktart != null && !string.IsNullOrEmpty(pp.PreferedProduktart.Id))
                    ProduktArtCatMapper.SafeSetValue(cat => pp.PreferedProduktart);
                //Wenn keine bevorzugte Produktart vorhanden, dann suche eine alternative
                if (pp.PreferedProduktart == null || string.IsNullOrEmpty(pp.PreferedProduktart.Id))
                {
                    // Without a preferred product type, the choice is narrowed to the alternatives
                    // by Id. With alternatives A and B, the list shows both and nothing is
                    // selected. With only A, A is also selected.
                    if (pp.AlternativeProduktarten != null && pp.AlternativeProduktarten.Any())
                    {
                        ProduktArtCatMapper.UpdateFilter(ent => pp.AlternativeProduktarten.Any(altent => String.Equals(ent.Id, altent.Id)));
                        if (pp.AlternativeProduktarten.Count == 1)
                        {
                            ProduktArtCatMapper.SafeSetValue(cat => pp.AlternativeProduktarten.FirstOrDefault());
                        }

                    }
                }
                if (pp.LaborAdvKennung != null)
                    UntersuchungsamtCatMapper.SafeSetValue(cat => catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>(pp.LaborAdvKennung));
                // A plan amount of 0 is treated as unset and leaves the field empty, while 3
                // becomes 3. The same rule applies to Menge below.
                if (pp.ProbenumfangAnzahl == 0)
                    Anzahl = null;
                else
                    Anzahl = pp.ProbenumfangAnzahl;
                if (pp.ProbenumfangMenge == 0)
                {
                    Menge = null;
                }
                else
                {
                    Menge = pp.ProbenumfangMenge;
                }
                // These three mappers receive the plan values unconditionally, after any defaults
                // set by the caller.
                ProbenartCatMapper.SafeSetValue(cat => pp.Probenart);
                GebindeCatMapper.SafeSetValue(cat => pp.ProbenumfangGebinde);
                EinheitenCatMapper.SafeSetValue(cat => pp.ProbenumfangEinheit);
                if (pp.UntersuchungsZiele != null && pp.UntersuchungsZiele.Count > 0)
                {
                    // Goal names are joined for display, so goals named X and Y show as "X, Y".
                    GeplanteUntersuchungsZiele = string.Join(", ", pp.UntersuchungsZiele.Select(uz => uz.Name));
                    IsUZiel3Active = true;
                }
            }            
        }

        /// <summary>
        /// Segment 1 comes from the authority's district key and segment 2 from the staff number. A
        /// missing account, authority or staff record leaves the previous segment value unchanged.
        /// </summary>
        private void AssignAccountDataToProbenummer()
        {
            if (CurrentAccount != null)
            {
                if (CurrentAccount.Behoerde != null)
                {
                    ProbeNummerSegment1 = CurrentAccount.Behoerde.KreisKennung;
                }
                if (CurrentAccount.Personal != null)
                {
                    ProbeNummerSegment2 = CurrentAccount.Personal.Nummer;
                }
            }
        }

        /// <summary>
        /// Builds the number template and asks numberProvider for the next free running number.
        /// Segment 4 is the four-digit current year.
        /// </summary>
        private void NeueNummer()
        {
            ProbeNummerSegment3 = "";
            ProbeNummerSegment4 = string.Format("{0:yyyy}", DateTime.Now);

            AssignAccountDataToProbenummer();
            // The literal "{0}" is passed as the third argument, so the filled template still
            // holds a {0} placeholder for the running number. The template reads the lower-case
            // segment fields.
            string probenummerFormat = String.Format(NI_PROBENUMMER_FORMAT,
                probeNummerSegment1, probeNummerSegment2, "{0}", probeNummerSegment4);

            int nextNummer;
            // If the provider finds no number, segment 3 stays empty, and the later BindToModel
            // logs a conversion error instead of declaring a number.
            ProbeNummerSegment3 = numberProvider.TryGetNextNumber(out nextNummer, probenummerFormat)
                ? nextNummer.ToString()
                : "";

        }

        /// <summary>
        /// Re-applies the account segments but does not draw a new running number. The change
        /// notification is raised for ProbeNummerSegment3 only.
        /// </summary>
        protected override void HandleAccountChanged(Account account)
        {
            AssignAccountDataToProbenummer();
            RaisePropertyChanged("ProbeNummerSegment3");
        }

        /// <summary>
        /// Reloads the staff list through the VorhBetriebspersonal property rather than the field,
        /// for use after the staff of the EntnahmeBetrieb has changed.
        /// </summary>
        public void UpdatePersonal()
        {
            VorhBetriebspersonal = EntnahmeBetrieb.BetriebsPersonalList;
        }
    }
}
