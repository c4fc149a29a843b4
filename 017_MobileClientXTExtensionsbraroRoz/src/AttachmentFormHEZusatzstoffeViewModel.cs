/*
 * Holds the answers of one attachment form for an LmProbenahme record as private fields, each
 * exposed through a property whose setter stores a new value and raises a change notification only
 * when the value differs. Five boolean properties act as parents: KenntlichmachungEins,
 * KenntlichmachungZwei, Angabe, Fußnote and Aufzeichnung. Turning one of them off calls a Reset
 * method, which sets its dependent booleans to false through the same setters, so clearing
 * cascades downward and every child that changed reports itself. BindToViewModel loads all values
 * from the record's extended properties container and BindToModel writes them back, both under a
 * group keyed by this type's full name.
 */
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;
using System;

namespace MobileClientXT.Extensions.braroRo.zusatzstoffe
{
    /// <summary>
    /// The base class DocumentLmProbenahmeBase supplies RaisePropertyChanged, the
    /// currentLmProbenahme field and the three members overridden at the end. Every public property
    /// here carries SerializeModelProperty with IsExportProperty set to false. Reading or writing a
    /// property never touches the LmProbenahme record; values reach it only when BindToModel runs.
    /// </summary>
    public class AttachmentFormHEZusatzstoffeViewModel : DocumentLmProbenahmeBase
    {
        //pattHE Formular Zusatzstoffe
        private bool kenntlichmachungEins;
        /// <summary>
        /// The constructor sets none of these fields, so each boolean starts as false and each
        /// string starts as null. Only the matching property setters in this class write them.
        /// </summary>
        private bool kenntlichmachungZwei;
        private bool kenntlichmachungDrei;
        private bool schild;
        private bool fertigpackung;
        private bool angabe;
        private bool speisekarte;
        private bool preistafel;
        private bool aushang;
        private bool mitteilung;
        private bool fußnote;
        private bool fußnoteJa;
        private bool fußnoteNein;
        private bool konservierungsstoff;
        private bool sueßungsmittel;
        private bool zuckerSuessungsmittel;
        private bool phenylalaninquelle;
        private bool farbstoff;
        private bool aktivitaetKinder;
        private bool nitrat;
        private bool nitritpoekelsalz;
        private bool nitritpoekelsalzNitrat;
        private bool phosphat;
        private bool antioxidationsmittel;
        private bool geschmacksverstaerker;
        private bool geschwefelt;
        private bool geschwaerzt;
        private bool gewachst;
        private bool abfuehrend;
        private bool kenntlichmachungSonstiges1;
        private bool kenntlichmachungSonstiges2;
        /// <summary>
        /// No Reset method touches these two text fields. Text entered here stays after
        /// KenntlichmachungEins is set to false, even though the checkboxes around it are cleared.
        /// </summary>
        private string angabeEinsSonstige1;
        private string angabeEinsSonstige2;

        /// <summary>
        /// Fields of the second block, which KenntlichmachungZwei governs. The fields ware,
        /// aushangZwei and nicht sit one level deeper, under aufzeichnung, and ResetAufzeichnung
        /// clears them.
        /// </summary>
        private bool laden;
        private bool aufzeichnung;
        private bool ware;
        private bool aushangZwei;
        private bool nicht;
        private bool antioxidationsmittelZwei;
        private bool stabilisator;
        private bool konservierungsstoffZwei;
        private bool geschmacksverstaerkerZwei;
        private bool uberzugmittel;
        private bool farbstoffZwei;
        private bool sueßungsmittelZwei;
        private bool zweiSonstige;
        /// <summary>
        /// Like the text fields of the first block, ResetKenntlichmachungZwei does not clear this
        /// one.
        /// </summary>
        private string angabeZweiSonstige;
        /// <summary>
        /// There are eight numbered text slots here and eight more with matching numbers further
        /// down. The class treats each slot as an independent string, and no code here clears,
        /// links or checks any of them.
        /// </summary>
        private string verkehr1;
        private string verkehr2;
        private string verkehr3;
        private string verkehr4;
        private string verkehr5;
        private string verkehr6;
        private string verkehr7;
        private string verkehr8;
        private string eNR1;
        private string eNR2;
        private string eNR3;
        private string eNR4;
        private string eNR5;
        private string eNR6;
        private string eNR7;
        private string eNR8;

