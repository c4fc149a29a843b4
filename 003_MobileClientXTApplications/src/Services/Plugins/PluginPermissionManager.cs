/*
 * Reads and writes plugin permissions stored as XML in plugin-config.xml in the plugins directory.
 * Each public call loads the file anew. Lookups and updates are scoped to the group given by
 * FbGlobal.Current.ToString(), so only that group's entries are returned or replaced. A missing
 * file acts as an empty permission set, and PersistPermissions rewrites the whole file after
 * replacing the current group's entries.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using MobileClientXT.Persistence.Services;
using System.IO;
using System.Xml.Serialization;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.Applications.Services.Plugins
{
    [Export(typeof(IPluginPermissionManager))]
    public class PluginPermissionManager : IPluginPermissionManager
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private const string PLUGIN_PERMISSON_FILENAME_S = "plugin-config.xml";

        [ImportingConstructor]
        public PluginPermissionManager()
        {
        }

        /// <summary>
        /// The file is read on every call, so edits to it take effect on the next lookup.
        /// </summary>
        public PermittedPluginVersion GetPermittedPluginVersion(string id)
        {
            PluginPermissions pluginPermissions = LoadPermissions();
            if (pluginPermissions != null)
            {
                return pluginPermissions.GetPermittedPluginVersion(id, FbGlobal.Current.ToString());
            }
            return null;
        }

        public List<PermittedPluginVersion> GetAllPermissions()
        {
            PluginPermissions pluginPermissions = LoadPermissions();
            if (pluginPermissions != null)
            {
                return pluginPermissions.ListAll(FbGlobal.Current.ToString());
            }
            return new List<PermittedPluginVersion>();
        }

        private PluginPermissions LoadPermissions()
        {
            PluginPermissions pluginPermissions = null;
            string filePath = Path.Combine(CommonUtils.GetPluginsDirectory(true), PLUGIN_PERMISSON_FILENAME_S);

            // With no file yet, an empty permission set is returned, so lookups find nothing and
            // PersistPermissions starts from empty.
            if (!File.Exists(filePath))
            {
                return new PluginPermissions();
            }

            XmlSerializer serializer = new XmlSerializer(typeof(PluginPermissions));
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                // A malformed file makes Deserialize throw InvalidOperationException, which is not
                // caught here.
                pluginPermissions = (PluginPermissions)serializer.Deserialize(fileStream);
            }

            return pluginPermissions;
        }

        public void PersistPermissions(List<PermittedPluginVersion> permissions)
        {
            // A null list leaves the file untouched.
            if (permissions != null)
            {
                PluginPermissions pluginPermissions = LoadPermissions();
                pluginPermissions.ReplaceForGroup(permissions,FbGlobal.Current.ToString());

                XmlSerializer serializer = new XmlSerializer(typeof(PluginPermissions));
                string filePath = Path.Combine(CommonUtils.GetPluginsDirectory(true), PLUGIN_PERMISSON_FILENAME_S);
                // FileMode.Create truncates the file, so entries of other groups survive only
                // because they were loaded above and are written back together.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                {
                    serializer.Serialize(fileStream, pluginPermissions);
                }
            }
        }
    }
}
