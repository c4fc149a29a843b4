using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Net;
using System.Waf.Applications;
using Balvi.PortableDeviceLib;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.PortableDevices;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.ViewTypes;
using NHttp;
using NLog;

namespace MobileClientXT.Applications.Controllers
{
    /// <summary>
    /// Exchanges data with the Mobil+ app on a phone, in the modal communication dialog: over the
    /// local data server, which the phone finds through the QR code, or over a phone connected by
    /// cable, whose photos are imported into the import path.
    /// </summary>
    public class MobilPlusCommunicationController
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly CompositionContainer container;
        private readonly MobilPlusHttpService httpService;
        private readonly MobilPlusQrCodeService qrCodeService;
        private MobilPlusCommunicationViewModel communicationViewModel;

        public MobilPlusCommunicationController(CompositionContainer container)
        {
            this.container = container;
            this.httpService = new MobilPlusHttpService();
            this.qrCodeService = new MobilPlusQrCodeService();
            this.httpService.HandleServerExceptionsDelegate = ex =>
            {
                if (communicationViewModel != null)
                {
                    communicationViewModel.InfoMessage = ex.Message;
                }
            };
        }

        /// <summary>
        /// Supplies the data a phone requests (identifier, content) from the data server.
        /// </summary>
        public Func<string, Tuple<string, string>> ExportDataDelegate
        {
            get { return httpService.ExportDataDelegate; }
            set { httpService.ExportDataDelegate = value; }
        }

        /// <summary>
        /// Takes a file a phone sends to the data server.
        /// </summary>
        public Func<string, HttpRequestEventArgs, string> ImportDataDelegate
        {
            get { return httpService.ImportDataDelegate; }
            set { httpService.ImportDataDelegate = value; }
        }

        /// <summary>
        /// Creates the dialog once and wires its commands to this controller.
        /// </summary>
        public MobilPlusCommunicationViewModel GetCommunicationViewModel()
        {
            if (communicationViewModel == null)
            {
                communicationViewModel = container.GetExportedValue<IViewFactoryService>().CreateViewWithViewModel<MobilPlusCommunicationViewModel>();
                communicationViewModel.AbortCommand = new DelegateCommand(Abort);
                communicationViewModel.StartReceiving = new DelegateCommand(StartReceiving, () => httpService.State != HttpServerState.Started);
                communicationViewModel.ConnectToDeviceCommand = new DelegateCommand(ConnectToDevice);
                communicationViewModel.FotoImportCommand = new DelegateCommand(ImportFromDevice, CanImportFromDevice);
            }

            return communicationViewModel;
        }

        /// <summary>
        /// Starts the data server and shows its address as QR code for the phone.
        /// </summary>
        private void StartReceiving()
        {
            try
            {
                httpService.Start();
                communicationViewModel.QrText = qrCodeService.SetQrText(string.Format("http://{0}:{1}/mobil+/", Dns.GetHostName(), httpService.ServerPort));
                communicationViewModel.QrMessage = qrCodeService.QrMessage;
                communicationViewModel.QrData = qrCodeService.QrData;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Mobil+ Datenserver konnte nicht gestartet werden");
                communicationViewModel.InfoMessage = ex.Message;
            }
            communicationViewModel.UpdateCommands();
        }

        /// <summary>
        /// Connects the first phone found on the cable and lists the files of its Mobil+ sync
        /// folder.
        /// </summary>
        private void ConnectToDevice()
        {
            communicationViewModel.IsBusy = true;
            try
            {
                var devices = new PortableDeviceCollection();
                devices.Refresh();
                communicationViewModel.ConnectedDevice = devices.FirstOrDefault();
                if (communicationViewModel.ConnectedDevice == null)
                {
                    communicationViewModel.DeviceFilesList = new List<MobileDeviceFileViewType>();
                    return;
                }

                var folder = PortableDeviceFileService.FindPath(communicationViewModel.ConnectedDevice,
                    new List<string> { PortableDeviceFileService.BalviDeviceFolder, PortableDeviceFileService.BalviSubSyncFolder });
                communicationViewModel.DeviceFilesList = folder == null || folder.Files == null
                    ? new List<MobileDeviceFileViewType>()
                    : folder.Files.OfType<PortableDeviceFile>().Select(f => new MobileDeviceFileViewType(f)).ToList();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Verbindung zum Mobil+ Gerät fehlgeschlagen");
                communicationViewModel.InfoMessage = ex.Message;
            }
            finally
            {
                communicationViewModel.IsBusy = false;
                communicationViewModel.UpdateCommands();
            }
        }

        private bool CanImportFromDevice()
        {
            return communicationViewModel != null && communicationViewModel.ConnectedDevice != null
                   && !string.IsNullOrEmpty(communicationViewModel.ImportPath);
        }

        /// <summary>
        /// Copies the selected photos of the connected phone into the import path; files marked
        /// for deletion are removed from the phone afterwards.
        /// </summary>
        private async void ImportFromDevice()
        {
            var device = communicationViewModel.ConnectedDevice;
            var files = communicationViewModel.DeviceFilesList ?? new List<MobileDeviceFileViewType>();
            communicationViewModel.IsBusy = true;
            try
            {
                foreach (var file in files.Where(f => f.IsSelected))
                {
                    await PortableDeviceFileService.ImportFile(device, file.ImageFile, communicationViewModel.ImportPath, PortableDeviceFileService.ExpectedType.jpg);
                    if (file.IsDelete)
                    {
                        await PortableDeviceFileService.DeleteFile(device, file.ImageFile);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Import vom Mobil+ Gerät fehlgeschlagen");
                communicationViewModel.InfoMessage = ex.Message;
            }
            finally
            {
                communicationViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Stops the data server and closes the dialog.
        /// </summary>
        private void Abort()
        {
            httpService.Stop();
            communicationViewModel.Close();
        }
    }
}
