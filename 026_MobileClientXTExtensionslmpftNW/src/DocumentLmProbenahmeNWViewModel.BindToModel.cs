/*
 * Copies the sample-taking form's state from the view model into an LmProbenahme domain object.
 * Plain fields are copied directly, catalog entries are looked up by fixed codes through
 * catalogEntryRepository, and the BezugsQuellen list is rebuilt from the Hersteller, Lieferant and
 * self-production inputs. The method also writes back into the view model itself: it clears
 * EntnahmeplatzText and sets the Selected…CatalogEntryId properties and EntnahmeortGKZ, all before
 * it calls the base BindToModel. Last, it registers the sample number's second segment with
 * numberProvider, and any failure there is only logged.
 */
namespace MobileClientXT.Extensions.lmpftNW
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.Composition;
  using System.Linq;

  using MobileClientXT.ExtensionInterface.Shared;
  using MobileClientXT.Domain;
  using MobileClientXT.Domain.Catalogs;

  using NLog;

  public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
  {
    /// <summary>
    /// The bind to model.
    /// </summary>
    /// <param name="lmProbenahme">
    /// The LmProbenahme.
    /// </param>
    public override void BindToModel(LmProbenahme lmProbenahme)
    {
      // Direct one-to-one copies; the Betrieb assigned here (EntnahmeBetrieb) is what the later
      // e-mail fallback and BetriebsArt lookups read through lmProbenahme.Betrieb, so these lines
      // must run first.
      lmProbenahme.Account = this.CurrentAccount;
      lmProbenahme.Nummer = this.ProbeNummer;
      lmProbenahme.DateOfStartTime = this.EntnahmeDatum;
      lmProbenahme.TimeOfStartTime = this.EntnahmeUhrzeit;
      lmProbenahme.HerstellungsDatum = this.HerstellungsDatum;
      lmProbenahme.LieferDatum = this.LieferDatum;
      lmProbenahme.LoggerNummer = this.LoggerNummer;
      lmProbenahme.NachprobeZuNummer = this.NachprobeZuNummer;
      lmProbenahme.Bezeichnung = this.Bezeichnung;
      lmProbenahme.ExterneProbenKennung = this.ExterneProbenKennung;
      lmProbenahme.Haltbarkeit = this.Haltbarkeit;
      // Trailing underscores are cut off and the remaining ones become spaces, e.g. "4001_23__"
      // becomes "4001_23" and then "4001 23"; a null code is stored as an empty string, not null.
      lmProbenahme.EANCode = this.EANCode != null ? this.EANCode.TrimEnd('_').Replace('_',' ') : "";
      lmProbenahme.LagerTemperatur = this.LagerTemperatur;
      lmProbenahme.Bemerkung = this.Bemerkung;
      // The e-mail fallbacks in the Lieferant-from-Hersteller and Hersteller source entries below,
      // and the BetriebsArt lookups, read lmProbenahme.Betrieb and therefore see this value.
      lmProbenahme.Betrieb = this.EntnahmeBetrieb;
      lmProbenahme.GzpEntsiegelungsDatum = this.GzpEntsiegelungsDatum;
      lmProbenahme.IsAnzahlCa = this.IsAnzahlCa;
      lmProbenahme.Anzahl = this.Anzahl;
      lmProbenahme.Menge = this.Menge;
      lmProbenahme.Haltbarkeitsart = this.Haltbarkeitsart;
      lmProbenahme.Auszeichnungen = this.Auszeichnungen;
      lmProbenahme.Entnahmeplatz = this.Entnahmeplatz;
      // Only the presence of bezugsquelleGKZ is checked; when it is set, the same fixed catalog
      // entry is stored regardless of its value, otherwise the field is cleared.
      lmProbenahme.Herkunfsland = this.bezugsquelleGKZ != null ? catalogEntryRepository.FindByCode<LaenderCatalogEntry>("01202") : null;

      // When no staff entry is selected, the manually typed name goes entirely into the surname
      // field and the first name is blanked.
      lmProbenahme.Verantwortlicher = this.SelectedBetriebspersonalEntry;
      if (lmProbenahme.Verantwortlicher == null)
      {
        lmProbenahme.VerantwortlicherNachname = this.ManuellerVerantwortlicher;
        lmProbenahme.VerantwortlicherVorname = "";
      }

      // Clears the view model's own free-text location unless the "Sonstiges" option is active, so
      // the fallback branch below stores null as the remark in that case.
      if (!this.IsEntnahmeortSonstiges && !string.IsNullOrEmpty(this.EntnahmeplatzText))
      { this.EntnahmeplatzText = null; }


      // Every branch of this chain assigns Entnahmeplatz, so it always replaces the value copied
      // from this.Entnahmeplatz above. The first match wins: a selected catalog entry beats the
      // location checkboxes, which each map to one fixed catalog code. Only when none applies is
      // the free text kept as the remark and the catalog entry cleared.
      if (SelectedEntnahmeplatzCatalogEntry != null)
      {
        lmProbenahme.Entnahmeplatz = this.SelectedEntnahmeplatzCatalogEntry;
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else if (this.IsEntnahmeortHerstellungsraum)
      {
        lmProbenahme.Entnahmeplatz = this.catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0357");
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else if (this.IsEntnahmeortLagerraum)
      {
        lmProbenahme.Entnahmeplatz = this.catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0337");
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else if (this.IsEntnahmeortVerkaufsraum)
      {
        lmProbenahme.Entnahmeplatz = this.catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0338");
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else if (this.IsEntnahmeortBedientheke)
      {
        lmProbenahme.Entnahmeplatz = this.catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0358");
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else if (this.IsEntnahmeortOeffentlicherPlatz)
      {
        lmProbenahme.Entnahmeplatz = this.catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0205");
        lmProbenahme.EntnahmeplatzBemerkung = null;
      }
      else
      {
        lmProbenahme.EntnahmeplatzBemerkung = this.EntnahmeplatzText;
        lmProbenahme.Entnahmeplatz = null;
      }

      // Bezugsquellen Zuordnung:
      lmProbenahme.BezugsQuellen = new List<BezugsQuelle>();

      // Adds a "selbst" source whose address comes from currentLmProbenahme's Betrieb, not from
      // the lmProbenahme argument, flagged with the Hersteller's Inverkehrbringer setting.
      if (IsHerstellerSelbstHergestellt) //wird selbst hergestellt
      {
        lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                                      {
                                        Quelle = new CommonAddress
                                                       {
                                                         Bezeichnung = this.currentLmProbenahme.Betrieb.Bezeichnung,
                                                         ZusatzBezeichnung = this.currentLmProbenahme.Betrieb.Zusatzbezeichnung,
                                                         Strasse = this.currentLmProbenahme.Betrieb.Strasse,
                                                         Hausnummer = this.currentLmProbenahme.Betrieb.Hausnummer,
                                                         Postleitzahl = this.currentLmProbenahme.Betrieb.Plz,
                                                         Ort = this.currentLmProbenahme.Betrieb.Ort
                                                       },
                                        BezugsQuellenArt = this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("selbst"),
                                        IsInverkehrbringer = this.IsBezugsQuelleInverkehrbringerHersteller
                                      });
      }

      // With both boxes ticked and every Hersteller field empty, a second "selbst" entry with the
      // same address is added, this time carrying the Lieferant's Inverkehrbringer flag. If any
      // Hersteller field is filled, this is skipped and the next block adds the Hersteller address
      // as Lieferant instead.
      if (IsHerstellerSelbstHergestellt && IsLieferantWieHersteller)// wenn Überschneidung (beides angehakt)
      { //wenn man leere daten im hersteller stehen hat (herstellerfelder komplett leer) dann wird der Hersteller wieder hinzugefügt (so ist es korrekt gemeint) - erster if, das zweite if rechts im code. Hersteller gleich Lieferant
        if (string.IsNullOrEmpty(this.HerstellerBezeichnung)
            && string.IsNullOrEmpty(this.HerstellerZusatzbezeichnung)
            && string.IsNullOrEmpty(this.HerstellerStrasse)
            && string.IsNullOrEmpty(this.HerstellerHausnummer)
            && string.IsNullOrEmpty(this.HerstellerPLZ)
            && string.IsNullOrEmpty(this.HerstellerOrt))
        {
          lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                                        {
                                          Quelle = new CommonAddress
                                                         {
                                                           Bezeichnung = this.currentLmProbenahme.Betrieb.Bezeichnung
                                                           ,
                                                           ZusatzBezeichnung =
                                                             this.currentLmProbenahme.Betrieb.Zusatzbezeichnung
                                                           ,
                                                           Strasse =
                                                             this.currentLmProbenahme.Betrieb.Strasse
                                                           ,
                                                           Hausnummer =
                                                             this.currentLmProbenahme.Betrieb.Hausnummer
                                                           ,
                                                           Postleitzahl =
                                                             this.currentLmProbenahme.Betrieb.Plz
                                                           , Ort = this.currentLmProbenahme.Betrieb.Ort
                                                         },
                                          BezugsQuellenArt =
                                            this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>(
                                              "selbst"),
                                          IsInverkehrbringer = this.IsBezugsQuelleInverkehrbringerLieferant
                                        });
        }
      }

      // Adds the Hersteller address a second time as a "Lieferant" source when at least one
      // Hersteller field is filled, so together with the Hersteller entry below the same address
      // appears under both source types.
      if (IsLieferantWieHersteller) //Ist der Hersteller gleich dem Lieferanten
      {
        if (!string.IsNullOrEmpty(this.HerstellerBezeichnung) || !string.IsNullOrEmpty(this.HerstellerZusatzbezeichnung) || !string.IsNullOrEmpty(this.HerstellerStrasse) || !string.IsNullOrEmpty(this.HerstellerHausnummer) || !string.IsNullOrEmpty(this.HerstellerPLZ) || !string.IsNullOrEmpty(this.HerstellerOrt))
        {
          // The e-mail and BetriebExternalId come from the Hersteller catalog selection when there
          // is one; without a selection the e-mail falls back to the sampled Betrieb and the
          // external id stays null.
          lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                                        {
                                          Quelle = new CommonAddress
                                                         {
                                                           Bezeichnung = HerstellerBezeichnung,
                                                           ZusatzBezeichnung = HerstellerZusatzbezeichnung,
                                                           Strasse = HerstellerStrasse,
                                                           Hausnummer = HerstellerHausnummer,
                                                           Postleitzahl = HerstellerPLZ,
                                                           Ort = HerstellerOrt,
                                                           Email = this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Email : lmProbenahme.Betrieb.Email
                                                         },
                                          BezugsQuellenArt =
                                            this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>(
                                              "Lieferant"),
                                          IsInverkehrbringer = this.IsBezugsQuelleInverkehrbringerHersteller,
                                          BetriebExternalId = this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Code : null

                                        });

        }
      }

      // Added whenever any one of the six Hersteller fields is non-empty, independent of the
      // checkboxes. For example, with IsLieferantWieHersteller true, only HerstellerOrt filled and
      // no Lieferant fields, the list ends up with one "Lieferant" and one "Hersteller" entry,
      // both with the Hersteller address.
      if (!string.IsNullOrEmpty(this.HerstellerBezeichnung) || !string.IsNullOrEmpty(this.HerstellerZusatzbezeichnung) || !string.IsNullOrEmpty(this.HerstellerStrasse) || !string.IsNullOrEmpty(this.HerstellerHausnummer) || !string.IsNullOrEmpty(this.HerstellerPLZ) || !string.IsNullOrEmpty(this.HerstellerOrt)) //normale Hersteller angabe
      {
        lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                                      {
                                        Quelle = new CommonAddress
                                                       {
                                                         Bezeichnung = this.HerstellerBezeichnung,
                                                         ZusatzBezeichnung = this.HerstellerZusatzbezeichnung,
                                                         Strasse = this.HerstellerStrasse,
                                                         Hausnummer = this.HerstellerHausnummer,
                                                         Postleitzahl = this.HerstellerPLZ,
                                                         Ort = this.HerstellerOrt,
                                                         Email = this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Email : lmProbenahme.Betrieb.Email
                                                       },
                                        BezugsQuellenArt = this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller"),
                                        IsInverkehrbringer = this.IsBezugsQuelleInverkehrbringerHersteller,
                                        BetriebExternalId = this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Code : null
                                      });
      }

      // The typed Lieferant address is added as its own "Lieferant" source whenever any of its six
      // fields is filled; unlike the Hersteller entries, it gets no e-mail.
      if (!string.IsNullOrEmpty(this.LieferantBezeichnung) || !string.IsNullOrEmpty(this.LieferantZusatzbezeichnung) || !string.IsNullOrEmpty(this.LieferantStrasse) || !string.IsNullOrEmpty(this.LieferantHausnummer) || !string.IsNullOrEmpty(this.LieferantPLZ) || !string.IsNullOrEmpty(this.LieferantOrt)) // normale Lieferantenangabe
      {
        lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                                      {
                                        Quelle = new CommonAddress
                                                       {
                                                         Bezeichnung = this.LieferantBezeichnung,
                                                         ZusatzBezeichnung = this.LieferantZusatzbezeichnung,
                                                         Strasse = this.LieferantStrasse,
                                                         Hausnummer = this.LieferantHausnummer,
                                                         Postleitzahl = this.LieferantPLZ,
                                                         Ort = this.LieferantOrt
                                                       },
                                        BezugsQuellenArt =
                                this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>(
                                  "Lieferant"),
                                        IsInverkehrbringer = this.IsBezugsQuelleInverkehrbringerLieferant,
                                        BetriebExternalId = this.LieferantCatMapper.SelectedEntry != null ? this.LieferantCatMapper.SelectedEntry.Code : null
                                      });
      }



      // Each id is overwritten only when the mapper has a selection; with no selection the
      // previous id on the view model stays as it was.
      if (GzpGebindeCatMapper.SelectedEntry != null)
      {
        SelectedGPGebindeCatalogEntryId = GzpGebindeCatMapper.SelectedEntry.ExternalId;
      }
      if (GzpEinheitenCatMapper.SelectedEntry != null)
      {
        SelectedGPEinheitenCatalogEntryId = GzpEinheitenCatMapper.SelectedEntry.ExternalId;
      }

      // Filling in any one of the four counter-sample inputs marks the sample with counter-sample
      // type "01"; when all are empty, GegenZweitprobeArt is left untouched rather than cleared.
      if (GPAnzahl != null || GPMenge != null || GzpGebindeCatMapper.SelectedEntry != null || GzpEinheitenCatMapper.SelectedEntry != null)
      {
        lmProbenahme.GegenZweitprobeArt = this.catalogEntryRepository.FindByCode<GzpCatalogEntry>("01");
      }

      // The method id is reset to 0 when nothing is selected, or when any of the four legal-basis
      // flags is set, even if a method is selected.
      if (ProbenahmeMethodenCatMapper.SelectedEntry != null && !IsVorlTabakG && !IsLFGB51 && !IsStrVG && !IsWeinuev )
      {
        SelectedProbenahmeMethodenCatalogEntryId = ProbenahmeMethodenCatMapper.SelectedEntry.ExternalId;
      }
      else
      {
        SelectedProbenahmeMethodenCatalogEntryId = 0;
      }


      if (KuehlungCatMapper.SelectedEntry != null)
      {
        SelectedKuehlungenCatalogEntryId = KuehlungCatMapper.SelectedEntry.ExternalId;
      }

      // The six category checks run in sequence and each writes BetriebsArt, so if several flags
      // are true the last one wins. Each picks the first Betriebsart whose code starts with its
      // prefix; e.g. codes "2010" and "4010" with IsKategorieHersteller give "2010". With no
      // match, FirstOrDefault stores null over any earlier value.
      if (this.IsKategorieErzeuger && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("10"));
      }

      if (this.IsKategorieHersteller && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("20"));
      }

      if (this.IsKategorieImporteur && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("30"));
      }

      if (this.IsKategorieEinzelHaendler && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("40"));
      }

      if (this.IsKategorieDienstleistung && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("50"));
      }

      if (this.IsKategorieDirektVermarktung && lmProbenahme.Betrieb.BetriebsartList != null)
      {
        lmProbenahme.BetriebsArt = lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Code != null && ba.Code.StartsWith("60"));
      }

      // The municipality id is taken from the selection only when the Betrieb's Gkz8 has exactly
      // five characters; "12345" with a selection gives its ExternalId, while "12345678", a null
      // Gkz8 or no selection all give -1.
      if (this.GemeindeCatMapper1.SelectedEntry != null && EntnahmeBetrieb.Gkz8 != null && EntnahmeBetrieb.Gkz8.Length == 5)
      {
        this.EntnahmeortGKZ = this.GemeindeCatMapper1.SelectedEntry.ExternalId;
      }
      else
      {
        this.EntnahmeortGKZ = -1;
      }

      // The focus list is recreated on every call and holds at most the one selected entry.
      lmProbenahme.Schwerpunkte = new List<PSchwerpunkteCatalogEntry>();
      if (this.SchwerpunkteCatMapper.SelectedEntry != null)
      {
        lmProbenahme.Schwerpunkte.Add(this.SchwerpunkteCatMapper.SelectedEntry);
      }

      // Runs last among the binding steps, so the Selected…CatalogEntryId values, EntnahmeortGKZ
      // and the cleared EntnahmeplatzText set above are already in place when the base binding
      // runs.
      base.BindToModel(lmProbenahme);

      try
      {
        // Takes the text after the first '-' of ProbeNummerSegment2 as an integer, e.g. "A-17"
        // gives 17. A missing dash, non-numeric text or a null segment throws, is caught and only
        // logged, so the binding above is kept either way.
        this.numberProvider.DeclareUsedNumber(Convert.ToInt32(this.ProbeNummerSegment2.Split('-')[1]));
      }
      catch (Exception ex)
      {
        logger.Error(ex);
      }
    } //bind to model
  }
}
