/*
 * Holds the master data of one business: address, contacts, operator, classification lists and
 * many inspection-related flags, with each list property starting as an empty list. Most members
 * are plain properties, and the computed ones build display strings or risk values each time they
 * are read. The TerminList setter is where the logic lives: each assignment recomputes the next
 * and last appointments from the open entries. It can also rewrite or clear NaechsteKontrolle,
 * depending on whether that value came from the previous list. FavoritPosition raises a change
 * notification only when its value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
namespace MobileClientXT.Domain
{
    public class Betrieb : Transferable, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field of TerminList, read by the setter right after assignment to derive the
        /// appointment properties.
        /// </summary>
        private IList<Termin> terminList;
        /// <summary>
        /// Backing field of FavoritPosition, compared in the setter so that unchanged values raise
        /// no notification.
        /// </summary>
        private int favoritPosition;

        public Betrieb()
        {
            Betreiber = new Betreiber();
            // Assigning through the property runs the TerminList setter; with an empty list all
            // derived appointment properties stay null, before NaechsteKontrolle is cleared
            // explicitly below.
            TerminList = new List<Termin>();
            BetriebsartList = new List<Betriebsart>();
            BetriebsKontrollBereicheList = new List<BetriebsAbteilung>();
            BetriebsPersonalList = new List<BetriebsPersonal>();
            BetriebsMerkmalList = new List<BetriebsMerkmal>();
            BetriebsNummerList = new List<BetriebsNummer>();
            SortimentsPositionList = new List<SortimentsPositionBase>();
            EditableRiskChecklistEntries = new List<long>();
            NaechsteKontrolle = null;
            Abmeldedatum = null;
            Anmeldedatum = null;
            // A new business starts with no risk color rating and in the CLOSED state.
            RiskAssessmentColorRating = RiskAssessmentColorRating.crNone;
            State = MutableState.CLOSED;
        }

        public string Bezeichnung { get; set; }
        public string Zusatzbezeichnung { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }

        public string StrasseHausnummer
        {
            // Joins the parts with one space; String.Format renders null as empty, so a missing
            // house number gives e.g. "Main St " with a trailing space.
            get { return String.Format("{0} {1}", Strasse, Hausnummer); }
        }

        public string PlzOrt
        {
            get { return String.Format("{0} {1}", Plz, Ort); }
        }

        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Ortsteil { get; set; }
        public string Teilort { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string VerantwortlicherVorname { get; set; }
        public string VerantwortlicherNachname { get; set; }

        public string Verantwortlicher
        {
            get
            {
                // The result is empty only when both names are null or empty; one missing part
                // still gives the comma, e.g. Nachname "Doe" with no Vorname yields "Doe, ".
                if (String.IsNullOrEmpty(VerantwortlicherNachname) && String.IsNullOrEmpty(VerantwortlicherVorname))
                    return "";

                return String.Format("{0}, {1}", VerantwortlicherNachname, VerantwortlicherVorname);
            }
        }

        public string Name
        {
            get
            {
                // Unlike Verantwortlicher there is no empty check, so with both names missing the
                // result is ", ".
                return String.Format("{0}, {1}", Nachname, Vorname);
            }
        }

        ///<summary>
        ///Verinfung zum nächsten, offenen Kontrolltermin
        ///</summary>
        public DateTime? NaechsteKontrolle { get; set; }

        ///<Zusammengefasste Properties>
        ///<summary>
        ///Ist bei jedem Setzen einer neuen TerminList aus den enthaltenen Infos abgleitet
        ///</summary>
        public Termin NaechsterKontrolltermin { get; private set; }

        ///<summary>
        ///Ist bei jedem Setzen einer neuen TerminList aus den enthaltenen Infos abgleitet
        ///</summary>
        public Termin NaechsterTermin { get; private set; }

        ///<summary>
        ///Ist bei jedem Setzen einer neuen TerminList aus den enthaltenen Infos abgleitet
        ///</summary>
        public Termin LetzterKontrolltermin { get; private set; }

        ///<summary>
        ///Ist bei jedem Setzen einer neuen TerminList aus den enthaltenen Infos abgleitet
        ///</summary>
        public Termin LetzterProbenahmetermin { get; private set; }

        ///<summary>
        ///Ist bei jedem Setzen einer neuen TerminList aus den enthaltenen Infos abgleitet
        ///</summary>
        public Termin Nachkontrolltermin { get; private set; }

        ///</Zusammengefasste Properties>

        public string Telefon { get; set; }
        public string Mobil { get; set; }
        public string Telefax { get; set; }
        public string Ruhetage { get; set; }
        public string Oeffnungszeiten { get; set; }
        public string Bemerkung { get; set; }
        public string BetriebNr { get; set; }
        public string Email { get; set; }
        public string Internet { get; set; }
        public DateTime? Abmeldedatum { get; set; }
        public DateTime? Anmeldedatum { get; set; }
        public string Risikoklasse { get; set; }
        public string SaisonBetrieb
        {
            get
            {
                // Example: IsSaisonBetrieb true with Von "April" and Bis "Oktober" gives "von
                // April bis Oktober"; true with either bound empty gives "Ja"; false gives "Nein"
                // whatever the bounds hold.
                string saisonText = (IsSaisonBetrieb && !string.IsNullOrEmpty(SaisonBetriebVon) &&
                                     !string.IsNullOrEmpty(SaisonBetriebBis))
                                        ? String.Format("von {0} bis {1}", SaisonBetriebVon, SaisonBetriebBis)
                                        : (IsSaisonBetrieb ? "Ja" : "Nein");
                return saisonText;
            }
        }

        public bool IsSaisonBetrieb { get; set; }
        public string SaisonBetriebVon { get; set; }
        public string SaisonBetriebBis { get; set; }
        [Obsolete("Ersatz: Property BetriebsNummerList")]
        public string ZulassungsNummer { get; set; }
        public string RegistrierNummer { get; set; }
        public string Gkz8 { get; set; }
        public string Kfz { get; set; }
        public string Kreis { get; set; }
        public int Kontrollfrist { get; set; }
        public DeadLineUnit KontrollfristEinheit { get; set; }

        public double Rechtswert { get; set; }
        public double Hochwert { get; set; }
        public double Laenge { get; set; }
        public double Breite { get; set; }
        public bool IsFavorit { get; set; }

        public string Ueberwachungsbezirk { get; set; }
        public bool IsEigenerUeberwachungsBezirk { get; set; }
        public string Ueberwacher { get; set; }
        public Betriebsart HauptBetriebsArt { get; set; }
        public RisikoBeurteilungsartenCatalogEntry RisikoBeurteilungsart { get; set; }

        public List<long> EditableRiskChecklistEntries { get; set; }

        public Betreiber Betreiber { get; set; }

        public double DistanceFromLocationKm { get; set; }
        /// <summary>
        /// Rounds to one decimal using Math.Round's default round-half-to-even rule, e.g. 12.34
        /// gives 12.3, 12.36 gives 12.4 and 2.25 gives 2.2.
        /// </summary>
        public double DistanceFromLocationKmRounded { get { return Math.Round(DistanceFromLocationKm, 1); } }

        public string Nebenbetriebsarten { get; set; }

        public IList<Betriebsart> BetriebsartList { get; set; }
        public IList<BetriebsAbteilung> BetriebsKontrollBereicheList { get; set; }

        public IList<Termin> TerminList
        {
            get { return terminList; }
            // When the new list is null, empty or contains only finished appointments, the derived
            // properties are reset to null.
            set
            {
                terminList = value;
                // This check must run before NaechsterKontrolltermin is reset further down. If
                // NaechsteKontrolle still equals the due date taken from the previous list's
                // Plankontrolle, it is treated as derived and cleared. A value that differs from
                // that due date was set independently and is kept.
                if (NaechsterKontrolltermin != null && NaechsteKontrolle == NaechsterKontrolltermin.FaelligBis)
                    NaechsteKontrolle = null;
                NaechsterTermin = null;
                Nachkontrolltermin = null;
                LetzterKontrolltermin = null;
                LetzterProbenahmetermin = null;
                NaechsterKontrolltermin = null;
                if (terminList != null && terminList.Count > 0)
                {
                    //Nur wirklich anstehende Termine. Was letztlich kommt …
                    List<Termin> filteredTerminList = terminList.Where(t => !t.IsErledigt).ToList();
                    // Finished entries are removed before any derivation, so LetzterKontrolltermin
                    // and LetzterProbenahmetermin are also taken only from open entries.
                    if (filteredTerminList.Any())
                    {
                        // Min uses Termin's own ordering. Entries of the two "last" kinds are
                        // excluded. An empty remaining sequence yields null rather than an
                        // exception, because Termin is a reference type.
                        NaechsterTermin =
                            filteredTerminList.Where(
                                t => t.Terminart != Termin.TerminArtType.LetzteKontrolle &&
                                     t.Terminart != Termin.TerminArtType.LetzteProbenahme).Min();
                        // The earliest open Wiedervorlage entry by the same ordering, or null if
                        // there is none.
                        Nachkontrolltermin =
                            filteredTerminList.Where(t => t.Terminart == Termin.TerminArtType.Wiedervorlage).Min();
                        // FirstOrDefault follows list order, not the Termin ordering, so with
                        // several open LetzteKontrolle entries the one listed first wins; the same
                        // holds for LetzteProbenahme below.
                        LetzterKontrolltermin =
                            filteredTerminList.FirstOrDefault(t => t.Terminart == Termin.TerminArtType.LetzteKontrolle);
                        LetzterProbenahmetermin =
                            filteredTerminList.FirstOrDefault(
                                t => t.Terminart == Termin.TerminArtType.LetzteProbenahme);

                        // Open planned inspections, the only source for NaechsterKontrolltermin
                        // and a derived NaechsteKontrolle.
                        List<Termin> naechsteKontrolleTerminList = filteredTerminList.Where(
                            t => t.Terminart == Termin.TerminArtType.Plankontrolle).ToList();
                        // NaechsteKontrolle is only overwritten when there is an open
                        // Plankontrolle; otherwise it keeps a separately set value.
                        if (naechsteKontrolleTerminList.Any())
                        {
                            // The earliest Plankontrolle becomes NaechsterKontrolltermin, and its
                            // FaelligBis is copied to NaechsteKontrolle. On the next assignment,
                            // the equality check at the top recognises that copy as derived.
                            NaechsterKontrolltermin = naechsteKontrolleTerminList.Min();
                            NaechsteKontrolle = NaechsterKontrolltermin.FaelligBis;
                        }
                    }
                }
            }
        }

        public IList<BetriebsPersonal> BetriebsPersonalList { get; set; }

        public RiskAssessmentColorRating RiskAssessmentColorRating { get; set; }
        public IList<BetriebsMerkmal> BetriebsMerkmalList { get; set; }
        public IList<BetriebsNummer> BetriebsNummerList { get; set; }
        public List<SortimentsPositionBase> SortimentsPositionList { get; set; }
        /// <summary>
        /// Both base risk values read from RisikoBetriebsart and fall back to 0 when no list entry
        /// carries the risk flag.
        /// </summary>
        public double BaseRiskPoints { get { return RisikoBetriebsart == null ? 0 : RisikoBetriebsart.RisikoBasisPunkte; } }
        public double BaseRiskPointsBis { get { return RisikoBetriebsart == null ? 0 : RisikoBetriebsart.RisikoPunkteBis; } }
        /// <summary>
        /// The first BetriebsartList entry flagged IsRisikoBetriebsArt, or null. It is recomputed
        /// on every read, so the base risk values always follow the current list.
        /// </summary>
        public Betriebsart RisikoBetriebsart { get { return BetriebsartList.FirstOrDefault(val => val.IsRisikoBetriebsArt); } }
        public bool IsInfoRisikoKategorieErfolgt { get; set; }
        public DateTime? InfoRisikoKategorieErfolgtDatum { get; set; }

        public DateTime? LastKontrolleDate { get; set; }

        public VertriebsOrganisationCatalogEntry VertriebsOrganisation { get; set; }

        public bool TrocknungIndirekt { get; set; }

        public bool TrocknungGrasFest { get; set; }

        public bool TrocknungGrasOel { get; set; }

        public bool TrocknungGrasGas { get; set; }

        public bool TrocknungSonstFest { get; set; }

        public bool TrocknungSonstOel { get; set; }

        public bool TrocknungSonstGas { get; set; }

        public bool IsStreckengeschaeft { get; set; }

        public int? StreckengeschaeftAnteil { get; set; }

        public bool IsImportStrecke { get; set; }

        public int? ImportStreckeAnteil { get; set; }

        public bool IsEinfacheMischfuttermittel { get; set; }

        public bool IsUmschlagFuttermittelImAuftrag { get; set; }

        public bool IsProbenplanGesetzt { get; set; }

        public ProbenplanJahrCatalogEntry ProbenplanGesetztJahr { get; set; }

        public BetriebsartKategorieCatalogEntry ProbenplanGesetztBetriebkategorie { get; set; }

        public string ProbenplanGesetztBemerkung { get; set; }

        public string AuftragId { get; set; }
        
        public string AuftragNummer { get; set; }

        public string AuftragProzesscode { get; set; }

        public bool IsEigenerAuftrag { get; set; }

        public DateTime? AenderungenBaZRDatum { get; set; }

        public string EmailPruefbericht { get; set; }

        public LagerungCatalogEntry Lagerung { get; set; }

        public string LagerungBemerkung { get; set; }

        public HandelCatalogEntry Handel { get; set; }

        public string HandelBemerkung { get; set; }

        public TransportCatalogEntry Transport { get; set; }

        public string TransportBemerkung { get; set; }

        public bool IsBetriebDatenChanged { get; set; }

        public int FavoritPosition
        {
            get { return favoritPosition; }
            set
            {
                // Unchanged values return early, so assigning the same position again raises no
                // event.
                if(favoritPosition != value)
                {
                    favoritPosition = value;
                    RaisePropertyChanged("FavoritPosition");
                }
            }
        }
        
        public JahresUmsatzCatalogEntry JahresUmsatz { get; set; }
    }
}