        private string bemerkung;

        /// <summary>
        /// A nullable date, so it stays null until something sets it. InitialValues is the one
        /// place in this class that sets it.
        /// </summary>
        DateTime? entnahmeDatum;

        /// <summary>
        /// Passes the view and the repository straight to the base and sets nothing else. Every
        /// field keeps its default of false or null until InitialValues or BindToViewModel runs.
        /// </summary>
        public AttachmentFormHEZusatzstoffeViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository) : base(view, catalogEntryRepository)
        { }

        /// <summary>
        /// Clears every boolean of the first block except KenntlichmachungDrei and the parent
        /// itself. Each assignment goes through its setter, so only the fields that were true raise
        /// a notification. The assignment to Angabe already cascades into ResetAngaben and then
        /// ResetFussnote, but only when Angabe was true. That is why the two explicit calls at the
        /// end are needed as well.
        /// </summary>
        private void ResetKenntlichmachungEins()
        {
            Schild = false;
            Fertigpackung = false;
            Angabe = false;
            Farbstoff = false;
            AktivitaetKinder = false;
            Konservierungsstoff = false;
            Nitrat = false;
            Nitritpoekelsalz = false;
            NitritpoekelsalzNitrat = false;
            Phosphat = false;
            Antioxidationsmittel = false;
            Geschmacksverstaerker = false;
            Sueßungsmittel = false;
            Phenylalaninquelle = false;
            ZuckerSuessungsmittel = false;
            Abfuehrend = false;
            Geschwefelt = false;
            Geschwaerzt = false;
            Gewachst = false;
            KenntlichmachungSonstiges1 = false;
            KenntlichmachungSonstiges2 = false;
            // This call covers the case where Angabe was already false but a child was still true.
            // Example: Angabe is false and Speisekarte is true. Angabe = false above changes
            // nothing, so the setter's guard skips ResetAngaben, and only this line clears
            // Speisekarte.
            ResetAngaben();
            // ResetAngaben has just set Fußnote to false. If Fußnote was already false, though,
            // its setter skipped ResetFussnote, so FußnoteJa and FußnoteNein are cleared here
            // directly.
            ResetFussnote();

        }

        /// <summary>
        /// Clears the options under Angabe. Both Angabe's setter and ResetKenntlichmachungEins call
        /// this method. Setting Fußnote to false here cascades into ResetFussnote only when Fußnote
        /// was true beforehand.
        /// </summary>
        private void ResetAngaben()
        {
            Speisekarte = false;
            Preistafel = false;
            Aushang = false;
            Mitteilung = false;
            Fußnote = false;
        }

        /// <summary>
        /// The setters of FußnoteJa and FußnoteNein are independent of each other, and this method
        /// sets both of them to false together. Both Fußnote's setter and ResetKenntlichmachungEins
        /// call it.
        /// </summary>
        private void ResetFussnote()
        {
            FußnoteJa = false;
            FußnoteNein = false;
        }

        /// <summary>
        /// Clears every boolean of the second block except the parent. Example: Aufzeichnung, Ware
        /// and Nicht are true. Laden = false is a no-op. Aufzeichnung = false changes the value, so
        /// its setter runs ResetAufzeichnung, which clears Ware and Nicht, and each of them
        /// notifies. The direct ResetAufzeichnung call below then finds all three false, and their
        /// guards suppress any further notifications.
        /// </summary>
        private void ResetKenntlichmachungZwei()
        {
            Laden = false;
            Aufzeichnung = false;
            // This explicit call matters when Aufzeichnung was already false. In that case the
            // line above does nothing, and without this call a leftover Ware, AushangZwei or Nicht
            // would stay true.
            ResetAufzeichnung();
            FarbstoffZwei = false;
            KonservierungsstoffZwei = false;
            AntioxidationsmittelZwei = false;
            GeschmacksverstaerkerZwei = false;
            Stabilisator = false;
            Uberzugmittel = false;
            SueßungsmittelZwei = false;
            ZweiSonstige = false;
        }

