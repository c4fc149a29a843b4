/*
 * Loads signature-pad provider assemblies from the application directory and routes signature
 * requests to one active provider. The constructor loads each named DLL that exists and creates
 * every type in it that implements ISignatureProvider. It then activates the provider named in the
 * user settings. Signature capture, device status logging and attachment checks all work through
 * that single active provider, which may be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Ink;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.Services.Extensions {
    [Export(typeof(ISignatureDeviceManager))]
    public class SignatureDeviceManager : ISignatureDeviceManager {
        /// <summary>
        /// Providers keyed by their assembly's base name, such as "Wacom.SignatureDevice". That key
        /// is what SetActiveProvider and the user setting use.
        /// </summary>
        private readonly Dictionary<String, ISignatureProvider> loadedProviders;

        private static readonly List<String> DefaultSignatureProvider =
            new List<String> {
                "Wacom.SignatureDevice",
                "Signotec.SignatureDevice"
            };

        /// <summary>
        /// The active provider. It is null until SetActiveProvider finds a matching id.
        /// </summary>
        private ISignatureProvider localSignatureProvider;
        /// <summary>
        /// Error text from the previous IsSignatureDeviceAttached call, used to log a change only
        /// once.
        /// </summary>
        private String lastError;

        [ImportingConstructor]
        public SignatureDeviceManager(IConfigurationService configurationService) {
            loadedProviders = new Dictionary<String, ISignatureProvider>();

            foreach (var test in DefaultSignatureProvider) {
                if (!string.IsNullOrEmpty(test)) {
                    try {
                        var fileName = Path.Combine(CommonUtils.GetApplicationDirectory(), test + ".dll");
                        // A missing DLL is logged and skipped, so the manager still works with
                        // only the providers whose files exist.
                        if (File.Exists(fileName))
                        {
                            var assembly = Assembly.LoadFile(fileName);
                            foreach (var signatureDevType in assembly.GetTypes())
                            {
                                if (CommonUtils.ImplementsInterface(typeof (ISignatureProvider), signatureDevType, false))
                                {
                                    var providerInstance = (ISignatureProvider)Activator.CreateInstance(signatureDevType);
                                    logger.Info("Signature Provider Class [" + signatureDevType.FullName + "] initialized! From Assembly:" + fileName);
                                    loadedProviders.Add(test, providerInstance);
                                }
                            }
                        } else {
                            logger.Error("Signature Device Provider Assembly does not exist " + fileName);
                        }
                    } catch (Exception ex) {
                        // An exception for one assembly is logged, and loading goes on with the
                        // next name in the list.
                        logger.Error("Exception during Signature Provider Initialization", ex);
                    }
                }
            }

            // The active provider comes from the user settings only when that setting is
            // non-empty.
            if (!string.IsNullOrEmpty(configurationService.GetUserSettings().ActiveSignatureProvider)) {
                SetActiveProvider(configurationService.GetUserSettings().ActiveSignatureProvider);
            }
        }

        /// <summary>
        /// Throws NotSupportedException when no provider is active. Otherwise it returns the
        /// provider's strokes, which may be null.
        /// </summary>
        public IEnumerable<Stroke> GetSignatureStrokes() {
            if (localSignatureProvider == null) {
                throw new NotSupportedException("No Signature Provider is initialized");
            }

            LogStatus();

            logger.Info("Requsting Signature from device...");
            var result = localSignatureProvider.GetSignatureStrokes();

            var stringErr = localSignatureProvider.GetDeviceError();
            // The device error is logged only when the result is null and an error is present.
            // Otherwise success is logged even if the result is null.
            if (!string.IsNullOrEmpty(stringErr) && result == null) {
                logger.Error(stringErr);
            } else {
                logger.Info("Signature Device returned signature data");
            }

            return result;
        }

        private void LogStatus() {
            if (localSignatureProvider == null) {
                return;
            }

            var info = localSignatureProvider.GetDeviceInfo();
            var err = localSignatureProvider.GetDeviceError();

            // Info is logged only when the provider returns info and reports no error. Any other
            // case is logged as an error.
            if (info != null && string.IsNullOrEmpty(err)) {
                logger.Info("Signature Device Info: " + info);
            } else {
                logger.Error("Signature Device Error: " + err);
            }
        }

        /// <summary>
        /// Reports attached when the active provider's error text is null or empty. Returns false
        /// when no provider is active.
        /// </summary>
        public bool IsSignatureDeviceAttached() {
            if (localSignatureProvider == null) {
                return false;
            }

            // The return value is discarded; the call is made before reading the error, in the
            // same order as LogStatus.
            localSignatureProvider.GetDeviceInfo();
          
            var err = localSignatureProvider.GetDeviceError();
            // Warnings are written only when the error text differs from the previous call, so
            // repeated polling with the same state logs nothing.
            if (lastError != err) {
                logger.Warn("Signature Device is not attached.");
                logger.Warn("Message from SignatureProvider: " + err);    
            }

            lastError = err;

            return string.IsNullOrEmpty(err);
        }

        /// <summary>
        /// The Select runs lazily, so each enumeration calls GetName on every provider again.
        /// </summary>
        public IEnumerable<Tuple<String, String>> ListLoadedProviders() {
            return
                loadedProviders.Select(
                    (kv) =>
                        new Tuple<string, string>(kv.Key, kv.Value.GetName()));
        }

        /// <summary>
        /// An empty id leaves the active provider unchanged. An unknown id sets it to null, because
        /// TryGetValue writes the default value on a miss.
        /// </summary>
        public void SetActiveProvider(String id) {
            if (string.IsNullOrEmpty(id)) {
                return;
            }
            loadedProviders.TryGetValue(id, out localSignatureProvider);
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
