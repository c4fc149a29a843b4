/*
 * Backs the detail screen for one selected Betrieb. It is a WAF view model that exposes the
 * Betrieb, its related lists and, for each record kind (Probenahme variants, Kontrolle variants,
 * RisikoBeurteilung, Massnahme, WeitereTaetigkeit), a full list paired with a shortened visible
 * list. Whoever loads the data assigns the full lists. Setting a matching VisibleItems count then
 * runs ShortenList on that full list and stores the resulting prefix as the visible list the view
 * binds to. Change notifications are raised by hand with property-name strings, and the derived
 * flags IsTrocknung and IsAenderungenBaZR are re-announced whenever their inputs change. View
 * refreshes and the wait indicator are passed straight to the IBetriebDetailView through ViewCore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    /// <summary>
    /// Derives from ViewModel&lt;IBetriebDetailView&gt;, so ViewCore is the typed view handed to
    /// the constructor and every view call below goes through it.
    /// </summary>
    public class BetriebDetailViewModel : ViewModel<IBetriebDetailView>
    {
        /// <summary>
        /// Null means no Betrieb is shown; in that state both derived flags read false instead of
        /// touching the Betrieb.
        /// </summary>
        private Betrieb selectedBetrieb;
        private ICommand showTaetigkeitDocumentsCommand;
        /// <summary>
        /// Held as object, so this class never inspects the settings view; it only stores it and
        /// announces a replacement.
        /// </summary>
        private object documentOutputSettingsView;
        private IEnumerable<Betriebsart> betriebsartList;
        private IEnumerable<Termin> terminList;
        private IEnumerable<BetriebsNummer> betriebsNummerList;
        private IEnumerable<BetriebsMerkmal> betriebsMerkmalList;
        private IEnumerable<SortimentsPositionBase> sortimentsPositionList;

        private bool isGroupProbenahmen;
        private bool isTimeline;
        /// <summary>
        /// Each timeline entry pairs one TaetigkeitBase with a list of (string,
        /// RiskAssessmentPositon list) groups; its visible copy is an ObservableCollection with no
        /// count property, so ShortenList is never applied to it here.
        /// </summary>
        private List<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>> timelineList; 
        private ObservableCollection<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>> timelineVisibleList; 

        /// <summary>
        /// From here on each record kind keeps a full list and a visible list; the visible field
        /// changes only through its own setter or the matching VisibleItems setter, never when the
        /// full list is assigned.
        /// </summary>
        private IEnumerable<ProbenahmeBase> probenahmeList;
        private IEnumerable<ProbenahmeBase> probenahmeVisibleList;

        private IEnumerable<LmProbenahme> lmProbenahmeList;
        private IEnumerable<LmProbenahme> lmProbenahmeVisibleList;

        private bool isHygProbenahmen;
        private IEnumerable<HygProbenahme> hygProbenahmeList;
        private IEnumerable<HygProbenahme> hygProbenahmeVisibleList;

        private IEnumerable<NrkpProbenahme> nrkpProbenahmeList;
        private bool isNrkpProbenahmen;
        private IEnumerable<NrkpProbenahme> nrkpProbenahmeVisibleList;

        private IEnumerable<FmProbenahme> fmProbenahmeList;
        private IEnumerable<FmProbenahme> fmProbenahmeVisibleList;

        private IEnumerable<LmKontrolle> lmKontrolleList;
        private IEnumerable<LmKontrolle> lmKontrolleVisibleList;
        
        private IEnumerable<FmKontrolle> fmKontrolleList;
        private IEnumerable<FmKontrolle> fmKontrolleVisibleList;

        private IEnumerable<TamKontrolle> tamKontrolleList;
        private IEnumerable<TamKontrolle> tamKontrolleVisibleList;

        private IEnumerable<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> risikoBeurteilungList;
        private IEnumerable<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> risikoBeurteilungVisibleList;

        private IEnumerable<Massnahme> massnahmeList;
        private IEnumerable<Massnahme> massnahmeVisibleList;

        private IEnumerable<WeitereTaetigkeit> weitereTaetigkeitList;
        private IEnumerable<WeitereTaetigkeit> weitereTaetigkeitVisibleList;

        /// <summary>
        /// MaxShowItems is read from a fresh UserSettings once here and stays fixed, since its
        /// setter is private and nothing else in this class assigns it.
        /// </summary>
        public BetriebDetailViewModel(IBetriebDetailView view)
            : base(view)
        {
            selectedBetrieb = null;
            MaxShowItems = new UserSettings().VisibleItemsConstraint;
        }

        public Betrieb SelectedBetrieb
        {
            get { return selectedBetrieb; }
            // Both derived flags read SelectedBetrieb, so they are announced together with it;
            // assigning the same reference again raises nothing.
            set
            {
                if (selectedBetrieb != value)
                {
                    selectedBetrieb = value;
                    RaisePropertyChanged("SelectedBetrieb");
                    RaisePropertyChanged("IsTrocknung");
                    RaisePropertyChanged("IsAenderungenBaZR");
                }
            }
        }

        /// <summary>
        /// Supplied from outside; this view model only exposes it for binding and announces when
        /// the instance is replaced.
        /// </summary>
        public ICommand ShowTaetigkeitDocumentsCommand
        {
            get { return showTaetigkeitDocumentsCommand; }
            set
            {
                if (showTaetigkeitDocumentsCommand != value)
                {
                    showTaetigkeitDocumentsCommand = value;
                    RaisePropertyChanged("ShowTaetigkeitDocumentsCommand");
                }
            }
        }


        public object DocumentOutputSettingsView
        {
            get { return documentOutputSettingsView; }
            set
            {
                if (documentOutputSettingsView != value)
                {
                    documentOutputSettingsView = value;
                    RaisePropertyChanged("DocumentOutputSettingsView");
                }
            }
        }

        /// <summary>
        /// True only when the selected Betrieb has at least one Betriebsart whose catalog Code
        /// equals the literal below (ordinal, case-sensitive) and FbGlobal.Current is LM; a
        /// matching Betriebsart under any other area still yields false. It walks
        /// SelectedBetrieb.BetriebsartList, not this view model's BetriebsartList, and expects that
        /// list and each entry's BetriebsartenCatalogEntry to be non-null.
        /// </summary>
        public bool IsTrocknung
        {
            get
            {
                if (SelectedBetrieb != null)
                {
                    if (SelectedBetrieb.BetriebsartList.FirstOrDefault(b => string.Equals(b.BetriebsartenCatalogEntry.Code, "060804")) != null)
                        return FbGlobal.Current == FbGlobal.MobilFachbereich.LM;
                }

                return false;
            }
        }

        /// <summary>
        /// True exactly when the selected Betrieb carries an AenderungenBaZRDatum, false with no
        /// Betrieb selected.
        /// </summary>
        public bool IsAenderungenBaZR
        {
            get 
            {
                if (SelectedBetrieb != null)
                {
                    return SelectedBetrieb.AenderungenBaZRDatum.HasValue;
                }

                return false;
            }
        }

        public IEnumerable<Betriebsart> BetriebsartList
        {
            get { return betriebsartList; }
            // Re-announces both derived flags so bindings re-read them after a new list arrives,
            // although both getters read only SelectedBetrieb.
            set
            {
                if (betriebsartList != value)
                {
                    betriebsartList = value;
                    RaisePropertyChanged("BetriebsartList");
                    RaisePropertyChanged("IsTrocknung");
                    RaisePropertyChanged("IsAenderungenBaZR");
                }
            }
        }

        public IEnumerable<Termin> TerminList
        {
            get { return terminList; }
            set
            {
                if (terminList != value)
                {
                    terminList = value;
                    RaisePropertyChanged("TerminList");
                }
            }
        }

        public IEnumerable<BetriebsNummer> BetriebsNummerList
        {
            get { return betriebsNummerList; }
            set
            {
                if (betriebsNummerList != value)
                {
                    betriebsNummerList = value;
                    RaisePropertyChanged("BetriebsNummerList");
                }
            }
        }

        public IEnumerable<BetriebsMerkmal> BetriebsMerkmalList
        {
            get { return betriebsMerkmalList; }
            set
            {
                if (betriebsMerkmalList != value)
                {
                    betriebsMerkmalList = value;
                    RaisePropertyChanged("BetriebsMerkmalList");
                }
            }
        }

        public IEnumerable<SortimentsPositionBase> SortimentsPositionList
        {
            get { return sortimentsPositionList; }
            set
            {
                if (sortimentsPositionList != value)
                {
                    sortimentsPositionList = value;
                    RaisePropertyChanged("SortimentsPositionList");
                }
            }
        }

        /// <summary>
        /// Plain flag announced on change; nothing in this class reads it.
        /// </summary>
        public bool IsGroupProbenahmen
        {
            get { return isGroupProbenahmen; }
            set
            {
                if (isGroupProbenahmen != value)
                {
                    isGroupProbenahmen = value;
                    RaisePropertyChanged("IsGroupProbenahmen");
                }
            }
        }

        public bool IsTimeline
        {
            get { return isTimeline; }
            // Refreshes the view with closeExpander set to false before the new value is
            // announced, so the view redraws before bindings see the switch.
            set
            {
                if (isTimeline != value)
                {
                    isTimeline = value;
                    ViewCore.UpdateView(false);
                    RaisePropertyChanged("IsTimeline");
                }
            }
        }

        public List<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>> TimelineList
        {
            get { return timelineList; }
            // Announces TimelineVisibleList as well, but that collection keeps its content; it
            // changes only through its own setter.
            set
            {
                if (timelineList != value)
                {
                    timelineList = value;

                    RaisePropertyChanged("TimelineList");
                    RaisePropertyChanged("TimelineVisibleList");
                }
            }
        }

        public ObservableCollection<Tuple<TaetigkeitBase, List<Tuple<string, List<RiskAssessmentPositon>>>>> TimelineVisibleList
        {
            get { return timelineVisibleList; }
            // Goes through UpdateView with its default closeExpander of false before the
            // notification.
            set
            {
                if (timelineVisibleList != value)
                {
                    timelineVisibleList = value;
                    UpdateView();
                    RaisePropertyChanged("TimelineVisibleList");
                }
            }
        }

        public IEnumerable<ProbenahmeBase> ProbenahmeList
        {
            get { return probenahmeList; }
            // Raising ProbenahmeVisibleList lets bindings re-read it, but the visible field still
            // holds the earlier prefix until ProbenahmeVisibleItems or ProbenahmeVisibleList is
            // set.
            set
            {
                if (probenahmeList != value)
                {
                    probenahmeList = value;
                    RaisePropertyChanged("ProbenahmeList");
                    RaisePropertyChanged("ProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// The getter counts the current visible list, so that list must be assigned first;
        /// Enumerable.Count throws ArgumentNullException on null. The setter rebuilds the visible
        /// list from the first value items of ProbenahmeList: with 12 entries, a value of 5 gives
        /// 5, and a value of 20 keeps all 12.
        /// </summary>
        public int ProbenahmeVisibleItems
        {
            get { return ProbenahmeVisibleList.Count(); }
            set
            {
                ProbenahmeVisibleList = ShortenList<ProbenahmeBase>(ProbenahmeList, value);
                // Raised again because the visible setter stays silent when ShortenList returns
                // the very list already stored, which happens for a negative value or one above
                // the count.
                RaisePropertyChanged("ProbenahmeVisibleList");
            }
        }

        public IEnumerable<ProbenahmeBase> ProbenahmeVisibleList
        {
            get { return probenahmeVisibleList; }
            set
            {
                if (probenahmeVisibleList != value)
                {
                    probenahmeVisibleList = value;
                    RaisePropertyChanged("ProbenahmeVisibleList");
                }
            }
        }

        public IEnumerable<LmProbenahme> LmProbenahmeList
        {
            get { return lmProbenahmeList; }
            set
            {
                if (lmProbenahmeList != value)
                {
                    lmProbenahmeList = value;
                    RaisePropertyChanged("LmProbenahmeList");
                    RaisePropertyChanged("LmProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Same steps as ProbenahmeVisibleItems; if LmProbenahmeList is not a
        /// List&lt;LmProbenahme&gt; at runtime, for example an array, ShortenList returns null and
        /// the visible list becomes null.
        /// </summary>
        public int LmProbenahmeVisibleItems
        {
            get { return LmProbenahmeVisibleList.Count(); }
            set
            {
                LmProbenahmeVisibleList = ShortenList<LmProbenahme>(LmProbenahmeList, value);
                RaisePropertyChanged("LmProbenahmeVisibleList");
            }
        }

        public IEnumerable<LmProbenahme> LmProbenahmeVisibleList
        {
            get { return lmProbenahmeVisibleList; }
            set
            {
                if (lmProbenahmeVisibleList != value)
                {
                    lmProbenahmeVisibleList = value;
                    RaisePropertyChanged("LmProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Plain flag announced on change; nothing in this class reads it.
        /// </summary>
        public bool IsHygProbenahmen
        {
            get { return isHygProbenahmen; }
            set
            {
                if (isHygProbenahmen != value)
                {
                    isHygProbenahmen = value;
                    RaisePropertyChanged("IsHygProbenahmen");
                }
            }
        }

        public IEnumerable<HygProbenahme> HygProbenahmeList
        {
            get { return hygProbenahmeList; }
            set
            {
                if (hygProbenahmeList != value)
                {
                    hygProbenahmeList = value;
                    RaisePropertyChanged("HygProbenahmeList");
                    RaisePropertyChanged("HygProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Count and prefix work as for ProbenahmeVisibleItems, applied to HygProbenahmeList.
        /// </summary>
        public int HygProbenahmeVisibleItems
        {
            get { return HygProbenahmeVisibleList.Count(); }
            set
            {
                HygProbenahmeVisibleList = ShortenList<HygProbenahme>(HygProbenahmeList, value);
                RaisePropertyChanged("HygProbenahmeVisibleList");
            }
        }

        public IEnumerable<HygProbenahme> HygProbenahmeVisibleList
        {
            get { return hygProbenahmeVisibleList; }
            set
            {
                if (hygProbenahmeVisibleList != value)
                {
                    hygProbenahmeVisibleList = value;
                    RaisePropertyChanged("HygProbenahmeVisibleList");
                }
            }
        }

        public IEnumerable<NrkpProbenahme> NrkpProbenahmeList
        {
            get { return nrkpProbenahmeList; }
            set
            {
                if (nrkpProbenahmeList != value)
                {
                    nrkpProbenahmeList = value;
                    RaisePropertyChanged("NrkpProbenahmeList");
                    RaisePropertyChanged("NrkpProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Plain flag announced on change; nothing in this class reads it.
        /// </summary>
        public bool IsNrkpProbenahmen
        {
            get { return isNrkpProbenahmen; }
            set
            {
                if (isNrkpProbenahmen != value)
                {
                    isNrkpProbenahmen = value;
                    RaisePropertyChanged("IsNrkpProbenahmen");
                }
            }
        }

        /// <summary>
        /// A value of 0 produces an empty copy, so the visible list is empty but not null.
        /// </summary>
        public int NrkpProbenahmeVisibleItems
        {
            get { return NrkpProbenahmeVisibleList.Count(); }
            set
            {
                NrkpProbenahmeVisibleList = ShortenList<NrkpProbenahme>(NrkpProbenahmeList, value);
                RaisePropertyChanged("NrkpProbenahmeVisibleList");
            }
        }

        public IEnumerable<NrkpProbenahme> NrkpProbenahmeVisibleList
        {
            get { return nrkpProbenahmeVisibleList; }
            set
            {
                if (nrkpProbenahmeVisibleList != value)
                {
                    nrkpProbenahmeVisibleList = value;
                    RaisePropertyChanged("NrkpProbenahmeVisibleList");
                }
            }
        }

        public IEnumerable<FmProbenahme> FmProbenahmeList
        {
            get { return fmProbenahmeList; }
            set
            {
                if (fmProbenahmeList != value)
                {
                    fmProbenahmeList = value;
                    RaisePropertyChanged("FmProbenahmeList");
                    RaisePropertyChanged("FmProbenahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Setting a value equal to the count still yields a fresh copy with nothing removed, so
        /// the visible setter sees a new reference and announces it.
        /// </summary>
        public int FmProbenahmeVisibleItems
        {
            get { return FmProbenahmeVisibleList.Count(); }
            set
            {
                FmProbenahmeVisibleList = ShortenList<FmProbenahme>(FmProbenahmeList, value);
                RaisePropertyChanged("FmProbenahmeVisibleList");
            }
        }

        public IEnumerable<FmProbenahme> FmProbenahmeVisibleList
        {
            get { return fmProbenahmeVisibleList; }
            set
            {
                if (fmProbenahmeVisibleList != value)
                {
                    fmProbenahmeVisibleList = value;
                    RaisePropertyChanged("FmProbenahmeVisibleList");
                }
            }
        }

        public IEnumerable<LmKontrolle> LmKontrolleList
        {
            get { return lmKontrolleList; }
            set
            {
                if (lmKontrolleList != value)
                {
                    lmKontrolleList = value;
                    RaisePropertyChanged("LmKontrolleList");
                    RaisePropertyChanged("LmKontrolleVisibleList");
                }
            }
        }

        /// <summary>
        /// Count and prefix work as for ProbenahmeVisibleItems, applied to LmKontrolleList.
        /// </summary>
        public int LmKontrolleVisibleItems
        {
            get { return LmKontrolleVisibleList.Count(); }
            set
            {
                LmKontrolleVisibleList = ShortenList<LmKontrolle>(LmKontrolleList, value);
                RaisePropertyChanged("LmKontrolleVisibleList");
            }
        }

        public IEnumerable<LmKontrolle> LmKontrolleVisibleList
        {
            get { return lmKontrolleVisibleList; }
            set
            {
                if (lmKontrolleVisibleList != value)
                {
                    lmKontrolleVisibleList = value;
                    RaisePropertyChanged("LmKontrolleVisibleList");
                }
            }
        }

        public IEnumerable<FmKontrolle> FmKontrolleList
        {
            get { return fmKontrolleList; }
            set
            {
                if (fmKontrolleList != value)
                {
                    fmKontrolleList = value;
                    RaisePropertyChanged("FmKontrolleList");
                    RaisePropertyChanged("FmKontrolleVisibleList");
                }
            }
        }

        /// <summary>
        /// Count and prefix work as for ProbenahmeVisibleItems, applied to FmKontrolleList.
        /// </summary>
        public int FmKontrolleVisibleItems
        {
            get { return FmKontrolleVisibleList.Count(); }
            set
            {
                FmKontrolleVisibleList = ShortenList<FmKontrolle>(FmKontrolleList, value);
                RaisePropertyChanged("FmKontrolleVisibleList");
            }
        }

        public IEnumerable<FmKontrolle> FmKontrolleVisibleList
        {
            get { return fmKontrolleVisibleList; }
            set
            {
                if (fmKontrolleVisibleList != value)
                {
                    fmKontrolleVisibleList = value;
                    RaisePropertyChanged("FmKontrolleVisibleList");
                }
            }
        }

        public IEnumerable<TamKontrolle> TamKontrolleList
        {
            get { return tamKontrolleList; }
            set
            {
                if (tamKontrolleList != value)
                {
                    tamKontrolleList = value;
                    RaisePropertyChanged("TamKontrolleList");
                    RaisePropertyChanged("TamKontrolleVisibleList");
                }
            }
        }

        /// <summary>
        /// The getter has the same non-null precondition as the other counts.
        /// </summary>
        public int TamKontrolleVisibleItems
        {
            get { return TamKontrolleVisibleList.Count(); }
            set
            {
                TamKontrolleVisibleList = ShortenList<TamKontrolle>(TamKontrolleList, value);
                // Announces TamKontrolleVisibleItems rather than the list; a
                // TamKontrolleVisibleList notification comes only from that property's setter, so
                // only when ShortenList returns a different instance.
                RaisePropertyChanged("TamKontrolleVisibleItems");
            }
        }

        public IEnumerable<TamKontrolle> TamKontrolleVisibleList
        {
            get { return tamKontrolleVisibleList; }
            set
            {
                if (tamKontrolleVisibleList != value)
                {
                    tamKontrolleVisibleList = value;
                    RaisePropertyChanged("TamKontrolleVisibleList");
                }
            }
        }

        /// <summary>
        /// Each entry pairs a RiskAssessmentResult with groups of (string, RiskAssessmentPositon
        /// list), the same group shape the timeline uses.
        /// </summary>
        public IEnumerable<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> RisikoBeurteilungList
        {
            get { return risikoBeurteilungList; }
            set
            {
                if (risikoBeurteilungList != value)
                {
                    risikoBeurteilungList = value;
                    RaisePropertyChanged("RisikoBeurteilungList");
                    RaisePropertyChanged("RisikoBeurteilungVisibleList");
                }
            }
        }

        /// <summary>
        /// The generic argument must spell out the full tuple type because ShortenList is called
        /// with an explicit type argument here.
        /// </summary>
        public int RisikoBeurteilungVisibleItems
        {
            get { return RisikoBeurteilungVisibleList.Count(); }
            set
            {
                RisikoBeurteilungVisibleList = ShortenList<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>>(RisikoBeurteilungList, value);
                RaisePropertyChanged("RisikoBeurteilungVisibleList");
            }
        }

        public IEnumerable<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> RisikoBeurteilungVisibleList
        {
            get { return risikoBeurteilungVisibleList; }
            set
            {
                if (risikoBeurteilungVisibleList != value)
                {
                    risikoBeurteilungVisibleList = value;
                    RaisePropertyChanged("RisikoBeurteilungVisibleList");
                }
            }
        }

        public IEnumerable<Massnahme> MassnahmeList
        {
            get { return massnahmeList; }
            set
            {
                if (massnahmeList != value)
                {
                    massnahmeList = value;
                    RaisePropertyChanged("MassnahmeList");
                    RaisePropertyChanged("MassnahmeVisibleList");
                }
            }
        }

        /// <summary>
        /// Named with ListVisibleItems, unlike the Probenahme and Kontrolle counts, so bindings
        /// must use this exact name.
        /// </summary>
        public int MassnahmeListVisibleItems
        {
            get { return MassnahmeVisibleList.Count(); }
            set 
            {
                MassnahmeVisibleList = ShortenList<Massnahme>(MassnahmeList, value);
                RaisePropertyChanged("MassnahmeVisibleList");
            }
        }

        public IEnumerable<Massnahme> MassnahmeVisibleList
        {
            get { return massnahmeVisibleList; }
            set
            {
                if (massnahmeVisibleList != value)
                {
                    massnahmeVisibleList = value;
                    RaisePropertyChanged("MassnahmeVisibleList");
                }
            }
        }

        public IEnumerable<WeitereTaetigkeit> WeitereTaetigkeitList
        {
            get { return weitereTaetigkeitList; }
            set
            {
                if (weitereTaetigkeitList != value)
                {
                    weitereTaetigkeitList = value;
                    RaisePropertyChanged("WeitereTaetigkeitList");
                    RaisePropertyChanged("WeitereTaetigkeitVisibleList");
                }
            }
        }

        /// <summary>
        /// Also named with ListVisibleItems; it shortens WeitereTaetigkeitList like the other
        /// counts.
        /// </summary>
        public int WeitereTaetigkeitListVisibleItems
        {
            get { return WeitereTaetigkeitVisibleList.Count(); }
            set
            {
                WeitereTaetigkeitVisibleList = ShortenList<WeitereTaetigkeit>(WeitereTaetigkeitList, value);
                RaisePropertyChanged("WeitereTaetigkeitVisibleList");
            }
        }

        public IEnumerable<WeitereTaetigkeit> WeitereTaetigkeitVisibleList
        {
            get { return weitereTaetigkeitVisibleList; }
            set
            {
                if (weitereTaetigkeitVisibleList != value)
                {
                    weitereTaetigkeitVisibleList = value;
                    RaisePropertyChanged("WeitereTaetigkeitVisibleList");
                }
            }
        }

        /// <summary>
        /// Returns at most maxSize leading items of longList. Null input gives null. Any input that
        /// is not a List&lt;T&gt; at runtime also gives null, because only the result of the
        /// as-cast is ever returned. A negative maxSize, including the default -1, returns the list
        /// itself. When a copy is cut down, the source list is left untouched.
        /// </summary>
        public List<T> ShortenList<T>(IEnumerable<T> longList, int maxSize = -1)
        {
            if (longList == null)
                return null;
            // A lazy LINQ query or an array fails this cast and ends in the null return below.
            var list = longList as List<T>;

            if (maxSize > -1 && list != null)
            {
                // Returns the original instance, not a copy: 4 items with maxSize 10 give back the
                // same list object.
                if (maxSize > list.Count)
                    return list;

                // Reached when maxSize is at most the count. For example, 10 items with maxSize 3
                // copies all 10, and RemoveRange(3, 7) leaves items 0 to 2. A maxSize equal to the
                // count yields an unshortened copy; 0 yields an empty one.
                var partList = new List<T>(list);

                if (maxSize > -1 && maxSize < partList.Count)
                    partList.RemoveRange(maxSize, partList.Count - maxSize);

                return partList;
            }
            
            // Either null for non-List input or the original list when maxSize is negative.
            return list;
        }

        /// <summary>
        /// Nothing in this class applies this limit; it only takes effect when a caller assigns it
        /// to a VisibleItems property.
        /// </summary>
        public int MaxShowItems { get; private set; }

        /// <summary>
        /// Set and read only from outside; nothing here changes it or announces it.
        /// </summary>
        public bool DetailsLoaded { get; set; }

        /// <summary>
        /// Delegates entirely to the view, so any wait state lives there rather than in this view
        /// model.
        /// </summary>
        public void StartStopWait()
        {
            ViewCore.StartStopWait();
        }

        /// <summary>
        /// The closeExpander argument defaults to false, which is what the IsTimeline and
        /// TimelineVisibleList setters rely on.
        /// </summary>
        public void UpdateView(bool closeExpander = false)
        {
            ViewCore.UpdateView(closeExpander);
        }
    }
}