        /// <summary>
        /// The deepest level of the second block. Aufzeichnung's setter calls it on a change to
        /// false, and ResetKenntlichmachungZwei calls it unconditionally.
        /// </summary>
        private void ResetAufzeichnung()
        {
            Ware = false;
            AushangZwei = false;
            Nicht = false;
        }


        /// <summary>
        /// KenntlichmachungEins is a top-level parent. Turning it off clears the first block,
        /// including Angabe, Fußnote and their children. Turning it on restores nothing.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool KenntlichmachungEins
        {
            get { return kenntlichmachungEins; }
            set
            {
                // The equality guard makes writing the same value a no-op, with no reset and no
                // notification. This same guard is what stops a cascade once a child is already
                // false.
                if (kenntlichmachungEins != value)
                {
                    kenntlichmachungEins = value;
                    // Only the change to false triggers a reset. Example: after a sequence of
                    // true, false, true, the children stay false, because the second true only
                    // stores the flag.
                    if (value == false)
                    {
                        ResetKenntlichmachungEins();
                    }
                    // The notification comes after the reset. Listeners therefore receive the
                    // children's notifications first, and by the time this parent notification
                    // arrives, the children already read false.
                    RaisePropertyChanged("KenntlichmachungEins");
                }
            }
        }

        /// <summary>
        /// KenntlichmachungZwei follows the same pattern for the second block. Turning it off runs
        /// ResetKenntlichmachungZwei, and turning it on leaves the children untouched.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool KenntlichmachungZwei
        {
            get { return kenntlichmachungZwei; }
            set
            {
                if (kenntlichmachungZwei != value)
                {
                    kenntlichmachungZwei = value;
                    // As with KenntlichmachungEins, the field is stored before the reset and the
                    // notification is raised after it. Anything that reads the parent during the
                    // children's notifications therefore already sees false.
                    if (value == false)
                    {
                        ResetKenntlichmachungZwei();
                    }
                    RaisePropertyChanged("KenntlichmachungZwei");
                }
            }
        }

