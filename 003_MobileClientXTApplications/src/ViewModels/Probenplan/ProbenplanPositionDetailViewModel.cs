/*
 * Holds the state for a screen that shows one sample-plan position, its product types and an open
 * amount, plus back, abort and next commands. Setting the selected position also sets four type
 * flags by type tests and raises a notification for each. The flags have no notification of their
 * own, so the view sees their changes only through that setter.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MobileClientXT.Applications.Views.Probenplan;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.ViewModels.Probenplan
{
    public class ProbenplanPositionDetailViewModel : System.Waf.Applications.ViewModel<IProbenplanPositionDetailView>
    {
        private ICommand backCommand;
        /// <summary>
        /// Backs the property AbortProcessCommand, even though the field name differs.
        /// </summary>
        private ICommand abortCommand;
        private ICommand nextCommand;
        private ProbenplanPositionBase selectedProbenplanPosition;
        /// <summary>
        /// Each entry pairs a catalog product type with a bool flag supplied by the caller.
        /// </summary>
        private IEnumerable<System.Tuple<ProduktartenCatalogEntry, bool>> produktarten;
        private int amountOpen;

        public ProbenplanPositionDetailViewModel(IProbenplanPositionDetailView view) : base(view)
        {
        }

        public ICommand BackCommand
        {
            get { return backCommand; }
            set
            {
                if (backCommand == value) return;
                backCommand = value;
                RaisePropertyChanged("BackCommand");
            }
        }

        public ICommand AbortProcessCommand
        {
            get { return abortCommand; }
            set
            {
                if (abortCommand == value) return;
                abortCommand = value;
                RaisePropertyChanged("AbortProcessCommand");
            }
        }

        public ICommand NextCommand
        {
            get { return nextCommand; }
            set
            {
                if (nextCommand == value) return;
                nextCommand = value;
                RaisePropertyChanged("NextCommand");
            }
        }

        /// <summary>
        /// Auto-properties do not raise change notifications; assigning them directly leaves bound
        /// views unaware until SelectedProbenplanPosition changes again.
        /// </summary>
        public bool IsNrkpPp { get; set; }
        public bool IsHygPp { get; set; }
        public bool IsFmPp { get; set; }
        public bool IsLmPp { get; set; }

        public ProbenplanPositionBase SelectedProbenplanPosition
        {
            get { return selectedProbenplanPosition; }
            set
            {
                if (selectedProbenplanPosition == value) return;
                selectedProbenplanPosition = value;
                RaisePropertyChanged("SelectedProbenplanPosition");
                // Each flag is a runtime type test on the new value, so a null selection sets all
                // four to false.
                IsNrkpPp = value is NrkpProbenplanPosition;
                RaisePropertyChanged("IsNrkpPp");
                IsHygPp = value is HygProbenplanPosition;
                RaisePropertyChanged("IsHygPp");
                IsFmPp = value is FmProbenplanPosition;
                RaisePropertyChanged("IsFmPp");
                IsLmPp = value is LmProbenplanPosition;
                RaisePropertyChanged("IsLmPp");
            }
        }

        public IEnumerable<System.Tuple<ProduktartenCatalogEntry, bool>> Produktarten
        {
            get { return produktarten; }
            set
            {
                // The comparison is by reference. A new sequence with the same contents still
                // notifies, while changes inside the same instance do not.
                if (produktarten == value) return;
                produktarten = value;
                RaisePropertyChanged("Produktarten");
            }
        }

        /// <summary>
        /// The open amount is set from outside and not derived from the selected position in this
        /// class.
        /// </summary>
        public int AmountOpen
        {
            get { return amountOpen; }
            set
            {
                if (amountOpen == value) return;
                amountOpen = value;
                RaisePropertyChanged("AmountOpen");
            }
        }
    }
}
