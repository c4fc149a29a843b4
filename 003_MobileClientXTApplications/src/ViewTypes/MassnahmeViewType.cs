/*
 * Holds the editable fields of one Massnahme for data binding, and each setter stores the value
 * and raises PropertyChanged only on a real change. The one cross-property rule is that assigning
 * a catalog entry shows the personnel selection, and clearing the entry hides it again. The
 * constructor starts with an empty MassnahmeZuordnung list, the dropdown open and IsAnzeigeReport
 * set.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewTypes
{
    public class MassnahmeViewType : INotifyPropertyChanged
    {
        private bool isDropdownOpen;
        /// <summary>
        /// Notification is raised only when the whole list is replaced through the setter; adding
        /// or removing items is reported by the ObservableCollection itself.
        /// </summary>
        private ObservableCollection<MassnahmeZuordnungViewType> massnahmeZuordnungList;
        private string owiKennzeichen;
        private string bemerkung;
        private bool isAnzeigeReport;
        /// <summary>
        /// Nullable, so an empty value stays distinct from 0; the lifted != treats two nulls as
        /// equal, so assigning null over null raises nothing.
        /// </summary>
        private double? verwarnGeld;
        private bool isVerwarnGeldBezahlt;
        private string belegNummer;
        /// <summary>
        /// Starts hidden until a catalog entry is assigned.
        /// </summary>
        private bool isPersonalVisible= false;

        private MassnahmenCatalogEntry massnahmenCatalogEntry;
        private BetriebsPersonal selectedBetriebsPersonal;
        private MassnahmeStatusCatalogEntry selectedMassnahmeStatus;

        public MassnahmeViewType()
        {
            MassnahmeZuordnungList = new ObservableCollection<MassnahmeZuordnungViewType>();
            // Both fields bypass their setters, so no notification is raised for these defaults
            // during construction.
            isDropdownOpen = true;
            isAnzeigeReport = true;
        }

        public bool IsDropdownOpen
        {
            get { return isDropdownOpen; }
            set
            {
                if (isDropdownOpen != value)
                {
                    isDropdownOpen = value;
                    RaisePropertyChanged("IsDropdownOpen");
                }
            }
        }

        public ObservableCollection<MassnahmeZuordnungViewType> MassnahmeZuordnungList
        {
            get { return massnahmeZuordnungList; }
            set
            {
                if (massnahmeZuordnungList != value)
                {
                    massnahmeZuordnungList = value;
                    RaisePropertyChanged("MassnahmeZuordnungList");
                }
            }
        }

        public string OwiKennzeichen
        {
            get { return owiKennzeichen; }
            set
            {
                if (owiKennzeichen != value)
                {
                    owiKennzeichen = value;
                    RaisePropertyChanged("OwiKennzeichen");
                }
            }
        }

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

        public bool IsAnzeigeReport
        {
            get { return isAnzeigeReport; }
            set
            {
                if (isAnzeigeReport != value)
                {
                    isAnzeigeReport = value;
                    RaisePropertyChanged("IsAnzeigeReport");
                }
            }
        }

        public double? VerwarnGeld
        {
            get { return verwarnGeld; }
            set
            {
                if (verwarnGeld != value)
                {
                    verwarnGeld = value;
                    RaisePropertyChanged("VerwarnGeld");
                }
            }
        }

        public bool IsVerwarnGeldBezahlt
        {
            get { return isVerwarnGeldBezahlt; }
            set
            {
                if (isVerwarnGeldBezahlt != value)
                {
                    isVerwarnGeldBezahlt = value;
                    RaisePropertyChanged("IsVerwarnGeldBezahlt");
                }
            }
        }

        public string BelegNummer
        {
            get { return belegNummer; }
            set
            {
                if (belegNummer != value)
                {
                    belegNummer = value;
                    RaisePropertyChanged("BelegNummer");
                }
            }
        }

        public bool IsPersonalVisible
        {
            get { return isPersonalVisible; }
            set
            {
                if (isPersonalVisible != value)
                {
                    isPersonalVisible = value;
                    RaisePropertyChanged("IsPersonalVisible");
                }
            }
        }

        public MassnahmenCatalogEntry MassnahmenCatalogEntry
        {
            get { return massnahmenCatalogEntry; }
            set
            {
                if (massnahmenCatalogEntry != value)
                {
                    massnahmenCatalogEntry = value;
                    RaisePropertyChanged("MassnahmenCatalogEntry");
                    // Recomputed only when the entry actually changes: a non-null entry shows the
                    // personnel field and null hides it. Because IsPersonalVisible can also be set
                    // directly, reassigning the same entry afterwards does not restore the
                    // computed value.
                    IsPersonalVisible = massnahmenCatalogEntry == null ? false : true;
                }
            }
        }

        public BetriebsPersonal SelectedBetriebsPersonal
        {
            get { return selectedBetriebsPersonal; }
            set
            {
                // The comparison uses !=, so reassigning the same instance raises nothing.
                if (selectedBetriebsPersonal != value)
                {
                    selectedBetriebsPersonal = value;
                    RaisePropertyChanged("SelectedBetriebsPersonal");
                }
            }
        }

        public MassnahmeStatusCatalogEntry SelectedMassnahmeStatus
        {
            get { return selectedMassnahmeStatus; }
            set
            {
                if (selectedMassnahmeStatus != value)
                {
                    selectedMassnahmeStatus = value;
                    RaisePropertyChanged("SelectedMassnahmeStatus");
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler detached between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged
    }
}
