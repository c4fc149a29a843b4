/*
 * Dialog state for browsing Rechtsnorm texts: the selected text, its linked Verstoesse, reference
 * lists in both directions, Rechtsfolge entries, search text, hit count and a history of recently
 * selected texts. Choosing a new SelectedRechtsnormText refreshes IsBemerkungSet and moves that
 * text to the front of Verlauf unless DisableAddToVerlauf is set. IsBemerkungSet and
 * AnyVerweisWithSanktion are derived, and they get their notifications from the setters they
 * depend on or from UpdateIsBemerkungSet. ShowDialog hands control to the view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.Applications.Views.Rechtsnormen;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Applications.Services;
using System.Windows.Input;
using System;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewModels.Rechtsnormen
{
    public class RechtsnormenViewerViewModel : ViewModel<IRechtsnormenViewerView>
    {
        private const int MAX_VERLAUF_ITEMS = 20;

        private RechtsnormText selectedRechtsnormText;
        private List<RechtsnormTextVerstoss> linkedVerstoesse;
        private string searchText;
        private List<RechtsnormTextVerweis> verweisAufListe;
        private List<RechtsnormTextVerweis> verweisVonListe;
        private List<RechtsnormTextVerweis> rechtsfolgeListe;
        private ObservableCollection<RechtsnormText> verlauf;
        private string anzTreffer;

		public RechtsnormenViewerViewModel(IRechtsnormenViewerView view)
			: base(view)
		{
            verlauf = new ObservableCollection<RechtsnormText>();
        }

        public RechtsnormText SelectedRechtsnormText
        {
            get { return selectedRechtsnormText; }
            set
            {
                if (selectedRechtsnormText != value)
                {
                    selectedRechtsnormText = value;
                    RaisePropertyChanged("SelectedRechtsnormText");
                    RaisePropertyChanged("IsBemerkungSet");
                    // This runs only when the reference changes, so re-selecting the current text
                    // does not reorder the history.
                    AddToVerlauf(selectedRechtsnormText);
                }
            }
        }

        public bool IsBemerkungSet
        {
            get { return selectedRechtsnormText != null && !string.IsNullOrEmpty(selectedRechtsnormText.FavoritBemerkung); }
        }
        /// <summary>
        /// Needed because changing FavoritBemerkung on the already selected object does not pass
        /// through the setter; call it after editing that note.
        /// </summary>
        public void UpdateIsBemerkungSet()
        {
            RaisePropertyChanged("IsBemerkungSet");
        }

		public List<RechtsnormTextVerstoss> LinkedVerstoesse
		{
			get { return linkedVerstoesse; }
			set
			{
				if (linkedVerstoesse != value)
				{
					linkedVerstoesse = value;
					RaisePropertyChanged("LinkedVerstoesse");
				}
			}
		}

        public string SearchText
        {
            get { return searchText; }
            set
            {
                if (searchText != value)
                {
                    searchText = value;
                    RaisePropertyChanged("SearchText");
                }
            }
        }

        public List<RechtsnormTextVerweis> VerweisAufListe
        {
            get { return verweisAufListe; }
            set
            {
                if (verweisAufListe != value)
                {
                    verweisAufListe = value;
                    RaisePropertyChanged("VerweisAufListe");
                }
            }
        }

        public List<RechtsnormTextVerweis> VerweisVonListe
        {
            get { return verweisVonListe; }
            set
            {
                if (verweisVonListe != value)
                {
                    verweisVonListe = value;
                    RaisePropertyChanged("VerweisVonListe");
                }
            }
        }

        public List<RechtsnormTextVerweis> RechtsfolgeListe
        {
            get { return rechtsfolgeListe; }
            set
            {
                if (rechtsfolgeListe != value)
                {
                    rechtsfolgeListe = value;
                    RaisePropertyChanged("RechtsfolgeListe");
                    // AnyVerweisWithSanktion is computed from this list, so it is announced
                    // together with it.
                    RaisePropertyChanged("AnyVerweisWithSanktion");
                }
            }
        }

        public ObservableCollection<RechtsnormText> Verlauf
        {
            get { return verlauf; }
            set
            {
                if (verlauf != value)
                {
                    verlauf = value;
                    RaisePropertyChanged("Verlauf");
                }
            }
        }

        public string AnzTreffer
        {
            get { return anzTreffer; }
            set
            {
                if (anzTreffer != value)
                {
                    anzTreffer = value;
                    RaisePropertyChanged("AnzTreffer");
                }
            }
        }

        /// <summary>
        /// Lets callers change the selection without recording it in Verlauf; it is checked on
        /// every AddToVerlauf call.
        /// </summary>
        public bool DisableAddToVerlauf { get; set; }

        /// <summary>
        /// Moves a text to the front of the history. Any entry with an equal Key is removed first,
        /// so each Key appears once; the text is then stamped with the current time, inserted at
        /// index 0, and the list is trimmed. Trace: with 19 entries and a new Key, insertion gives
        /// 20, which meets MAX_VERLAUF_ITEMS, so index 19 is removed and 19 remain.
        /// </summary>
        private void AddToVerlauf(RechtsnormText rechtsnormText)
        {
            if (!DisableAddToVerlauf && rechtsnormText != null)
            {
                RechtsnormText removeRt = verlauf.FirstOrDefault(rt => rt.Key.Equals(rechtsnormText.Key));
                if (removeRt != null)
                {
                    verlauf.Remove(removeRt);
                }
                // This changes the passed object itself, so UpdatedOn changes on the same instance
                // wherever else it is shown.
                rechtsnormText.UpdatedOn = DateTime.Now;
                verlauf.Insert(0, rechtsnormText);
                if (verlauf.Count >= MAX_VERLAUF_ITEMS)
                {
                    verlauf.RemoveAt(MAX_VERLAUF_ITEMS - 1);
                }
            }
        }

        /// <summary>
        /// False for a null or empty list, and true as soon as one entry has IsOwi set.
        /// </summary>
        public bool AnyVerweisWithSanktion
         {
            get
            {
                return rechtsfolgeListe != null
                    && rechtsfolgeListe.Any(vw => vw.IsOwi);
            }
        }

        /// <summary>
        /// Passes the optional catalog entry to the view unchanged; null is the default when none
        /// is given.
        /// </summary>
        public void ShowDialog(object owner, KontrollPunkteCatalogEntry filterKontrollPunkteCatalogEntry = null)
        {
            ViewCore.ShowDialog(owner, filterKontrollPunkteCatalogEntry);
        }
    }
}
