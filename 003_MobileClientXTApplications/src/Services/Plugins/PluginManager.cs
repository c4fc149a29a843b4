/*
 * Keeps an in-memory list of loaded PluginInstance objects built from the package files in the
 * plugins directory, and answers which of them are permitted. SetupPluginCache scans the directory
 * and loads each package through PluginInstance.LoadFromFile, dropping any whose manifest Id and
 * version are already cached. The Find methods filter the cache against the version that
 * IPluginPermissionManager reports as permitted for each Id. InstallPlugin checks received bytes
 * against an expected MD5, loads them to validate the manifest, and writes them to the plugins
 * directory under a name built from the manifest; it does not add the instance to the cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.Services.Plugins
{
    [Export(typeof(IPluginManager))]
    public class PluginManager : IPluginManager
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IPluginPermissionManager pluginPermissionManager;

        /// <summary>
        /// Cached instances in load order; SetupPluginCache keeps at most one per manifest Id and
        /// version, the first one loaded.
        /// </summary>
        private List<PluginInstance> pluginCache;

        [ImportingConstructor]
        public PluginManager(IPluginPermissionManager pluginPermissionManager)
        {
            this.pluginPermissionManager = pluginPermissionManager;
            this.pluginCache = new List<PluginInstance>();
        }

        /// <summary>
        /// Set up the cache of available plugins
        /// </summary>
        /// <param name="refresh"></param>
        public void SetupPluginCache(bool refresh)
        {
            // With refresh false the cache is rebuilt from scratch; with refresh true existing
            // entries stay and only files whose path equals no cached instance's PluginFile are
            // loaded.
            if(!refresh)
            {
                this.pluginCache.Clear();
            }

            var pluginDir = CommonUtils.GetPluginsDirectory(true);
            var filenames = new List<string>();
            // *.plugin files are listed before *.zip files, so when both carry the same Id and
            // version the .plugin one is kept.
            filenames.AddRange(Directory.GetFiles(pluginDir, "*.plugin", SearchOption.TopDirectoryOnly));
            filenames.AddRange(Directory.GetFiles(pluginDir, "*.zip", SearchOption.TopDirectoryOnly));

            foreach (var pluginFilename in filenames)
            {
                // Each file is loaded inside its own try, so a broken package is logged and the
                // scan continues with the next file.
                try
                {
                    var create = true;
                    if (refresh)
                    {
                        create = this.pluginCache.FirstOrDefault(pi => pi.PluginFile.Equals(pluginFilename)) == null;
                    }

                    if (create)
                    {
                        var pluginInst = new PluginInstance();
                        pluginInst.LoadFromFile(pluginFilename);
                        // A second package with the same Id and version is still loaded, then
                        // dropped with a warning; both values are compared ordinally.
                        if (!this.ContainsPluginWithIdAndVersion(pluginInst.PluginManifest.Id, pluginInst.PluginManifest.PluginVersion))
                        {
                            this.pluginCache.Add(pluginInst);
                        }
                        else
                        {
                            logger.Warn("Plugin '" + pluginFilename + "' has already been loaded", pluginFilename);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Registering plugin '" + pluginFilename + "' failed", ex);
                }
            }
        }

        /// <summary>
        /// During recovery mode, we search for a permitted plugin
        /// </summary>
        /// <param name="pluginId"></param>
        /// <returns></returns>
        public PluginInstance FindPermittedPluginInstanceById(string pluginId)
        {
            // Returns null when there is no permission manager, no permission entry or no version
            // in it; otherwise it returns the first cached instance whose Id and version both
            // equal the permitted ones, or null if none is cached.
            PluginInstance result = null;
            if (pluginPermissionManager != null)
            {
                var permittedPlugin = pluginPermissionManager.GetPermittedPluginVersion(pluginId);
                if (permittedPlugin != null && permittedPlugin.Version != null)
                {
                    // in recovery mode we may overwrite the current plugins if we found a new and versionised plugin
                    result = pluginCache.FirstOrDefault(pi => string.Equals(pi.PluginManifest.Id, pluginId) && string.Equals(pi.PluginManifest.PluginVersion, permittedPlugin.Version));
                }
            }
            return result;
        }

        /// <summary>
        /// Find all compatible plugins
        /// </summary>
        /// <param name="pluginType"></param>
        /// <returns></returns>
        public List<PluginInstance> FindPermittedPluginByType(MobileClientXT.Domain.Plugins.PluginType pluginType)
        {
            // An empty list comes back when there is no permission manager. A cached plugin of the
            // requested type is kept only when its version equals the version permitted for its
            // Id, so one without a permission entry is never returned.
            List<PluginInstance> result = new List<PluginInstance>();
            if (pluginPermissionManager != null)
            {
                var all = pluginCache.Where(pi => pi.PluginManifest.PluginType == pluginType);
                foreach(var pi in all) 
                {
                    // With PluginPermissionManager, each call reads the permission XML file again,
                    // once per matching plugin.
                    var permittedPlugin = pluginPermissionManager.GetPermittedPluginVersion(pi.PluginManifest.Id);
                    if (permittedPlugin != null && permittedPlugin.Version != null && string.Equals(pi.PluginManifest.PluginVersion, permittedPlugin.Version))
                    {
                        result.Add(pi);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Install plugin on demand
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pluginData"></param>
        /// <param name="pluginDataMd5"></param>
        /// <returns>null if this plugin has already been installed</returns>
        public Tuple<PluginInstance, bool> InstallPlugin(string filename, byte[] pluginData, string pluginDataMd5)
        {
            PluginInstance result = null;
            bool installed = true;
            // Empty data or a missing expected hash only logs a warning and leads to a null
            // return, while a mismatching hash throws PluginManagerException.
            if (pluginData != null && pluginData.Count() > 0 && !string.IsNullOrEmpty(pluginDataMd5))
            {
                string md5 = CommonUtils.GetMd5(pluginData);
                // The comparison ignores case, so upper- and lower-case hex strings of the same
                // digest match.
                if (string.Equals(md5, pluginDataMd5, StringComparison.OrdinalIgnoreCase))
                {
                    result = new PluginInstance();
                    // The hash was checked above, so none is computed here. LoadFromStream throws
                    // on a bad package, so past this call the instance is loaded and verified.
                    result.LoadFromStream(new MemoryStream(pluginData), false);

                    if (result.IsLoadedAndVerified)
                    {
                        // The target name is prefix-Id-version.plugin, e.g. prefix onMobile, Id
                        // abc and version 1.2 give onMobile-abc-1.2.plugin. The filename argument
                        // appears only in log and exception text.
                        string newPluginFile = Path.Combine(CommonUtils.GetPluginsDirectory(true), string.Format("{0}-{1}-{2}.{3}", result.PluginManifest.FilePrefix, result.PluginManifest.Id, result.PluginManifest.PluginVersion, "plugin"));
                        if (File.Exists(newPluginFile))
                        {
                            // check the cs of the exisiting file. only delete it if cs is not
                            string plugincscheck = this.CalcMd5FromFile(newPluginFile);
                            // If the same content is already on disk, the file is kept and the
                            // returned flag is false; if the content differs, the old file is
                            // deleted and the new bytes are written.
                            if (string.Equals(pluginDataMd5, plugincscheck, StringComparison.OrdinalIgnoreCase))
                            {
                                installed = false;
                                logger.Info("Keeping installed plugin file {0} -> md5 of installed and received plugin {1} are the same.", newPluginFile, pluginDataMd5);
                            }
                            else
                            {
                                logger.Info("Updating installed plugin -> the plugin {0} already exists and md5 of received plugin {1} and installed plugin {2} is different.", newPluginFile, pluginDataMd5, plugincscheck);
                                File.Delete(newPluginFile);
                            }
                        }

                        if (installed)
                        {
                            // CreateNew fails if a file with this name exists, which is why a
                            // differing file is deleted first.
                            using (FileStream fs = new FileStream(newPluginFile, FileMode.CreateNew))
                            {
                                fs.Write(pluginData, 0, pluginData.Length);
                            }
                            logger.Info("Successfully installed plugin file '{0}' Size:{1}", newPluginFile, pluginData.Length);
                        }   
                    }
                }
                else
                {
                    throw new PluginManagerException(string.Format("plugin data verification failed. [pluginname: {0}, calculated MD5: {1}, expected MD5: {2}]", filename, md5, pluginDataMd5));
                }
            }
            else
            {
                logger.Warn("Can not validate empty plugin data or use emtpy hash. [pluginname: {0}]", filename);
            }

            // Returns null when validation was skipped; otherwise it returns the loaded instance
            // and whether the file was written, which is false when an identical file was already
            // installed.
            if (result == null)
            {
                return null;
            }

            return new Tuple<PluginInstance, bool>(result, installed);
        }

        /// <summary>
        /// Reads the whole file into memory and hashes it with the same CommonUtils.GetMd5 helper
        /// used for received data, so the two strings are comparable.
        /// </summary>
        private string CalcMd5FromFile(string filename)
        {
            string md5 = "";

            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open))
            {
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                md5 = CommonUtils.GetMd5(buffer);
                fs.Close();
            }
            return md5;
        }

        public int GetCount()
        {
            return pluginCache.Count;
        }

        /// <summary>
        /// Instances without a manifest never match; Id and version use ordinal, case-sensitive
        /// comparison.
        /// </summary>
        public bool ContainsPluginWithIdAndVersion(string id, string version)
        {
            return this.pluginCache.Any(pi => pi.PluginManifest != null && string.Equals(pi.PluginManifest.Id, id) && string.Equals(pi.PluginManifest.PluginVersion, version));
        }
    }

    /// <summary>
    /// Plugin manager exception
    /// </summary>
    public class PluginManagerException : Exception
    {
        /// <summary>
        /// Raised by InstallPlugin when the MD5 of the received data differs from the expected one.
        /// </summary>
        public PluginManagerException(String message) : base(message) { }      
    }
}
