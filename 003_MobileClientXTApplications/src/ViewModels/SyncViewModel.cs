/*
 * Drives the synchronization dialog: it holds the lists of sync items and sync modes, the selected
 * mode, the full-sync flag, the sync and cancel commands, and the last sync time shown as
 * localized text. ShowDialog resets the success flag, hands control to the view, and returns
 * whatever IsSyncSuccessful holds when the view's call returns. The sync logic must therefore set
 * that flag while the dialog is open. Setting LastSync rebuilds SyncString, which becomes null
 * when the timestamp is treated as missing. Close and ScaleUIByFactor pass straight through to the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Input;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain.Sync;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.ViewModels
{
    public class SyncViewModel : ViewModel<ISyncView>
    {
        #region Fields
        /// <summary>
        /// Dictionary name handed to LocTextExtension when the LastSync setter builds SyncString.
        /// </summary>
        private const string DICTIONARY = "Client:Presentation.Views.SyncWindowRes";

        private ICommand syncCommand;
        private ICommand cancelCommand;

        private IEnumerable<SyncDescriptorViewType> infoList;
        private IEnumerable<SyncModeDescriptor> syncModeDescriptorList;
        private SyncModeDescriptor activeSyncModeDescriptor;
        /// <summary>
        /// Only stored and announced here; nothing in this class reads it.
        /// </summary>
        private bool isFullSync;
        private DateTime lastSync;
        private string syncString;

        private bool isSyncSuccessful = false;
        private bool isClosed;
        #endregion

        #region Constructors
        public SyncViewModel(ISyncView view) : base(view)
        {
           
        }
        #endregion

        #region Public Methods
        public bool ShowDialog(object owner)
        {
            // The reset writes the field directly, so it raises no PropertyChanged.
            this.isSyncSuccessful = false;
            this.ViewCore.ShowDialog(owner);
            return this.isSyncSuccessful;
        }

        public void Close()
        {
            this.ViewCore.Close();
        }
        #endregion

        #region Properties
        public IEnumerable<SyncDescriptorViewType> InfoList
        {
            get { return this.infoList; }
            set { if (this.infoList != value) { this.infoList = value; RaisePropertyChanged("InfoList"); } }
        }

        public IEnumerable<SyncModeDescriptor> SyncModeDescriptorList
        {
            get { return this.syncModeDescriptorList; }
            set { if (this.syncModeDescriptorList != value) { this.syncModeDescriptorList = value; RaisePropertyChanged("SyncModeDescriptorList"); } }
        }

        public SyncModeDescriptor ActiveSyncModeDescriptor
        {
            get { return this.activeSyncModeDescriptor; }
            set { if (this.activeSyncModeDescriptor != value) { this.activeSyncModeDescriptor = value; RaisePropertyChanged("ActiveSyncModeDescriptor"); } }
        }

        public ICommand SyncCommand
        {
            get { return this.syncCommand; }
            set { if (this.syncCommand != value) { this.syncCommand = value; RaisePropertyChanged("SyncCommand");} }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
            set { if (this.cancelCommand != value) { this.cancelCommand = value; RaisePropertyChanged("CancelCommand");} }
        }

        public bool IsFullSync
        {
            get { return this.isFullSync; }
            set { if (this.isFullSync != value) { this.isFullSync = value; RaisePropertyChanged("IsFullSync");} }
        }
        
        public DateTime LastSync 
        { 
            // Man kann den Synchronisierungsmode steuern.
            // Beim vollen Sync mit Timestamp versteckt man das SyncString informationsfeld
            // Dafür muss man bei "Letzt Sync" ein inteligentes SyncString setzen. Problemtisch ist es aber, dass es StringLokalization ist.
            // Keine Synchronisierung:
            // Full_Sync:
            // Last Sync:
            //       11.11.2013 11:11:11
            // Wird der Timestamp auf 1/1/0001 12:00:00 AM gesetzt heißt es dass der Timestamp nicht gilt und man muss den kompletten Sync ausführen!
            get { return this.lastSync; }
            set
            {
                if (this.lastSync != value)
                {
                    // A value less than 36500 days before today counts as a real timestamp, while
                    // DateTime.MinValue lies far more days back and so clears SyncString. For
                    // example, a LastSync two days ago gives Days = 2 and produces the localized
                    // text. A date in the future gives a negative count and also produces text.
                    this.lastSync = value;

                    // Informationen von der TimeStemp zugewinnen
                    // falls der Datum über 1/1/0001 12:00:00 AM ist, dann ist ein TimeStemp eingestezt worden
                    if ((DateTime.Today.Subtract(value).Days < 36500)) {

                        // The time is formatted with the general short pattern of the current
                        // culture and inserted into the localized text for key
                        // SyncString_VMBinding. ResolveValue returns the finished string.
                        LocTextExtension syncString_VM = new LocTextExtension(DICTIONARY, "SyncString_VMBinding")
                        {
                            FormatSegment1 = String.Format("{0:g}", this.lastSync)
                        };
                        this.SyncString = syncString_VM.ResolveValue();
                    }
                    else 
                    {
                        this.SyncString = null;
                    }

                    // SyncString is updated and announced before LastSync, so a handler reacting
                    // to LastSync already sees the matching text.
                    RaisePropertyChanged("LastSync"); 

                }
            }
        }

        public String SyncString
        {
            get { return this.syncString; }
            set { if (this.syncString != value) { this.syncString = value; RaisePropertyChanged("SyncString");} }
        }

        public bool IsSyncSuccessful
        {
            get { return this.isSyncSuccessful; }
            set { if (this.isSyncSuccessful != value) { this.isSyncSuccessful = value; RaisePropertyChanged("IsSyncSuccessful");} }
        }

        public bool IsClosed
        {
            get { return this.isClosed; }
            set { if (this.isClosed != value) { this.isClosed = value; RaisePropertyChanged("IsClosed");} }
        }
        #endregion

        public void ScaleUIByFactor(float factor)
        {
            this.ViewCore.ScaleUIByFactor(factor);
        }
    }
}