        /// <summary>
        /// KenntlichmachungDrei has no dependents, and neither reset method clears it. Turning the
        /// other blocks off leaves it as it was.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool KenntlichmachungDrei
        {
            get { return kenntlichmachungDrei; }
            set
            {
                if (kenntlichmachungDrei != value)
                {
                    kenntlichmachungDrei = value;
                    RaisePropertyChanged("KenntlichmachungDrei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Schild
        {
            get { return schild; }
            set
            {
                if (schild != value)
                {
                    schild = value;
                    RaisePropertyChanged("Schild");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Fertigpackung
        {
            get { return fertigpackung; }
            set
            {
                if (fertigpackung != value)
                {
                    fertigpackung = value;
                    RaisePropertyChanged("Fertigpackung");
                }
            }
        }

        /// <summary>
        /// Angabe is both a child and a parent. ResetKenntlichmachungEins clears it, and it governs
        /// Speisekarte, Preistafel, Aushang, Mitteilung and Fußnote.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool Angabe
        {
            get { return angabe; }
            set
            {
                if (angabe != value)
                {
                    angabe = value;
                    // This reset runs whenever Angabe changes from true to false, whether a user
                    // unchecks it or ResetKenntlichmachungEins clears it. In both cases the same
                    // cascade into ResetAngaben and ResetFussnote follows.
                    if (value == false)
                    {
                        ResetAngaben();
                    }
                    RaisePropertyChanged("Angabe");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Speisekarte
        {
            get { return speisekarte; }
            set
            {
                if (speisekarte != value)
                {
                    speisekarte = value;
                    RaisePropertyChanged("Speisekarte");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Preistafel
        {
            get { return preistafel; }
            set
            {
                if (preistafel != value)
                {
                    preistafel = value;
                    RaisePropertyChanged("Preistafel");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Aushang
        {
            get { return aushang; }
            set
            {
                if (aushang != value)
                {
                    aushang = value;
                    RaisePropertyChanged("Aushang");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Mitteilung
        {
            get { return mitteilung; }
            set
            {
                if (mitteilung != value)
                {
                    mitteilung = value;
                    RaisePropertyChanged("Mitteilung");
                }
            }
        }

        /// <summary>
        /// Fußnote is the third level under KenntlichmachungEins and Angabe. It governs FußnoteJa
        /// and FußnoteNein.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool Fußnote
        {
            get { return fußnote; }
            set
            {
                if (fußnote != value)
                {
                    fußnote = value;
                    // Clears both answers only when Fußnote actually changes to false. A write of
                    // false while Fußnote is already false leaves FußnoteJa and FußnoteNein
                    // untouched.
                    if (value == false)
                    {
                        ResetFussnote();
                    }
                    RaisePropertyChanged("Fußnote");
                }
            }
        }

        /// <summary>
        /// A leaf with no dependents. ResetFussnote clears it, and therefore so does any reset that
        /// reaches Fußnote.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool FußnoteJa
        {
            get { return fußnoteJa; }
            set
            {
                if (fußnoteJa != value)
                {
                    fußnoteJa = value;
                    RaisePropertyChanged("FußnoteJa");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool FußnoteNein
        {
            get { return fußnoteNein; }
            set
            {
                if (fußnoteNein != value)
                {
                    fußnoteNein = value;
                    RaisePropertyChanged("FußnoteNein");
                }
            }
        }

        /// <summary>
        /// A leaf of the first block. Setting KenntlichmachungEins to false clears it, but Angabe
        /// and Fußnote do not affect it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool Konservierungsstoff
        {
            get { return konservierungsstoff; }
            set
            {
                if (konservierungsstoff != value)
                {
                    konservierungsstoff = value;
                    RaisePropertyChanged("Konservierungsstoff");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Sueßungsmittel
        {
            get { return sueßungsmittel; }
            set
            {
                if (sueßungsmittel != value)
                {
                    sueßungsmittel = value;
                    RaisePropertyChanged("Sueßungsmittel");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool ZuckerSuessungsmittel
        {
            get { return zuckerSuessungsmittel; }
            set
            {
                if (zuckerSuessungsmittel != value)
                {
                    zuckerSuessungsmittel = value;
                    RaisePropertyChanged("ZuckerSuessungsmittel");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Phenylalaninquelle
        {
            get { return phenylalaninquelle; }
            set
            {
                if (phenylalaninquelle != value)
                {
                    phenylalaninquelle = value;
                    RaisePropertyChanged("Phenylalaninquelle");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Farbstoff
        {
            get { return farbstoff; }
            set
            {
                if (farbstoff != value)
                {
                    farbstoff = value;
                    RaisePropertyChanged("Farbstoff");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool AktivitaetKinder
        {
            get { return aktivitaetKinder; }
            set
            {
                if (aktivitaetKinder != value)
                {
                    aktivitaetKinder = value;
                    RaisePropertyChanged("AktivitaetKinder");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Nitrat
        {
            get { return nitrat; }
            set
            {
                if (nitrat != value)
                {
                    nitrat = value;
                    RaisePropertyChanged("Nitrat");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Nitritpoekelsalz
        {
            get { return nitritpoekelsalz; }
            set
            {
                if (nitritpoekelsalz != value)
                {
                    nitritpoekelsalz = value;
                    RaisePropertyChanged("Nitritpoekelsalz");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool NitritpoekelsalzNitrat
        {
            get { return nitritpoekelsalzNitrat; }
            set
            {
                if (nitritpoekelsalzNitrat != value)
                {
                    nitritpoekelsalzNitrat = value;
                    RaisePropertyChanged("NitritpoekelsalzNitrat");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Phosphat
        {
            get { return phosphat; }
            set
            {
                if (phosphat != value)
                {
                    phosphat = value;
                    RaisePropertyChanged("Phosphat");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Antioxidationsmittel
        {
            get { return antioxidationsmittel; }
            set
            {
                if (antioxidationsmittel != value)
                {
                    antioxidationsmittel = value;
                    RaisePropertyChanged("Antioxidationsmittel");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Geschmacksverstaerker
        {
            get { return geschmacksverstaerker; }
            set
            {
                if (geschmacksverstaerker != value)
                {
                    geschmacksverstaerker = value;
                    RaisePropertyChanged("Geschmacksverstaerker");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Geschwefelt
        {
            get { return geschwefelt; }
            set
            {
                if (geschwefelt != value)
                {
                    geschwefelt = value;
                    RaisePropertyChanged("Geschwefelt");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Geschwaerzt
        {
            get { return geschwaerzt; }
            set
            {
                if (geschwaerzt != value)
                {
                    geschwaerzt = value;
                    RaisePropertyChanged("Geschwaerzt");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Gewachst
        {
            get { return gewachst; }
            set
            {
                if (gewachst != value)
                {
                    gewachst = value;
                    RaisePropertyChanged("Gewachst");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Abfuehrend
        {
            get { return abfuehrend; }
            set
            {
                if (abfuehrend != value)
                {
                    abfuehrend = value;
                    RaisePropertyChanged("Abfuehrend");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool KenntlichmachungSonstiges1
        {
            get { return kenntlichmachungSonstiges1; }
            set
            {
                if (kenntlichmachungSonstiges1 != value)
                {
                    kenntlichmachungSonstiges1 = value;
                    RaisePropertyChanged("KenntlichmachungSonstiges1");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool KenntlichmachungSonstiges2
        {
            get { return kenntlichmachungSonstiges2; }
            set
            {
                if (kenntlichmachungSonstiges2 != value)
                {
                    kenntlichmachungSonstiges2 = value;
                    RaisePropertyChanged("KenntlichmachungSonstiges2");
                }
            }
        }

        /// <summary>
        /// The != operator on string compares contents. Assigning an equal string held in a
        /// different instance raises nothing, while switching between null and an empty string
        /// counts as a change and does notify.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string AngabeEinsSonstige1
        {
            get { return angabeEinsSonstige1; }
            set
            {
                if (angabeEinsSonstige1 != value)
                {
                    angabeEinsSonstige1 = value;
                    RaisePropertyChanged("AngabeEinsSonstige1");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string AngabeEinsSonstige2
        {
            get { return angabeEinsSonstige2; }
            set
            {
                if (angabeEinsSonstige2 != value)
                {
                    angabeEinsSonstige2 = value;
                    RaisePropertyChanged("AngabeEinsSonstige2");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Laden
        {
            get { return laden; }
            set
            {
                if (laden != value)
                {
                    laden = value;
                    RaisePropertyChanged("Laden");
                }
            }
        }

        /// <summary>
        /// Aufzeichnung is the middle level of the second block. ResetKenntlichmachungZwei clears
        /// it, and it governs Ware, AushangZwei and Nicht.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool Aufzeichnung
        {
            get { return aufzeichnung; }
            set
            {
                if (aufzeichnung != value)
                {
                    aufzeichnung = value;
                    // Only a change to false clears Ware, AushangZwei and Nicht. Turning
                    // Aufzeichnung back on leaves them false until they are set individually.
                    if (value == false)
                    {
                        ResetAufzeichnung();
                    }
                    RaisePropertyChanged("Aufzeichnung");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Ware
        {
            get { return ware; }
            set
            {
                if (ware != value)
                {
                    ware = value;
                    RaisePropertyChanged("Ware");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool AushangZwei
        {
            get { return aushangZwei; }
            set
            {
                if (aushangZwei != value)
                {
                    aushangZwei = value;
                    RaisePropertyChanged("AushangZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Nicht
        {
            get { return nicht; }
            set
            {
                if (nicht != value)
                {
                    nicht = value;
                    RaisePropertyChanged("Nicht");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool AntioxidationsmittelZwei
        {
            get { return antioxidationsmittelZwei; }
            set
            {
                if (antioxidationsmittelZwei != value)
                {
                    antioxidationsmittelZwei = value;
                    RaisePropertyChanged("AntioxidationsmittelZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Stabilisator
        {
            get { return stabilisator; }
            set
            {
                if (stabilisator != value)
                {
                    stabilisator = value;
                    RaisePropertyChanged("Stabilisator");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool KonservierungsstoffZwei
        {
            get { return konservierungsstoffZwei; }
            set
            {
                if (konservierungsstoffZwei != value)
                {
                    konservierungsstoffZwei = value;
                    RaisePropertyChanged("KonservierungsstoffZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool GeschmacksverstaerkerZwei
        {
            get { return geschmacksverstaerkerZwei; }
            set
            {
                if (geschmacksverstaerkerZwei != value)
                {
                    geschmacksverstaerkerZwei = value;
                    RaisePropertyChanged("GeschmacksverstaerkerZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool Uberzugmittel
        {
            get { return uberzugmittel; }
            set
            {
                if (uberzugmittel != value)
                {
                    uberzugmittel = value;
                    RaisePropertyChanged("Uberzugmittel");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool FarbstoffZwei
        {
            get { return farbstoffZwei; }
            set
            {
                if (farbstoffZwei != value)
                {
                    farbstoffZwei = value;
                    RaisePropertyChanged("FarbstoffZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool SueßungsmittelZwei
        {
            get { return sueßungsmittelZwei; }
            set
            {
                if (sueßungsmittelZwei != value)
                {
                    sueßungsmittelZwei = value;
                    RaisePropertyChanged("SueßungsmittelZwei");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool ZweiSonstige
        {
            get { return zweiSonstige; }
            set
            {
                if (zweiSonstige != value)
                {
                    zweiSonstige = value;
                    RaisePropertyChanged("ZweiSonstige");
                }
            }
        }

        /// <summary>
        /// Although ZweiSonstige is a boolean of the second block, this text field is not part of
        /// ResetKenntlichmachungZwei. Its text survives when the block is turned off.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string AngabeZweiSonstige
        {
            get { return angabeZweiSonstige; }
            set
            {
                if (angabeZweiSonstige != value)
                {
                    angabeZweiSonstige = value;
                    RaisePropertyChanged("AngabeZweiSonstige");
                }
            }
        }

        /// <summary>
        /// A plain text slot. Only this setter changes it, and it is written into the record only
        /// when BindToModel serializes the whole object.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr1
        {
            get { return verkehr1; }
            set
            {
                if (verkehr1 != value)
                {
                    verkehr1 = value;
                    RaisePropertyChanged("Verkehr1");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr2
        {
            get { return verkehr2; }
            set
            {
                if (verkehr2 != value)
                {
                    verkehr2 = value;
                    RaisePropertyChanged("Verkehr2");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr3
        {
            get { return verkehr3; }
            set
            {
                if (verkehr3 != value)
                {
                    verkehr3 = value;
                    RaisePropertyChanged("Verkehr3");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr4
        {
            get { return verkehr4; }
            set
            {
                if (verkehr4 != value)
                {
                    verkehr4 = value;
                    RaisePropertyChanged("Verkehr4");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr5
        {
            get { return verkehr5; }
            set
            {
                if (verkehr5 != value)
                {
                    verkehr5 = value;
                    RaisePropertyChanged("Verkehr5");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr6
        {
            get { return verkehr6; }
            set
            {
                if (verkehr6 != value)
                {
                    verkehr6 = value;
                    RaisePropertyChanged("Verkehr6");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr7
        {
            get { return verkehr7; }
            set
            {
                if (verkehr7 != value)
                {
                    verkehr7 = value;
                    RaisePropertyChanged("Verkehr7");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehr8
        {
            get { return verkehr8; }
            set
            {
                if (verkehr8 != value)
                {
                    verkehr8 = value;
                    RaisePropertyChanged("Verkehr8");
                }
            }
        }

        /// <summary>
        /// A plain text slot, independent of the Verkehr slot with the same number. No code here
        /// validates its format.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR1
        {
            get { return eNR1; }
            set
            {
                if (eNR1 != value)
                {
                    eNR1 = value;
                    RaisePropertyChanged("ENR1");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR2
        {
            get { return eNR2; }
            set
            {
                if (eNR2 != value)
                {
                    eNR2 = value;
                    RaisePropertyChanged("ENR2");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR3
        {
            get { return eNR3; }
            set
            {
                if (eNR3 != value)
                {
                    eNR3 = value;
                    RaisePropertyChanged("ENR3");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR4
        {
            get { return eNR4; }
            set
            {
                if (eNR4 != value)
                {
                    eNR4 = value;
                    RaisePropertyChanged("ENR4");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR5
        {
            get { return eNR5; }
            set
            {
                if (eNR5 != value)
                {
                    eNR5 = value;
                    RaisePropertyChanged("ENR5");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR6
        {
            get { return eNR6; }
            set
            {
                if (eNR6 != value)
                {
                    eNR6 = value;
                    RaisePropertyChanged("ENR6");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR7
        {
            get { return eNR7; }
            set
            {
                if (eNR7 != value)
                {
                    eNR7 = value;
                    RaisePropertyChanged("ENR7");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ENR8
        {
            get { return eNR8; }
            set
            {
                if (eNR8 != value)
                {
                    eNR8 = value;
                    RaisePropertyChanged("ENR8");
                }
            }
        }

        /// <summary>
        /// A free-text field outside any parent block, so no reset clears it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Bemerkung
        {
            get { return bemerkung; }
            set
            {
                if (bemerkung != value)
                {
                    bemerkung = value;
                    RaisePropertyChanged("Bemerkung");
                }
            }
        }

        /// <summary>
        /// A nullable date, set by InitialValues or through this property.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? EntnahmeDatum
        {
            get { return entnahmeDatum; }
            set
            {
                // This is the lifted comparison on DateTime?. Two nulls are equal, and null
                // against a date is unequal. Two dates compare by ticks only, so the same instant
                // with a different DateTimeKind counts as unchanged and raises no notification.
                if (entnahmeDatum != value)
                {
                    entnahmeDatum = value;
                    RaisePropertyChanged("EntnahmeDatum");
                }
            }
        }

        /// <summary>
        /// Loads this form's state from a record. The property group is looked up by
        /// this.GetType().FullName. A subclass would therefore read under its own name, and if the
        /// class is renamed or moved, data saved earlier stays under the old key.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {
            // Stores the record in the inherited field before deserializing, so it is already set
            // while properties are filled in.
            currentLmProbenahme = lmProbenahme;
            // ModelPropertySerializationService receives the stored group and this object as the
            // target for the values.
            ModelPropertySerializationService.Deserialize(lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(this.GetType().FullName), this, null);
        }

        /// <summary>
        /// Saves the current state of every property into the passed record under the same key that
        /// BindToViewModel reads. That matching key is what makes a save followed by a load return
        /// the same values. This method neither reads nor updates currentLmProbenahme.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
        {
            // The group is added to the record's container; the values themselves are stored only
            // through this serialization.
            lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(ModelPropertySerializationService.Serialize(this), this.GetType().FullName);
        }

        /// <summary>
        /// Sets only EntnahmeDatum. Every other field keeps its default. Calling this after
        /// BindToViewModel replaces any loaded date with the current time.
        /// </summary>
        public override void InitialValues()
        {
            // DateTime.Now gives the local time including the time of day. Because the value goes
            // through the setter, a change notification is raised whenever the new value differs
            // from the stored one, including when the stored value is null.
            this.EntnahmeDatum = DateTime.Now;
        }

    }
}
