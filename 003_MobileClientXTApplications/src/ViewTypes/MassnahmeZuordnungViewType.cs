/*
 * Pairs a Massnahme catalog entry with one Verstoss chosen from a list of offered ones, for data
 * binding. Choosing a different Verstoss raises PropertyChanged and then calls the
 * UpdateVerstossForMassnahme callback. The offered list starts empty and is replaced as a whole
 * through its setter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewTypes
{
    public class MassnahmeZuordnungViewType : INotifyPropertyChanged
    {
        private MassnahmenCatalogEntry massnahmenCatalogEntry;

        private VerstossForMassnahmeViewType verstossForMassnahme;

        private ObservableCollection<VerstossForMassnahmeViewType> availableVerstossList;

        public MassnahmeZuordnungViewType()
        {
            // Starts empty, so bindings see a list rather than null unless null is assigned later.
            availableVerstossList = new ObservableCollection<VerstossForMassnahmeViewType>();
        }

        /// <summary>
        /// An optional callback that is skipped when it is null or when the same Verstoss is
        /// assigned again.
        /// </summary>
        public Action UpdateVerstossForMassnahme { get; set; }

        public MassnahmenCatalogEntry MassnahmenCatalogEntry
        {
            get { return massnahmenCatalogEntry; }
            set
            {
                if (massnahmenCatalogEntry != value)
                {
                    massnahmenCatalogEntry = value;
                    RaisePropertyChanged("MassnahmenCatalogEntry");
                }
            }
        }

        public VerstossForMassnahmeViewType VerstossForMassnahme
        {
            get { return verstossForMassnahme; }
            set
            {
                if (verstossForMassnahme != value)
                {
                    verstossForMassnahme = value;
                    RaisePropertyChanged("VerstossForMassnahme");

                    // Runs after the change notification, so listeners already see the new value
                    // when the callback executes.
                    if (UpdateVerstossForMassnahme != null)
                    {
                        UpdateVerstossForMassnahme();
                    }
                }
            }
        }

        /// <summary>
        /// Enthält eine Auswahlmöglichkeit für die sich anbietenden Verstößte
        /// </summary>
        public ObservableCollection<VerstossForMassnahmeViewType> AvailableVerstossList
        {
            get { return availableVerstossList; }
            set
            {
                if (availableVerstossList != value)
                {
                    availableVerstossList = value;
                    RaisePropertyChanged("AvailableVerstossList");
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // A local copy of the delegate guards against a handler being removed between the null
            // check and the call.
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged
    }
}
