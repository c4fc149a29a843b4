/*
 * Builds a registry of licensed extensions and loads their code on demand. RegisterExtensions asks
 * the license for the licensed extension ids, then fills the registry first from the plugin
 * manager's permitted plugins and then from DLLs in the extension directory. LoadExtension turns a
 * registration into a live object: it loads the assembly from plugin bytes or from the file,
 * creates the first type implementing the requested interface, and caches it. The registry is
 * rebuilt on every RegisterExtensions call, while the cache of loaded extensions persists for the
 * lifetime of the manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using MobileClientXT.Applications.Services.Plugins;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Domain.Plugins;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.Extensions {
    [Export(typeof(IExtensionManager))]
    public class ExtensionManager : IExtensionManager {

        /// <summary>
        /// Expected start of a DLL's file description. A DLL counts as the extension with id X only
        /// when its description is this prefix followed by X.
        /// </summary>
        private const string DEFAULT_EXTENSION_FILE_DESC_PREFIX = "MobileXT.";

        private readonly IConfigurationService configurationService;
        private readonly IPluginManager pluginManager;
        /// <summary>
        /// Registrations by extension id. Cleared and refilled by RegisterExtensions and read by
        /// LoadExtension, ExtensionExists and ListExtensions.
        /// </summary>
        private Dictionary<String, RegisteredExtension> registeredExtensions;
        /// <summary>
        /// Extensions whose assembly has been loaded, by id. Never cleared, so they stay cached
        /// across re-registration and FindExtensionsInPluginCache reuses them.
        /// </summary>
        private Dictionary<string, LoadedExtension> loadedExtensions;

        [ImportingConstructor]
        public ExtensionManager(IConfigurationService configurationService, IPluginManager pluginManager) {
            registeredExtensions = new Dictionary<string, RegisteredExtension>();
            loadedExtensions = new Dictionary<String, LoadedExtension>();
            this.configurationService = configurationService;
            this.pluginManager = pluginManager;
        }

        public int RegisterExtensions() {
            int count = 0;
            // The registry is rebuilt from scratch, so ids no longer licensed drop out. Loaded
            // extensions stay in loadedExtensions.
            registeredExtensions.Clear();

            // Without area settings in the license nothing is registered and 0 is returned.
            if (configurationService.GetLicenseInfo().GetFachbereichSettings() != null) {
                ICollection<String> licensedExtensionIds = configurationService.GetLicenseInfo().GetFachbereichSettings().GetAllLicensedExtensionIds();
                // The plugin cache is searched before the directory, so a plugin claims an id
                // first and a directory DLL with the same id is then skipped with a warning.
                count += FindExtensionsInPluginCache(licensedExtensionIds);
                count += FindExtensionsInDirectory(CommonUtils.GetExtensionDirectory(), licensedExtensionIds);
            }

            return count;
        }

        /// <summary>
        /// Scans the top level of the directory for DLLs whose file description matches a licensed
        /// id, ignoring case. Each match is registered once if its major and minor version equal
        /// the application's. Returns the number of new registrations, and 0 if the directory does
        /// not exist.
        /// </summary>
        public int FindExtensionsInDirectory(string extensionDirectory, IEnumerable<string> licensedExtensionsIds) {

            var count = 0;

            if (Directory.Exists(extensionDirectory)) {

                Version applicationVersion = CommonUtils.GetApplicationVersion();

                String[] dllFiles = Directory.GetFiles(extensionDirectory, "*.dll", SearchOption.TopDirectoryOnly);
                foreach (string filePath in dllFiles) {

                    try {
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(filePath);
                        // For example, id "Foo" matches a file description of "MobileXT.Foo" or
                        // "mobilext.foo".
                        if (licensedExtensionsIds.Any(
                            id => String.Equals(fvi.FileDescription, DEFAULT_EXTENSION_FILE_DESC_PREFIX + id, StringComparison.OrdinalIgnoreCase))) {

                            // Looks like we have a winner!
                            string extensionId = fvi.FileDescription.Replace(DEFAULT_EXTENSION_FILE_DESC_PREFIX, "");
                            // An id already registered, whether from the plugin cache or from an
                            // earlier file in this scan, is kept and this file is ignored.
                            if (!registeredExtensions.ContainsKey(extensionId)) {

                                // Check that the extension file has the same version as the application
                                if (applicationVersion.Major == fvi.FileMajorPart && applicationVersion.Minor == fvi.FileMinorPart) {

                                    RegisteredExtension registered = new RegisteredExtension {
                                        ExtensionInfo = new ExtensionInfo {
                                            Identifier = extensionId,
                                            Title = "Fallback Mode - loaded from old extension directory",
                                            Version = new Version(fvi.FileMajorPart, fvi.FileMinorPart, fvi.FileBuildPart, fvi.FilePrivatePart),
                                            AssemblyName = Path.GetFileName(fvi.FileName)
                                        },
                                        SourceFile = filePath
                                    };

                                    registeredExtensions.Add(extensionId, registered);
                                    logger.Debug("Adding extension {0} ({1}) with Key: \"{2}\" to extension cache", filePath, fvi.FileVersion, extensionId);

                                    count++;
                                } else {
                                    logger.Warn("Extension ignored: Cause {0} with Version {1} is not compatible with current application version {2}",
                                        filePath, fvi.FileVersion, applicationVersion);
                                }
                            } else {
                                // Used only to name the earlier file in the warning.
                                var existingFileName = "";
                                RegisteredExtension reg;
                                if (registeredExtensions.TryGetValue(extensionId, out reg)) {
                                    existingFileName = reg.SourceFile;
                                }

                                logger.Warn("Extension {0} ignored: an other extension with same id {1} has already been loaded. " +
                                            "Path of already loaded extension: {2}",
                                    filePath, fvi.FileDescription, existingFileName);
                            }
                        }
                    } catch (Exception e) {
                        // A failure on one file is logged and the scan goes on with the next file.
                        logger.Error("Could not add extension {0} cause: {1}", filePath, e.Message);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Registers each licensed id that the plugin manager has as a permitted plugin of type
        /// ptExtension. An id that is already loaded reuses its earlier registration, but only if
        /// the plugin version still matches. Returns the count of newly built registrations; reused
        /// ones are not counted.
        /// </summary>
        public int FindExtensionsInPluginCache(IEnumerable<string> licensedExtensionsIds) {

            int count = 0;
            // Distinct prevents the same id from reaching Dictionary.Add twice, which would throw.
            foreach (string id in licensedExtensionsIds.Distinct()) {
                PluginInstance instance = pluginManager.FindPermittedPluginInstanceById(id);
                if (instance != null) {
                    if (instance.PluginManifest.PluginType == PluginType.ptExtension) {

                        LoadedExtension loaded = null;
                        if (loadedExtensions.TryGetValue(id, out loaded)) {
                            // make sure version matches currently loaded extension
                            if (loaded.RegisteredExtension.ExtensionInfo.Version.ToString() != instance.PluginManifest.PluginVersion) {
                                // The exception is not caught here or in RegisterExtensions, so
                                // the whole registration run stops with it. Loaded code cannot be
                                // swapped for a different version.
                                throw new ExtensionAssemblyVersionMismatchException(id,
                                    instance.PluginManifest.PluginVersion,
                                    loaded.RegisteredExtension.ExtensionInfo.SerializableVersion);
                            }
                            registeredExtensions.Add(id, loaded.RegisteredExtension);
                        } else {
                            // MatchingPluginFound tells LoadExtension to read the assembly from
                            // the plugin content and not from the file path.
                            RegisteredExtension found = new RegisteredExtension {
                                MatchingPluginFound = true,
                                SourceFile = instance.PluginFile,
                                ExtensionInfo = new ExtensionInfo {
                                    AssemblyName = instance.PluginManifest.ContentFilename,
                                    Identifier = id,
                                    SerializableVersion = instance.PluginManifest.PluginVersion,
                                    Title = instance.PluginManifest.Name
                                }
                            };
                            registeredExtensions.Add(id, found);
                            count++;
                        }
                    } else {
                        logger.Warn("Plugin with matching extension id: '{0}' was found but Plugintype is not ptExtension", id);
                    }
                } else {
                    logger.Warn("Plugin with id: '{0}' is not loaded in PluginCache", id);
                }
            }

            return count;
        }

        /// <summary>
        /// Returns the extension for the id as an ExtensionBase wrapping a new instance of the
        /// first type in its assembly that implements TInterface, or null. Results are cached in a
        /// per-id ServiceContainer keyed by the exact ExtensionBase&lt;TInterface&gt; type, so
        /// later calls with the same TInterface return the same instance.
        /// </summary>
        public ExtensionBase<TInterface> LoadExtension<TInterface>(string identifier) {

            if (string.IsNullOrEmpty(identifier)) {
                // An empty or null id returns null without touching either dictionary.
                return default(ExtensionBase<TInterface>);
            }

            ExtensionBase<TInterface> retval = default(ExtensionBase<TInterface>);
            LoadedExtension loaded;
            if (loadedExtensions.TryGetValue(identifier, out loaded)) {
                ServiceContainer serviceContainer = loaded.ServiceContainer;
                // Lookup is by the closed generic type, so a cached entry created for another
                // TInterface is not found here.
                ExtensionBase<TInterface> extensionBase = (ExtensionBase<TInterface>)serviceContainer.GetService(typeof(ExtensionBase<TInterface>));
                if (extensionBase != null) {
                    return extensionBase;
                }
                // After this error the code falls through and attempts a fresh load from the
                // registration.
                logger.Error("ServiceContainer for Extension " + identifier + " returned null, but should be initialized!");
            }

            // Try to load new extension
            RegisteredExtension registration = null;
            // An id not registered by RegisterExtensions yields null.
            if (registeredExtensions.TryGetValue(identifier, out registration)) {
                Assembly assembly = null;
                try {
                    // Extension is a plugin, load the plugin-instance
                    if (registration.MatchingPluginFound) {
                        PluginInstance pluginInstance = pluginManager.FindPermittedPluginInstanceById(identifier);
                        // Plugin extensions are loaded from the bytes of their content stream, not
                        // from a path on disk.
                        assembly = Assembly.Load(pluginInstance.ContentStream.ToArray());
                    } else {
                        if (!string.IsNullOrEmpty(registration.SourceFile)) {
                            assembly = Assembly.LoadFile(registration.SourceFile);
                        }
                    }

                    // Only the first type that implements TInterface is used, created with its
                    // parameterless constructor. If no type matches, nothing is cached and null is
                    // returned.
                    foreach (Type type in assembly.GetTypes()) {
                        bool implementInterface = CommonUtils.ImplementsInterface(typeof(TInterface), type, false);
                        if (!implementInterface) continue;

                        // The metadata comes from the assembly's IExtensionInfoProvider, not from
                        // the registration, and may be null.
                        retval = new ExtensionBase<TInterface> {
                            ExtensionInfo = LoadExtensionInfo(assembly),
                            ExtensionInterface = (TInterface) Activator.CreateInstance(type)
                        };

                        ServiceContainer serviceContainer = new ServiceContainer();
                        serviceContainer.AddService(retval.GetType(), retval);
                        loadedExtensions.Add(identifier, new LoadedExtension {
                            RegisteredExtension = registration,
                            ServiceContainer = serviceContainer
                        });
                        break;
                    }
                } catch (Exception ex) {
                    // All failures, including loader errors, are logged and the method returns
                    // whatever retval holds, normally null.
                    logger.Error("Could not add extension {0} cause: {1}", registration.ExtensionInfo.Identifier, ex.Message);
                    logger.Error(ex.StackTrace, ex);

                    var reflectionLoadEx = ex as ReflectionTypeLoadException;
                    if (reflectionLoadEx != null) {
                        logger.Info("Details:");
                        // A ReflectionTypeLoadException from GetTypes carries one loader exception
                        // per type that failed to load; each one is logged.
                        foreach (Exception loaderEx in reflectionLoadEx.LoaderExceptions) {
                            logger.Info("LoaderException: " + loaderEx.Message);
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Creates the first type in the assembly that implements IExtensionInfoProvider and
        /// returns its info. Returns null if no type implements it.
        /// </summary>
        private ExtensionInfo LoadExtensionInfo(Assembly assembly) {

            foreach (Type type in assembly.GetTypes()) {
                bool implementInterface = CommonUtils.ImplementsInterface(typeof(IExtensionInfoProvider), type, false);
                if (!implementInterface) continue;

                var provider = (IExtensionInfoProvider)Activator.CreateInstance(type);
                return provider.ProvideInfo();
            }

            return null;
        }

        /// <summary>
        /// Returns the registered ExtensionInfo for the id, or null for an empty id or one not in
        /// the current registry.
        /// </summary>
        public ExtensionInfo ExtensionExists(string identifier) {
            if (string.IsNullOrEmpty(identifier)) {
                return default(ExtensionInfo);
            }

            RegisteredExtension foundExtension = null;
            registeredExtensions.TryGetValue(identifier, out foundExtension);

            if (foundExtension != null) {
                return foundExtension.ExtensionInfo;
            }

            return default(ExtensionInfo);
        }

        /// <summary>
        /// Lists every registration with its source file. The file is given only for plugin-based
        /// entries; directory-based entries get null.
        /// </summary>
        public IList<Tuple<ExtensionInfo, String>> ListExtensions() {
            return
                registeredExtensions.Values.Select(
                    info =>
                        new Tuple<ExtensionInfo, String>(info.ExtensionInfo, info.MatchingPluginFound ? info.SourceFile : null))
                    .ToList();
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// One registry entry: metadata, source path and whether it came from the plugin manager.
    /// </summary>
    public class RegisteredExtension {

        /// <summary>
        /// Reads through ExtensionInfo, so ExtensionInfo must be set before Id is used.
        /// </summary>
        public string Id {
            get { return ExtensionInfo.Identifier; }
        }

        public ExtensionInfo ExtensionInfo { get; set; }
        public string SourceFile { get; set; }
        public bool MatchingPluginFound { get; set; }

    }

    /// <summary>
    /// Cache entry linking a registration to the container that holds its created ExtensionBase.
    /// </summary>
    public class LoadedExtension {
        public ServiceContainer ServiceContainer { get; set; }
        public RegisteredExtension RegisteredExtension { get; set; }
    }
}
