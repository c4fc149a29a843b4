/*
 * Checks for and installs application updates through one of two channels: ClickOnce when the
 * process is network-deployed, otherwise an external updater executable whose folder and file name
 * come from a registry key under HKEY_LOCAL_MACHINE. The constructor resolves the updater path.
 * CheckForUpdates then either queries the deployment directly or launches the updater with -c and
 * waits for it to exit. Both routes end in UpdateCheckComplete, which marshals a numeric result
 * onto the dispatcher captured at check time and passes it to OnUpdateCheckCompleted. StartUpdate
 * performs the update itself and, on most paths, ends the process.
 */
using System.Deployment.Application;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System;
using System.Windows.Threading;
using System.Security.Policy;
using System.Security.Permissions;
using System.Security;

namespace MobileClientXT.Foundation
{
    using NLog;

    /// <summary>
    /// Instances hold per-check state: the dispatcher that receives results, the updater path and
    /// the most recent updater Process. The two static queries need no instance.
    /// </summary>
    public class UpdateService
    {
        static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set in the constructor only for non-ClickOnce installs that have the registry key, and
        /// overwritten by every CheckForUpdates call; UpdateCheckComplete invokes on it.
        /// </summary>
        Dispatcher currentDispatcher;
        /// <summary>
        /// Stays null unless the registry key has a Path value. File.Exists returns false for null,
        /// so in that case CheckForUpdates does nothing on the non-ClickOnce route.
        /// </summary>
        string updateClientFilePath;

        public UpdateService()
        {
            try
            {
                if (!IsClickOnceAnwendung())
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALSANIA GmbH\\GALSANIA Live Update");
                    if (key != null)
                    {
                        currentDispatcher = Dispatcher.CurrentDispatcher;
                        string installPath = key.GetValue("Path") as string;
                        if (installPath != null)
                        {
                            // The Execute value names the updater inside Path; when it is missing,
                            // a default executable name is used.
                            string updaterProcess = key.GetValue("Execute") as string ?? "GalsaniaUpdateClient.exe";
                            updateClientFilePath = Path.Combine(installPath, updaterProcess);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Info("20170901141056");
                logger.Error(ex);
            }
        }

        /// <summary>
        /// True only when the running process was started from a ClickOnce deployment.
        /// </summary>
        public static bool IsClickOnceAnwendung()
        {
            return ApplicationDeployment.IsNetworkDeployed;
        }

        /// <summary>
        /// True under ClickOnce or when the updater's registry key exists. A key without a Path
        /// value still yields true, and registry errors yield false.
        /// </summary>
        public static bool CanCheckForUpdates()
        {
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                return true;
            }

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALSANIA GmbH\\GALSANIA Live Update");
                return key != null;
            }
            catch (Exception ex)
            {
                logger.Info("20170907101725");
                logger.Error(ex);
            }
            return false;
        }
        /// <summary>
        /// Holds the process created by the latest CreateUpdaterProcess call.
        /// </summary>
        public Process UpdateProcess { get; private set; }

        /// <summary>
        /// Receives the check result on the captured dispatcher. On the external route this is the
        /// updater's exit code. On the ClickOnce route it is 0 when an update is available,
        /// int.MinValue when one is required, 203 when the application is current, 9 when the
        /// server cannot be reached, and 500 when the deployment is invalid or unusable.
        /// </summary>
        public Action<int> OnUpdateCheckCompleted { get; set; }

