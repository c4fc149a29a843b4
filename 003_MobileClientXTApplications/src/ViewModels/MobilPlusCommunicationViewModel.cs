/*
 * Modal dialog state for working with a connected portable device: a device wrapper, a list of
 * device files, QR code text, image stream and messages, busy and tethering flags, and commands
 * that a controller assigns. BeforeShow and Close flip IsClosed and forward to the view, so
 * callers can read IsClosed to learn whether the dialog is open. Setters notify only on actual
 * change. The derived FileCount gets its notification from the DeviceFilesList setter, and
 * UpdateCommands re-announces the command properties.
 */
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.ViewTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Waf.Applications;
using System.Windows.Input;
using Balvi.PortableDeviceLib;

namespace MobileClientXT.Applications.ViewModels
{
    public class MobilPlusCommunicationViewModel : ViewModel<IModalContentView>, IModalContentViewModel
    {
        private ICommand abortCommand;
		private ICommand syncCommand;
        private ICommand fotoImportCommand;
        private ICommand toggleSelect;
        private ICommand toggleDelete;
        private ICommand connectToDeviceCommand;
        private ICommand startReceiving;
        private PortableDeviceWrapper connectedDevice;
        /// <summary>
        /// Strings compare by value in the setters, so re-assigning identical text raises no
        /// notification.
        /// </summary>
        private String title, qrText, qrMessage, infoMessage;
        /// <summary>
        /// The stream is only stored and handed out; this class neither creates nor disposes it.
        /// </summary>
        private MemoryStream qrData;
        /// <summary>
        /// ForceTethering is only stored and announced here; its effect lies with whoever reads it.
        /// </summary>
        private bool isBusy, forceTethering;
        private List<MobileDeviceFileViewType> deviceFilesList;
		
        public MobilPlusCommunicationViewModel(IModalContentView view)
			: base(view)
		{
		}

        /// <summary>
        /// Set and read by whoever hosts modal content; nothing in this class uses it.
        /// </summary>
        public object ModalContentPresenter { get; set; }

        /// <summary>
        /// Clears IsClosed first, then lets the view prepare itself. It must run before each
        /// showing for IsClosed to read false.
        /// </summary>
        public void BeforeShow()
        {
            IsClosed = false;
            ViewCore.BeforeShow();
        }

        /// <summary>
        /// Sets IsClosed before closing the view. IsClosed has no change notification, so only
        /// direct reads see the new value.
        /// </summary>
        public void Close()
        {
            IsClosed = true;
            ViewCore.Close();
        }

        /// <summary>
        /// These auto-properties raise no PropertyChanged, so views bound to them do not see later
        /// changes.
        /// </summary>
        public string ImportPath { get; set; }
        public bool IsClosed { get; set; }

		public ICommand AbortCommand
		{
			get { return abortCommand; }
			set
			{
				if (abortCommand != value)
				{
					abortCommand = value;
					RaisePropertyChanged("AbortCommand");
				}
			}
		}

        public ICommand SyncCommand
        {
            get { return syncCommand; }
            set
            {
                if (syncCommand != value)
                {
                    syncCommand = value;
                    RaisePropertyChanged("SyncCommand");
                }
            }
        }

        public ICommand FotoImportCommand
        {
            get { return fotoImportCommand; }
            set
            {
                if (fotoImportCommand != value)
                {
                    fotoImportCommand = value;
                    RaisePropertyChanged("FotoImportCommand");
                }
            }
        }

        public ICommand ToggleSelect
        {
            get { return toggleSelect; }
            set
            {
                if (toggleSelect != value)
                {
                    toggleSelect = value;
                    RaisePropertyChanged("ToggleSelect");
                }
            }
        }

        public ICommand ToggleDelete
        {
            get { return toggleDelete; }
            set
            {
                if (toggleDelete != value)
                {
                    toggleDelete = value;
                    RaisePropertyChanged("ToggleDelete");
                }
            }
        }

        public ICommand ConnectToDeviceCommand
        {
            get { return connectToDeviceCommand; }
            set
            {
                if (connectToDeviceCommand != value)
                {
                    connectToDeviceCommand = value;
                    RaisePropertyChanged("ConnectToDeviceCommand");
                }
            }
        }

        public ICommand StartReceiving
        {
            get { return startReceiving; }
            set
            {
                if (startReceiving != value)
                {
                    startReceiving = value;
                    RaisePropertyChanged("StartReceiving");
                }
            }
        }

		public PortableDeviceWrapper ConnectedDevice
		{
			get { return connectedDevice; }
			set
			{
				if (connectedDevice != value)
				{
					connectedDevice = value;
					RaisePropertyChanged("ConnectedDevice");
				}
			}
		}

        public String Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public String QrText
        {
            get { return qrText; }
            set
            {
                if (qrText != value)
                {
                    qrText = value;
                    RaisePropertyChanged("QrText");
                }
            }
        }

        public MemoryStream QrData
        {
            get { return qrData; }
            set
            {
                if (qrData != value)
                {
                    qrData = value;
                    RaisePropertyChanged("QrData");
                }
            }
        }

        public String QrMessage
        {
            get { return qrMessage; }
            set
            {
                if (qrMessage != value)
                {
                    qrMessage = value;
                    RaisePropertyChanged("QrMessage");
                }
            }
        }

        public String InfoMessage
        {
            get { return infoMessage; }
            set
            {
                if (infoMessage != value)
                {
                    infoMessage = value;
                    RaisePropertyChanged("InfoMessage");
                }
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    RaisePropertyChanged("IsBusy");
                }
            }
        }

        public bool ForceTethering
        {
            get { return forceTethering; }
            set
            {
                if (forceTethering != value)
                {
                    forceTethering = value;
                    RaisePropertyChanged("ForceTethering");
                }
            }
        }

        
		/// <summary>
		/// Replacing the list also raises FileCount, since FileCount is computed from it. Adding or
		/// removing items in the same List raises nothing, so assign a new list to refresh the
		/// view.
		/// </summary>
		public List<MobileDeviceFileViewType> DeviceFilesList
		{
			get { return deviceFilesList; }
			set
			{
				if (deviceFilesList != value)
				{
					deviceFilesList = value;
					RaisePropertyChanged("DeviceFilesList");
					RaisePropertyChanged("FileCount");
				}
			}
		}

        /// <summary>
        /// Returns 0 when no list is set, for example before the list is first assigned; otherwise
        /// it returns the list's Count.
        /// </summary>
        public int FileCount
        {
            get
            {
                return deviceFilesList == null ? 0 : deviceFilesList.Count;
            }
        }

        /// <summary>
        /// Re-raises PropertyChanged for the connect, sync and photo import commands without
        /// changing them, so bindings read them again. The abort, toggle and receiving commands are
        /// not covered.
        /// </summary>
        public void UpdateCommands()
        {
            RaisePropertyChanged("ConnectToDeviceCommand");
            RaisePropertyChanged("SyncCommand");
            RaisePropertyChanged("FotoImportCommand");
        }
    }
}
