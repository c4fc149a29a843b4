/*
 * Holds the bindable state of the process navigator screen: the commands that start each process,
 * the counts of open, unfinished and transmitted items per category, visibility flags, branding
 * images and texts, a Betrieb search text, and a list of coloured messages. MEF creates it
 * together with its view, and the System.Waf ViewModel base keeps that view as ViewCore. The class
 * has no logic of its own: every value, including every command, is pushed in from outside through
 * the public setters. Each setter raises PropertyChanged only when the new value differs, so only
 * the bound elements whose values changed are updated. Its only outward call is
 * EnableHighContrast, which forwards to the view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Applications.ViewModels
{
    /// <summary>
    /// Exported to MEF under its own type, so other parts can import it; MEF builds it through the
    /// ImportingConstructor below.
    /// </summary>
    [Export]
    public class ProcessNavigatorViewModel : ViewModel<IProcessNavigatorView>
    {
        /// <summary>
        /// Backing field for Licensee; it is null until a caller assigns it.
        /// </summary>
        private string licensee;

        /// <summary>
        /// Backing fields for the navigator's commands. Nothing in this class creates them, so each
        /// stays null until a caller assigns the matching property.
        /// </summary>
        private ICommand startProcessDocumentActiviyForBuisnessCommand;
        private ICommand startProcessSelectProbenplanPositionCommand;
        private ICommand startProcessSelectNrkpProbenplanCommand;
        private ICommand startProcessSelectHygProbenplanCommand;
        private ICommand startProcessManageBetriebsBesuchCommand;
        private ICommand startProcessDocumentWeitereTaetigkeitCommand;
        private ICommand viewTransmittedProbenahmenCommand;
        private ICommand viewOpenProbenahmenCommand;
        private ICommand startProcessEditKontrolleCommand;
        private ICommand startProcessViewTransmittedKontrolleCommand;
        private ICommand startProcessEditRiskAssessmentCommand;
        private ICommand startProcessListTaetigkeitHistorieCommand;
        /// <summary>
        /// Neighbouring fields use the Historie command with the IsTaetigkeitHistorie flag, but the
        /// code does not link them: setting one never touches the other.
        /// </summary>
        private ICommand startProcessViewTransmittedRiskAssessmentCommand;

        /// <summary>
        /// Sample counters for three categories (base, Hyg and Nrkp), each split into transmitted,
        /// open and unfinished. The explicit zero equals the int default, so every counter here
        /// starts at zero until a caller pushes real numbers.
        /// </summary>
        private int transmittedProbenahmeCount = 0;
        private int transmittedHygProbenahmeCount;
        private int transmittedNrkpProbenahmeCount;
        private int openProbenahmeCount;
        private int openHygProbenahmeCount;
        private int openNrkpProbenahmeCount;
        private int unfinishedBaseProbenahmeCount;
        private int unfinishedHygProbenahmeCount;
        private int unfinishedNrkpProbenahmeCount;
        /// <summary>
        /// Switches the view binds to. This class never derives them from the counts, so for
        /// example IsNrkpProbenahmen stays false even when OpenNrkpProbenahmeCount is 5, unless
        /// someone sets it.
        /// </summary>
        private bool isNrkpProbenahmen;
        private bool isHygProbenahmen;
        private bool isTaetigkeitHistorie;
        /// <summary>
        /// The same open, unfinished and transmitted triple as for samples, here for Kontrollen
        /// and, below, for risk assessments.
        /// </summary>
        private int openKontrollenCount;
        private int unfinishedKontrollenCount;
        private int transmittedKontrollenCount;
        private int openRiskAssessmentsCount;
        private int unfinishedRiskAssessmentsCount;
        private int transmittedRiskAssessmentsCount;
        /// <summary>
        /// Backing fields of IsProbenahmen, IsKontrollen and IsRisikobeurteilungen. The field names
        /// are singular and the property names plural. Change notifications must use the property
        /// name, as the setters do, or bindings will not update.
        /// </summary>
        private bool isProbenahme;
        private bool isKontrolle;
        private bool isRisikobeurteilung;
        /// <summary>
        /// Flag and counters for the Weitere Taetigkeiten category. They follow the same pattern as
        /// the other categories and are equally independent of each other.
        /// </summary>
        private bool isWeitereTaetigkeitenActive;
        private int openWeitereTaetigkeitCount;
        private int unfinishedWeitereTaetigkeitCount;
        private int transmittedWeitereTaetigkeitCount;
        /// <summary>
        /// Command fields declared among the state fields; their properties sit in the Properties
        /// region rather than the Commands region.
        /// </summary>
        private ICommand startProcessEditWeitereTaetigkeitenCommand;
        private ICommand startProcessViewTransmittedWeitereTaetigkeitenCommand;
        private bool isTaetigkeit;
        /// <summary>
        /// Branding images held as WPF ImageSource. Their setters compare by reference, so
        /// assigning a different object with identical pixels still raises a change.
        /// </summary>
        private ImageSource logoImageLeft;
        private ImageSource homeScreenLogo;
        /// <summary>
        /// Two separate title lines. Each notifies on its own, so setting both raises two
        /// PropertyChanged events.
        /// </summary>
        private string logoTitleText1;
        private string logoTitleText2;
        /// <summary>
        /// Only the search text is stored here; this class never runs a search. Whatever is
        /// assigned to SearchBetriebeCommand does that.
        /// </summary>
        private string betriebSearchText;
        private ICommand searchBetriebeCommand;
        /// <summary>
        /// Messages as pairs of text and Brush, so each entry carries its own display colour.
        /// hasMeldungen is stored separately and is not recalculated when entries change.
        /// </summary>
        private ObservableCollection<Tuple<string, Brush>> meldungen;
        private bool hasMeldungen;

        /// <summary>
        /// Explicitly false at creation; it becomes true only through the CanStartProcesses setter.
        /// </summary>
        private bool canStartProcesses = false;
        /// <summary>
        /// Both Probenplan flags default to false and are set independently of the matching Nrkp
        /// and Hyg commands.
        /// </summary>
        private bool isNrkpProbenplanEnabled;
        private bool isHygProbenplanEnabled;

        /// <summary>
        /// MEF calls this constructor and supplies the exported IProcessNavigatorView. The base
        /// ViewModel keeps the view and exposes it as ViewCore, which EnableHighContrast uses.
        /// </summary>
        [ImportingConstructor]
        public ProcessNavigatorViewModel(IProcessNavigatorView view)
            : base(view)
        {
            // Created here so Meldungen is not null right after construction and callers can add
            // entries at once. Going through the property also raises PropertyChanged for
            // Meldungen.
            Meldungen = new ObservableCollection<Tuple<string, Brush>>();
        }

        #region Commands

        /// <summary>
        /// Settable so the owner can inject the command after construction; rebinding happens
        /// through the change notification.
        /// </summary>
        public ICommand StartProcessDocumentActiviyForBuisnessCommand
        {
            get { return startProcessDocumentActiviyForBuisnessCommand; }
            set
            {
                // ICommand is an interface, so != compares references. Reassigning the same
                // instance raises nothing, while a new instance always notifies, even if it
                // behaves identically.
                if (startProcessDocumentActiviyForBuisnessCommand != value)
                {
                    startProcessDocumentActiviyForBuisnessCommand = value;
                    // The string must match the property name exactly. It is not checked at
                    // compile time, so a typo here would leave bindings silently stale.
                    RaisePropertyChanged("StartProcessDocumentActiviyForBuisnessCommand");
                }
            }
        }

        public ICommand StartProcessSelectProbenplanPositionCommand
        {
            get { return startProcessSelectProbenplanPositionCommand; }
            set
            {
                if (startProcessSelectProbenplanPositionCommand != value)
                {
                    startProcessSelectProbenplanPositionCommand = value;
                    RaisePropertyChanged("StartProcessSelectProbenplanPositionCommand");
                }
            }
        }

        /// <summary>
        /// The command is kept apart from IsNrkpProbenplanEnabled further below: assigning it does
        /// not change that flag, and clearing the flag does not remove the command.
        /// </summary>
        public ICommand StartProcessSelectNrkpProbenplanCommand
        {
            get { return startProcessSelectNrkpProbenplanCommand; }
            set 
            {
                if (startProcessSelectNrkpProbenplanCommand != value)
                {
                    startProcessSelectNrkpProbenplanCommand = value;
                    RaisePropertyChanged("StartProcessSelectNrkpProbenplanCommand");
                }
            }
        }

        /// <summary>
        /// Same arrangement as the Nrkp variant, paired by name only with IsHygProbenplanEnabled.
        /// </summary>
        public ICommand StartProcessSelectHygProbenplanCommand
        {
            get { return startProcessSelectHygProbenplanCommand; }
            set 
            {
                if (startProcessSelectHygProbenplanCommand != value)
                {
                    startProcessSelectHygProbenplanCommand = value;
                    RaisePropertyChanged("StartProcessSelectHygProbenplanCommand");
                }
            }
        }

        public ICommand StartProcessManageBetriebsBesuchCommand
        {
            get { return startProcessManageBetriebsBesuchCommand; }
            set
            {
                if (startProcessManageBetriebsBesuchCommand != value)
                {
                    startProcessManageBetriebsBesuchCommand = value;
                    RaisePropertyChanged("StartProcessManageBetriebsBesuchCommand");
                }
            }
        }

        public ICommand StartProcessDocumentWeitereTaetigkeitCommand
        {
            get { return startProcessDocumentWeitereTaetigkeitCommand; }
            set
            {
                if (startProcessDocumentWeitereTaetigkeitCommand != value)
                {
                    startProcessDocumentWeitereTaetigkeitCommand = value;
                    RaisePropertyChanged("StartProcessDocumentWeitereTaetigkeitCommand");
                }
            }
        }

        /// <summary>
        /// Command for the transmitted-samples view. Its count properties are separate, so a
        /// command can be present while TransmittedProbenahmeCount is zero.
        /// </summary>
        public ICommand ViewTransmittedProbenahmenCommand
        {
            get { return viewTransmittedProbenahmenCommand; }
            set
            {
                if (viewTransmittedProbenahmenCommand != value)
                {
                    viewTransmittedProbenahmenCommand = value;
                    RaisePropertyChanged("ViewTransmittedProbenahmenCommand");
                }
            }
        }

        /// <summary>
        /// Counterpart for open samples. It is assigned independently of OpenProbenahmeCount and
        /// the Hyg and Nrkp open counts.
        /// </summary>
        public ICommand ViewOpenProbenahmenCommand
        {
            get { return viewOpenProbenahmenCommand; }
            set
            {
                if (viewOpenProbenahmenCommand != value)
                {
                    viewOpenProbenahmenCommand = value;
                    RaisePropertyChanged("ViewOpenProbenahmenCommand");
                }
            }
        }

        /// <summary>
        /// The this. qualifier used from here on calls the same base RaisePropertyChanged as the
        /// unqualified calls above; behaviour is identical.
        /// </summary>
        public ICommand StartProcessEditKontrolleCommand
        {
            get
            {
                return startProcessEditKontrolleCommand;
            }
            set
            {
                if (startProcessEditKontrolleCommand != value)
                {
                    startProcessEditKontrolleCommand = value;
                    this.RaisePropertyChanged("StartProcessEditKontrolleCommand");
                }
            }
        }

        public ICommand StartProcessViewTransmittedKontrolleCommand
        {
            get
            {
                return startProcessViewTransmittedKontrolleCommand;
            }
            set
            {
                if (startProcessViewTransmittedKontrolleCommand != value)
                {
                    startProcessViewTransmittedKontrolleCommand = value;
                    this.RaisePropertyChanged("StartProcessViewTransmittedKontrolleCommand");
                }
            }
        }

        public ICommand StartProcessEditRiskAssessmentCommand
        {
            get
            {
                return startProcessEditRiskAssessmentCommand;
            }
            set
            {
                if (startProcessEditRiskAssessmentCommand != value)
                {
                    startProcessEditRiskAssessmentCommand = value;
                    this.RaisePropertyChanged("StartProcessEditRiskAssessmentCommand");
                }
            }
        }

        /// <summary>
        /// The Historie command is exposed for binding like the others but is unrelated in code to
        /// the IsTaetigkeitHistorie flag.
        /// </summary>
        public ICommand StartProcessListTaetigkeitHistorieCommand
        {
            get { return startProcessListTaetigkeitHistorieCommand; }
            // Unlike its neighbours, this setter uses the base class SetProperty helper. The
            // helper stores the value and raises the notification only when it differs, taking the
            // property name from the caller instead of a string.
            set { SetProperty(ref startProcessListTaetigkeitHistorieCommand, value); }
        }

        public ICommand StartProcessViewTransmittedRiskAssessmentCommand
        {
            get
            {
                return startProcessViewTransmittedRiskAssessmentCommand;
            }
            set
            {
                if (startProcessViewTransmittedRiskAssessmentCommand != value)
                {
                    startProcessViewTransmittedRiskAssessmentCommand = value;
                    this.RaisePropertyChanged("StartProcessViewTransmittedRiskAssessmentCommand");
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The counters are plain ints with no range check, so a negative value is stored and shown
        /// as given. An equal value raises nothing, so pushing the same count repeatedly triggers
        /// no updates.
        /// </summary>
        public int TransmittedProbenahmeCount
        {
            get
            {
                return transmittedProbenahmeCount;
            }
            set
            {
                if (transmittedProbenahmeCount != value)
                {
                    transmittedProbenahmeCount = value;
                    this.RaisePropertyChanged("TransmittedProbenahmeCount");
                }
            }
        }
        /// <summary>
        /// The base, Hyg and Nrkp counts are independent. TransmittedProbenahmeCount is not their
        /// sum: setting Hyg to 3 and Nrkp to 2 leaves it at whatever was last assigned.
        /// </summary>
        public int TransmittedHygProbenahmeCount
        {
            get
            {
                return transmittedHygProbenahmeCount;
            }
            set
            {
                if (transmittedHygProbenahmeCount != value)
                {
                    transmittedHygProbenahmeCount = value;
                    this.RaisePropertyChanged("TransmittedHygProbenahmeCount");
                }
            }
        }
        public int TransmittedNrkpProbenahmeCount
        {
            get
            {
                return transmittedNrkpProbenahmeCount;
            }
            set
            {
                if (transmittedNrkpProbenahmeCount != value)
                {
                    transmittedNrkpProbenahmeCount = value;
                    this.RaisePropertyChanged("TransmittedNrkpProbenahmeCount");
                }
            }
        }
        /// <summary>
        /// Open counts follow the same rule. OpenProbenahmeCount is stored as given and never
        /// recomputed from OpenHygProbenahmeCount or OpenNrkpProbenahmeCount.
        /// </summary>
        public int OpenProbenahmeCount
        {
            get
            {
                return openProbenahmeCount;
            }
            set
            {
                if (openProbenahmeCount != value)
                {
                    openProbenahmeCount = value;
                    this.RaisePropertyChanged("OpenProbenahmeCount");
                }
            }
        }
        public int OpenHygProbenahmeCount
        {
            get
            {
                return openHygProbenahmeCount;
            }
            set
            {
                if (openHygProbenahmeCount != value)
                {
                    openHygProbenahmeCount = value;
                    this.RaisePropertyChanged("OpenHygProbenahmeCount");
                }
            }
        }
        public int OpenNrkpProbenahmeCount
        {
            get
            {
                return openNrkpProbenahmeCount;
            }
            set
            {
                if (openNrkpProbenahmeCount != value)
                {
                    openNrkpProbenahmeCount = value;
                    this.RaisePropertyChanged("OpenNrkpProbenahmeCount");
                }
            }
        }
        /// <summary>
        /// Named UnfinishedBase, while the open and transmitted counterparts carry no Base prefix;
        /// bindings must use this exact name.
        /// </summary>
        public int UnfinishedBaseProbenahmeCount
        {
            get
            {
                return unfinishedBaseProbenahmeCount;
            }
            set
            {
                if (unfinishedBaseProbenahmeCount != value)
                {
                    unfinishedBaseProbenahmeCount = value;
                    this.RaisePropertyChanged("UnfinishedBaseProbenahmeCount");
                }
            }
        }
        public int UnfinishedHygProbenahmeCount
        {
            get
            {
                return unfinishedHygProbenahmeCount;
            }
            set
            {
                if (unfinishedHygProbenahmeCount != value)
                {
                    unfinishedHygProbenahmeCount = value;
                    this.RaisePropertyChanged("UnfinishedHygProbenahmeCount");
                }
            }
        }
        public int UnfinishedNrkpProbenahmeCount
        {
            get
            {
                return unfinishedNrkpProbenahmeCount;
            }
            set
            {
                if (unfinishedNrkpProbenahmeCount != value)
                {
                    unfinishedNrkpProbenahmeCount = value;
                    this.RaisePropertyChanged("UnfinishedNrkpProbenahmeCount");
                }
            }
        }
        /// <summary>
        /// Set by the owner, not derived from the Nrkp counts or IsNrkpProbenplanEnabled; each of
        /// these may differ from the others.
        /// </summary>
        public bool IsNrkpProbenahmen
        {
            get { return isNrkpProbenahmen; }
            set
            {
                if (isNrkpProbenahmen != value)
                {
                    isNrkpProbenahmen = value;
                    this.RaisePropertyChanged("IsNrkpProbenahmen");
                }
            }
        }
        public bool IsHygProbenahmen
        {
            get { return isHygProbenahmen; }
            set
            {
                if (isHygProbenahmen != value)
                {
                    isHygProbenahmen = value;
                    this.RaisePropertyChanged("IsHygProbenahmen");
                }
            }
        }
        /// <summary>
        /// Changing this flag does not assign or clear StartProcessListTaetigkeitHistorieCommand; a
        /// caller must keep the two consistent.
        /// </summary>
        public bool IsTaetigkeitHistorie
        {
            get { return isTaetigkeitHistorie; }
            set
            {
                if (isTaetigkeitHistorie != value)
                {
                    isTaetigkeitHistorie = value;
                    this.RaisePropertyChanged("IsTaetigkeitHistorie");
                }
            }
        }

        /// <summary>
        /// Kontrollen counters hold exactly what was last assigned; unfinished plus transmitted is
        /// not checked against open.
        /// </summary>
        public int OpenKontrollenCount
        {
            get
            {
                return openKontrollenCount;
            }
            set
            {
                if (openKontrollenCount != value)
                {
                    openKontrollenCount = value;
                    this.RaisePropertyChanged("OpenKontrollenCount");
                }
            }
        }

        public int UnfinishedKontrollenCount
        {
            get
            {
                return unfinishedKontrollenCount;
            }
            set
            {
                if (unfinishedKontrollenCount != value)
                {
                    unfinishedKontrollenCount = value;
                    this.RaisePropertyChanged("UnfinishedKontrollenCount");
                }
            }
        }

        public int TransmittedKontrollenCount
        {
            get
            {
                return transmittedKontrollenCount;
            }
            set
            {
                if (transmittedKontrollenCount != value)
                {
                    transmittedKontrollenCount = value;
                    this.RaisePropertyChanged("TransmittedKontrollenCount");
                }
            }
        }

        /// <summary>
        /// Risk assessment counters follow the same compare-and-notify pattern with no cross-checks
        /// among the three.
        /// </summary>
        public int OpenRiskAssessmentsCount
        {
            get
            {
                return openRiskAssessmentsCount;
            }
            set
            {
                if (openRiskAssessmentsCount != value)
                {
                    openRiskAssessmentsCount = value;
                    this.RaisePropertyChanged("OpenRiskAssessmentsCount");
                }
            }
        }

        public int UnfinishedRiskAssessmentsCount
        {
            get
            {
                return unfinishedRiskAssessmentsCount;
            }
            set
            {
                if (unfinishedRiskAssessmentsCount != value)
                {
                    unfinishedRiskAssessmentsCount = value;
                    this.RaisePropertyChanged("UnfinishedRiskAssessmentsCount");
                }
            }
        }

        public int TransmittedRiskAssessmentsCount
        {
            get
            {
                return transmittedRiskAssessmentsCount;
            }
            set
            {
                if (transmittedRiskAssessmentsCount != value)
                {
                    transmittedRiskAssessmentsCount = value;
                    this.RaisePropertyChanged("TransmittedRiskAssessmentsCount");
                }
            }
        }

        /// <summary>
        /// Exposed as IsProbenahmen over the field isProbenahme; the notification string uses the
        /// property name, which is what bindings resolve.
        /// </summary>
        public bool IsProbenahmen
        {
            get { return isProbenahme; }
            set 
            {
                if (isProbenahme != value) 
                {
                    isProbenahme = value;
                    this.RaisePropertyChanged("IsProbenahmen");
                }
            }
        }

        /// <summary>
        /// Likewise plural property over the singular field isKontrolle.
        /// </summary>
        public bool IsKontrollen
        {
            get { return isKontrolle; }
            set 
            {
                if (isKontrolle != value)
                {
                    isKontrolle = value;
                    this.RaisePropertyChanged("IsKontrollen");
                }
            }
        }

        public bool IsRisikobeurteilungen
        {
            get { return isRisikobeurteilung; }
            set 
            {
                if (isRisikobeurteilung != value) 
                {
                    isRisikobeurteilung = value;
                    this.RaisePropertyChanged("IsRisikobeurteilungen");
                }
            }
        }

        /// <summary>
        /// The only flag with an Active suffix; IsTaetigkeit further below is a separate value, and
        /// setting one leaves the other unchanged.
        /// </summary>
        public bool IsWeitereTaetigkeitenActive
        {
            get { return isWeitereTaetigkeitenActive; }
            set 
            {
                if (isWeitereTaetigkeitenActive != value) 
                {
                    isWeitereTaetigkeitenActive = value;
                    this.RaisePropertyChanged("IsWeitereTaetigkeitenActive");
                }
            }
        }

        /// <summary>
        /// Weitere Taetigkeit counters, stored and notified exactly like the Kontrollen and risk
        /// assessment ones.
        /// </summary>
        public int OpenWeitereTaetigkeitCount
        {
            get
            {
                return openWeitereTaetigkeitCount;
            }
            set
            {
                if (openWeitereTaetigkeitCount != value)
                {
                    openWeitereTaetigkeitCount = value;
                    this.RaisePropertyChanged("OpenWeitereTaetigkeitCount");
                }
            }
        }

        public int UnfinishedWeitereTaetigkeitCount
        {
            get
            {
                return unfinishedWeitereTaetigkeitCount;
            }
            set
            {
                if (unfinishedWeitereTaetigkeitCount != value)
                {
                    unfinishedWeitereTaetigkeitCount = value;
                    this.RaisePropertyChanged("UnfinishedWeitereTaetigkeitCount");
                }
            }
        }

        public int TransmittedWeitereTaetigkeitCount
        {
            get
            {
                return transmittedWeitereTaetigkeitCount;
            }
            set
            {
                if (transmittedWeitereTaetigkeitCount != value)
                {
                    transmittedWeitereTaetigkeitCount = value;
                    this.RaisePropertyChanged("TransmittedWeitereTaetigkeitCount");
                }
            }
        }

        /// <summary>
        /// These command properties sit in the Properties region but behave like the ones in the
        /// Commands region: null until assigned, with a reference comparison on set.
        /// </summary>
        public ICommand StartProcessEditWeitereTaetigkeitenCommand
        {
            get { return startProcessEditWeitereTaetigkeitenCommand; }
            set
            {
                if (startProcessEditWeitereTaetigkeitenCommand != value)
                {
                    startProcessEditWeitereTaetigkeitenCommand = value;
                    this.RaisePropertyChanged("StartProcessEditWeitereTaetigkeitenCommand");
                }
            }
        }

        public ICommand StartProcessViewTransmittedWeitereTaetigkeitenCommand
        {
            get { return startProcessViewTransmittedWeitereTaetigkeitenCommand; }
            set
            {
                if (startProcessViewTransmittedWeitereTaetigkeitenCommand != value)
                {
                    startProcessViewTransmittedWeitereTaetigkeitenCommand = value;
                    this.RaisePropertyChanged("StartProcessViewTransmittedWeitereTaetigkeitenCommand");
                }
            }
        }

        /// <summary>
        /// String != compares contents, so assigning a new string with the same text raises
        /// nothing, while null differs from any text.
        /// </summary>
        public string Licensee
        {
            get { return licensee; }
            set
            {
                if (licensee != value)
                {
                    licensee = value;
                    this.RaisePropertyChanged("Licensee");
                }
            }
        }

        /// <summary>
        /// Independent of IsTaetigkeitHistorie and IsWeitereTaetigkeitenActive; none of the three
        /// is derived from another.
        /// </summary>
        public bool IsTaetigkeit
        {
            get { return isTaetigkeit; }
            set
            {
                if (isTaetigkeit != value)
                {
                    isTaetigkeit = value;
                    this.RaisePropertyChanged("IsTaetigkeit");
                }
            }
        }

        /// <summary>
        /// Reference comparison: the same ImageSource instance assigned again raises no change,
        /// even if it was modified in between.
        /// </summary>
        public ImageSource LogoImageLeft
        {
            get
            {
                return logoImageLeft;
            }
            set
            {
                if (logoImageLeft != value)
                {
                    logoImageLeft = value;
                    this.RaisePropertyChanged("LogoImageLeft");
                }
            }
        }

        /// <summary>
        /// A second image, separate from LogoImageLeft; each is set and notified on its own.
        /// </summary>
        public ImageSource HomeScreenLogo
        {
            get
            {
                return homeScreenLogo;
            }
            set
            {
                if (homeScreenLogo != value)
                {
                    homeScreenLogo = value;
                    this.RaisePropertyChanged("HomeScreenLogo");
                }
            }
        }

        /// <summary>
        /// Compared by content like every string property here, so re-assigning identical text
        /// causes no update.
        /// </summary>
        public string LogoTitleText1
        {
            get { return logoTitleText1; }
            set
            {
                if (logoTitleText1 != value)
                {
                    logoTitleText1 = value;
                    this.RaisePropertyChanged("LogoTitleText1");
                }
            }
        }

        public string LogoTitleText2
        {
            get { return logoTitleText2; }
            set
            {
                if (logoTitleText2 != value)
                {
                    logoTitleText2 = value;
                    this.RaisePropertyChanged("LogoTitleText2");
                }
            }
        }

        /// <summary>
        /// The setter only stores the text and notifies; no search runs from here.
        /// </summary>
        public string BetriebSearchText
        {
            get { return betriebSearchText; }
            set
            {
                if (betriebSearchText != value)
                {
                    betriebSearchText = value;
                    this.RaisePropertyChanged("BetriebSearchText");
                }
            }
        }

        /// <summary>
        /// Assigned from outside like every other command; while it is null, the search has no
        /// action behind it.
        /// </summary>
        public ICommand SearchBetriebeCommand
        {
            get
            {
                return this.searchBetriebeCommand;
            }
            set
            {
                if (this.searchBetriebeCommand != value)
                {
                    this.searchBetriebeCommand = value;
                    this.RaisePropertyChanged("SearchBetriebeCommand");
                }
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings to re-attach to the new instance, while
        /// adding or removing entries is reported by the ObservableCollection itself. Assigning
        /// null is accepted and stored.
        /// </summary>
        public ObservableCollection<Tuple<string, Brush>> Meldungen
        {
            get { return meldungen; }
            set
            {
                if (meldungen != value)
                {
                    meldungen = value;
                    this.RaisePropertyChanged("Meldungen");
                }
            }
        }

        /// <summary>
        /// Not computed from Meldungen. After two messages are added it stays false until set to
        /// true, so callers must update both properties together.
        /// </summary>
        public bool HasMeldungen
        {
            get { return hasMeldungen; }
            set
            {
                if (hasMeldungen != value)
                {
                    hasMeldungen = value;
                    this.RaisePropertyChanged("HasMeldungen");
                }
            }
        }

        /// <summary>
        /// A single gate flag with no link to the individual commands; assigning a command does not
        /// change it.
        /// </summary>
        public bool CanStartProcesses
        {
            get { return canStartProcesses; }
            set
            {
                if (canStartProcesses != value)
                {
                    canStartProcesses = value;
                    this.RaisePropertyChanged("CanStartProcesses");
                }
            }
        }

        /// <summary>
        /// Settable only from outside, with no check against
        /// StartProcessSelectNrkpProbenplanCommand being present.
        /// </summary>
        public bool IsNrkpProbenplanEnabled
        {
            get 
            { 
                return isNrkpProbenplanEnabled; 
            }
            set
            {
                if (isNrkpProbenplanEnabled != value)
                {
                    isNrkpProbenplanEnabled = value;
                    this.RaisePropertyChanged("IsNrkpProbenplanEnabled");
                }
            }
        }

        /// <summary>
        /// Mirrors IsNrkpProbenplanEnabled for the Hyg Probenplan; the two flags are set
        /// separately.
        /// </summary>
        public bool IsHygProbenplanEnabled
        {
            get
            {
                return isHygProbenplanEnabled;
            }
            set
            {
                if (isHygProbenplanEnabled != value)
                {
                    isHygProbenplanEnabled = value;
                    this.RaisePropertyChanged("IsHygProbenplanEnabled");
                }
            }
        }

        #endregion

        /// <summary>
        /// Forwards straight to the view. The view model keeps no record of the setting, so a
        /// caller that needs the current mode must track it itself.
        /// </summary>
        public void EnableHighContrast(bool enable)
        {
            ViewCore.EnableHighContrast(enable);
        }
    }
}