        public void CheckForUpdates()
        {
            try
            {
                // Captured here so that both the synchronous ClickOnce result and the Exited
                // event, which Process raises on a thread-pool thread, are delivered on the thread
                // that called this method.
                currentDispatcher = Dispatcher.CurrentDispatcher;

                if (IsClickOnceAnwendung())
                {
                    logger.Info("ClickOnce: checking for update...");

                    UpdateCheckInfo info = null;
                    ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;
                    ApplicationIdentity x = new ApplicationIdentity(ad.UpdatedApplicationFullName);
                    // Registers a persisted grant for the updated identity before checking, limited
                    // to the trust already granted to the running application.
                    System.Security.PermissionSet ps = AppDomain.CurrentDomain.ApplicationTrust.DefaultGrantSet.PermissionSet;
                    ApplicationTrust TrustForThisApp = new ApplicationTrust(x)
                    {
                        DefaultGrantSet = new PolicyStatement(ps),
                        IsApplicationTrustedToRun = true,
                        Persist = true
                    };
                    ApplicationSecurityManager.UserApplicationTrusts.Add(TrustForThisApp);

                    try
                    {
                        // Contacts the deployment server and fills UpdateCheckInfo with
                        // availability, versions, size and whether the update is required.
                        info = ad.CheckForDetailedUpdate();
                    }
                    catch (DeploymentDownloadException)
                    {
                        logger.Info("ClickOnce: z.Zt. nicht erreichbar / OK");
                        UpdateCheckComplete(9);
                        //"Cannot check for a new version of the application. The network is down or the server is not reachable."
                        return;
                    }
                    catch (InvalidDeploymentException cde)
                    {
                        logger.Info("ClickOnce: Update failure. 20170906115347 Error {0}", cde.Message);
                        UpdateCheckComplete(500);
                        // This application cannot update itself
                        return;
                    }
                    catch (InvalidOperationException ioe)
                    {
                        logger.Info("ClickOnce: Update failure. It is likely not a ClickOnce application 20170906130510 Error {0}", ioe.Message);
                        UpdateCheckComplete(500);
                        // This application cannot update itself
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is only logged; info stays null, so the check goes on
                        // to report 203 below.
                        logger.Error("ClickOnce: Unerwarteter Fehler 20170913115757 {0}", ex.Message);
                    }

                    if (info != null && info.UpdateAvailable)
                    {
                        // Each detail is read on its own and left blank on failure, so one
                        // unreadable property does not stop the log line. MinimumRequiredVersion
                        // is null when no minimum is set, and its ToString then throws into the
                        // empty catch.
                        string av = "";
                        string mv = "";
                        string us = "";
                        try
                        {
                            av = info.AvailableVersion.ToString();
                        }
                        catch { }
                        try
                        {
                            mv = info.MinimumRequiredVersion.ToString();
                        }
                        catch { }
                        try
                        {
                            us = info.UpdateSizeBytes.ToString();
                        }
                        catch { }
                        logger.Info("ClickOnce: Mobil Update verfügbar. Verfügbare Version: {0}, Minimum Version: {1}, Updategröße: {2}", av, mv, us);

                        // IsUpdateRequired marks a mandatory update, which reports int.MinValue;
                        // an optional update reports 0.
                        UpdateCheckComplete(info.IsUpdateRequired ? int.MinValue : 0);
                    }
                    else
                    {
                        logger.Info("ClickOnce: Mobil aktuell");
                        UpdateCheckComplete(203);
                    }
                }
                else if (File.Exists(updateClientFilePath))
                {
                    logger.Info("LUI: checking for update...");

                    // With -c the updater only checks, and its exit code becomes the result.
                    // EnableRaisingEvents must be true for Exited to be raised at all.
                    CreateUpdaterProcess(true);
                    UpdateProcess.EnableRaisingEvents = true;
                    UpdateProcess.Exited += OnUpdaterProcessExited;
                    UpdateProcess.Start();
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142447");
                logger.Error(ex);
            }
        }

        private void OnUpdaterProcessExited(object sender, System.EventArgs eventArgs)
        {
            // ExitCode can be read because the process has already exited. This handler runs off
            // the UI thread, which is why UpdateCheckComplete marshals the result.
            UpdateCheckComplete((sender as Process).ExitCode);
        }

        /// <summary>
        /// Invoke blocks the caller until the callback has run at ApplicationIdle priority, after
        /// pending input and rendering work. Exceptions thrown by the callback are logged, not
        /// propagated, and a missing callback is only logged.
        /// </summary>
        void UpdateCheckComplete(int exitCocde)
        {
            currentDispatcher.Invoke(new System.Action(() =>
            {
                try
                {
                    if (OnUpdateCheckCompleted != null)
                    {
                        OnUpdateCheckCompleted(exitCocde);
                    }
                    else
                    {
                        logger.Info(@"Konnte Update nicht melden... 20170906114703");
                    }
                }
                catch (Exception e)
                {
                    logger.Error("Error OnUpdaterProcessExited: " + e);
                }
            }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Under ClickOnce, an available update is downloaded and applied, beforeExitAction runs
        /// and the process exits with code 0 without starting the new version. The method returns
        /// true when no update is pending and false when any step throws. On the other route, the
        /// updater is started without -c, beforeExitAction is not used, and the process ends right
        /// after Start when shutdown is true.
        /// </summary>
        public bool StartUpdate(bool shutdown = true, Action beforeExitAction = null)
        {
            if (IsClickOnceAnwendung())
            {
                try
                {
                    if (ApplicationDeployment.CurrentDeployment.CheckForUpdate())
                    {
                        // als ClickOnce
                        ApplicationDeployment.CurrentDeployment.Update();
                        logger.Info("The application has been ClickOnce upgraded and will now close. 20170906131156");
                        logger.Info("Bitte manuell neu Starten!");

                        if (beforeExitAction != null)
                        {
                            beforeExitAction();
                        }
                        Environment.Exit(0);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("ClickOnce Update failure! {0}", ex.Message);
                    return false;
                }
                return true;
            }


            CreateUpdaterProcess();
            if (shutdown)
            {
                UpdateProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            }
            // retVal is only returned when shutdown is false, because Environment.Exit does not
            // return.
            bool retVal = UpdateProcess.Start();

            if (shutdown)
            {
                logger.Info("Closing App for LUI Update 20170901134621");
                Environment.Exit(0);
            }

            return retVal;
        }

        /// <summary>
        /// UseShellExecute = false runs the file directly, with its own folder as the working
        /// directory. Arguments are "-c " when only checking, followed by GetUpdaterProcessArgs;
        /// Trim removes the trailing space, so a check with no extra arguments gives exactly "-c".
        /// </summary>
        void CreateUpdaterProcess(bool justCheckForUpdates = false)
        {
            UpdateProcess = new Process()
            {
                StartInfo =
                {
                    FileName = updateClientFilePath,
                    Arguments = string.Format("{0}{1}", justCheckForUpdates ? @"-c " : "", GetUpdaterProcessArgs()).Trim(),
                    WorkingDirectory = Path.GetDirectoryName(updateClientFilePath),
                    UseShellExecute = false
                }
            };
        }

        /// <summary>
        /// parse and return command line arguments
        /// </summary>
        string GetUpdaterProcessArgs()
        {
            //Version
            try
            {


                // A key without a Version value, or with a version below 2.2, returns no arguments
                // at all. A missing key, or a version string that Version cannot parse (the
                // exception is caught below), falls through to building the arguments.
                RegistryKey keyLui = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALSANIA GmbH\\GALSANIA Live Update");
                if (keyLui != null)
                {
                    string luiVersionStr = keyLui.GetValue("Version") as string;
                    if (string.IsNullOrEmpty(luiVersionStr))
                        return "";
                    var luiVersion = new Version(luiVersionStr);
                    if (luiVersion < new Version(2, 2))
                        return "";
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142502");
                logger.Error(ex);
            }

            //overwrite Upgradecode with fachbereich
            string upgradeCodeAndFb =
                (int)FbGlobal.Current != 0 ? string.Format("{0}[{1}]", @"Fachbereich", FbGlobal.Current) : "";

            //get upgradecode                                
            try
            {
                // When an upgrade code is stored it comes first, with the Fachbereich part
                // appended. For example, code X with a nonzero FbGlobal.Current gives
                // UpgradeCode[X]Fachbereich[...]; without a code only the Fachbereich part
                // remains, and with neither part the string is empty.
                RegistryKey rKeyCurrent = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALSANIA GmbH\\GALSANIA Mobil XT");
                if (rKeyCurrent != null)
                {
                    string upgradeCode = rKeyCurrent.GetValue(@"UpgradeCode") as string;
                    if (upgradeCode != null)
                    {
                        upgradeCodeAndFb = string.Format("UpgradeCode[{0}]{1}", upgradeCode, string.IsNullOrEmpty(upgradeCodeAndFb) ? "" : upgradeCodeAndFb);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142512");
                logger.Error(ex);
            }

            //get upgrade code + fachbereich
            string parameter = string.Format("{0}{1}", string.IsNullOrEmpty(upgradeCodeAndFb) ? "" : @"-e ", upgradeCodeAndFb);
            // The result is "-e " followed by the combined text, such as "-e UpgradeCode[X]", or
            // an empty string when neither part exists.
            return parameter;
        }
    }
}
