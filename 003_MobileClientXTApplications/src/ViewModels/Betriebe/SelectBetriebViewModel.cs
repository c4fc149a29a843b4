/*
 * Holds the bindable state of the Betrieb selection screen: a hosted child view object, the
 * commands for selecting, mapping, exporting, toggling, going back and aborting, a list of print
 * report entries, and two busy flags. Every setter compares the old and new value and raises
 * PropertyChanged only when they differ. Assigning the same command instance again therefore does
 * not notify the view. The commands are created elsewhere and injected through the setters, and
 * PropertyChanged is the only way this class talks back to the bound view.
 * PropagateCommandPropertiesChanged forces a refresh that those setters would otherwise suppress.
 */
using System;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Input;

using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
	public class SelectBetriebViewModel : ViewModel<ISelectBetriebView>
	{
		#region Fields

	    /// <summary>
	    /// Typed as object so that any view instance can be bound into the screen. A change is
	    /// detected by reference, not by content.
	    /// </summary>
	    private object betriebView;

	    private ICommand backCommand;
        private ICommand abortProcessCommand;

		private ICommand selectBetriebCommand;
		private ICommand showBetriebMapCommand;

        /// <summary>
        /// Each entry pairs a command with two strings. Replacing the whole list notifies the view,
        /// but adding to or removing from the same list instance does not, because List raises no
        /// change events.
        /// </summary>
        private List<Tuple<ICommand, string, string>> printBetriebListReports;

		private ICommand exportBetriebsListCommand;

	    private ICommand toggleBegehungCommand; 

        private bool isBusyPrintingBetriebsList;
        private bool isBusyExportingBetriebsList;

        #endregion

        #region Constructors

        public SelectBetriebViewModel(ISelectBetriebView view) : base(view)
        {
        }

        #endregion

		#region Properties

        public object BetriebView
        {
            get { return this.betriebView; }
            set
            {
                if (this.betriebView != value) { this.betriebView = value; RaisePropertyChanged("BetriebView"); }
            }
        }
        public ICommand SelectBetriebCommand
        {
            get { return this.selectBetriebCommand; }
            set { if (this.selectBetriebCommand != value) { this.selectBetriebCommand = value; RaisePropertyChanged("SelectBetriebCommand");} }
        }

        public ICommand ShowBetriebMapCommand
        {
            get { return this.showBetriebMapCommand; }
            set { if (this.showBetriebMapCommand != value) { this.showBetriebMapCommand = value; RaisePropertyChanged("ShowBetriebMapCommand");} }
        }

        public List<Tuple<ICommand, string, string>> PrintBetriebListReports
        {
            get { return this.printBetriebListReports; }
            set { if (this.printBetriebListReports != value) { this.printBetriebListReports = value; RaisePropertyChanged("PrintBetriebListReports"); } }
        }

        public ICommand ExportBetriebsListCommand
        {
            get { return this.exportBetriebsListCommand; }
            set { if (this.exportBetriebsListCommand != value) { this.exportBetriebsListCommand = value; RaisePropertyChanged("ExportBetriebsListCommand");} }
        }

        public ICommand ToggleBegehungCommand
        {
            get { return this.toggleBegehungCommand; }
            set { if (this.toggleBegehungCommand != value) { this.toggleBegehungCommand = value; RaisePropertyChanged("ToggleBegehungCommand");} }
        }

        public ICommand BackCommand
		{
			get { return this.backCommand; }
			set { if (this.backCommand != value) { this.backCommand = value; RaisePropertyChanged("BackCommand"); } }
		}

        public ICommand AbortProcessCommand
		{
            get { return this.abortProcessCommand; }
            set { if (this.abortProcessCommand != value) { this.abortProcessCommand = value; RaisePropertyChanged("AbortProcessCommand"); } }
		}

        /// <summary>
        /// The two busy flags are independent, so setting one leaves the other as it is.
        /// </summary>
        public bool IsBusyPrintingBetriebsList
        {
            get { return this.isBusyPrintingBetriebsList; }
            set { if (this.isBusyPrintingBetriebsList != value) { this.isBusyPrintingBetriebsList = value; RaisePropertyChanged("IsBusyPrintingBetriebsList"); } }
        }

        public bool IsBusyExportingBetriebsList
        {
            get { return this.isBusyExportingBetriebsList; }
            set { if (this.isBusyExportingBetriebsList != value) { this.isBusyExportingBetriebsList = value; RaisePropertyChanged("IsBusyExportingBetriebsList"); } }
        }

		#endregion

        /// <summary>
        /// Raises PropertyChanged for five command properties without changing them. Bound controls
        /// then re-read the commands even when the same instances are still assigned and the
        /// setters would stay silent. ToggleBegehungCommand and PrintBetriebListReports are not
        /// part of this refresh.
        /// </summary>
        public void PropagateCommandPropertiesChanged() 
        {
            RaisePropertyChanged("SelectBetriebCommand");
            RaisePropertyChanged("ShowBetriebMapCommand");
            RaisePropertyChanged("ExportBetriebsListCommand");
            RaisePropertyChanged("BackCommand");
            RaisePropertyChanged("AbortProcessCommand");
        }
	}
}
