/*
 * Builds a client statistics record for export. Screen and version strings come from the
 * composition container, license details from the configuration service, machine information from
 * CommonUtils, and optional update settings from registry keys under HKEY_LOCAL_MACHINE. All
 * collection runs inside one try block, so the first exception stops filling the remaining fields
 * and is logged as a warning, and the partly filled record is still returned with its meta type.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using Microsoft.Win32;

namespace MobileClientXT.Applications.Services.ExportProcessors {
    public class ExportProcessorClientStatistics : AbstractExportProcessor  {
        public ExportProcessorClientStatistics(CompositionContainer container)
            : base(container) {
        }


        public override Tuple<metaType, dynamic> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings) {
            var clientStatData = new clientStatisticsType();
            try
            {
                clientStatData.ScreenType = container.GetExportedValue<string>("DisplayInformation");
                clientStatData.MobilVersion = container.GetExportedValue<string>("ApplicationVersion");
                // Yields for example "Vollversion - Fachbereich 7" for a full license whose
                // Fachbereich id is 7; every other license type gives "Demoversion".
                clientStatData.MobilFeatures = string.Format("{0} - Fachbereich {1}"
                    , container.GetExportedValue<IConfigurationService>().GetLicenseInfo().LicenseType == Domain.Settings.LicenseType.Full ? "Vollversion" : "Demoversion"
                    , container.GetExportedValue<IConfigurationService>().GetLicenseInfo().GetFachbereichSettings().GetId()
                    );
                clientStatData.InstallLocation = CommonUtils.GetApplicationDirectory();
                clientStatData.LastSynchronization = DateTime.Now;
                clientStatData.OSVersion = CommonUtils.GetOsVersion();
                clientStatData.Memory = CommonUtils.GetMemoryInfo();
                clientStatData.ScreenResolution = CommonUtils.GetScreenResolution();
                clientStatData.GraphicsAdapter = CommonUtils.GetGraphicsInfo();
                clientStatData.Processor = CommonUtils.GetProcessorInfo();
                clientStatData.HWFingerprint = CommonUtils.GetHardwareFingerprint(false);
                clientStatData.Device = CommonUtils.GetDeviceInfo();
                clientStatData.NetVersions = CommonUtils.GetInstalledDotNetVersions();

                var lusKeyLocalMachineX64View = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GALSANIA GmbH\GALSANIA Live Update");
                // The LiveUpdate part is created only when this key exists; otherwise it stays
                // unset. Values that are missing or not strings become null through the as-cast.
                if (lusKeyLocalMachineX64View != null)
                {
                    clientStatData.LiveUpdate = new LiveUpdateType();
                    clientStatData.LiveUpdate.UpdateAddress = lusKeyLocalMachineX64View.GetValue("Address") as string;
                    clientStatData.LiveUpdate.LUIVersion = lusKeyLocalMachineX64View.GetValue("Version") as string;
                    // Falls back to the UpgradeCode value when Version is absent or empty.
                    if (string.IsNullOrEmpty(clientStatData.LiveUpdate.LUIVersion))
                    {
                        clientStatData.LiveUpdate.LUIVersion = lusKeyLocalMachineX64View.GetValue("UpgradeCode") as string;
                    }
                    var luisKeyLocalMachineX64View = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GALSANIA GmbH\GALSANIA Live Update Service");
                    // The port comes from a second key and is filled only if that key exists too.
                    if (luisKeyLocalMachineX64View != null)
                    {
                        clientStatData.LiveUpdate.LUISPort = luisKeyLocalMachineX64View.GetValue("Port") as string;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn("Stats: " + e.Message);
            }
            // Reached both on success and after a caught exception.
            return new Tuple<metaType, dynamic>(BuildMetaType("ClientStatisticsExport", ""), clientStatData);
        }
    }
}
