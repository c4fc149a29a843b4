/*
 * Collects, during one sync run, the plugins the server permits, and saves them as plugin
 * permissions only when the run succeeds. PrepareProcessor empties the collected set, and
 * ImportEntity is called once for each received plugin record. FinalizeProcessor then hands the
 * collected entries to the permission manager. A record that carries file content is installed
 * through the plugin manager, and the manifest id and version of the installed plugin become the
 * permitted entry. A record without content reuses an already stored permission with the same
 * external id. Within one run, only the first entry for each manifest id is kept.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Applications.Services.Plugins;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorPlugins : AbstractImportProcessor
    {
        private readonly IPluginManager pluginManager;
        private readonly IPluginPermissionManager pluginPermissionManager;
        /// <summary>
        /// Keyed by the plugin id from the manifest, not by the external id. It holds only the
        /// entries gathered between PrepareProcessor and FinalizeProcessor.
        /// </summary>
        private readonly Dictionary<string, PermittedPluginVersion> activePlugins;

        public ImportProcessorPlugins(CompositionContainer container)
            : base(container)
        {
            this.activePlugins = new Dictionary<string, PermittedPluginVersion>();
            this.pluginManager = container.GetExportedValue<IPluginManager>();
            this.pluginPermissionManager = container.GetExportedValue<IPluginPermissionManager>();
        }

        /// <summary>
        /// Returns 1 only when the install result's second item is true. It returns 0 when the
        /// record has no idPlugin, when InstallPlugin returns null, or when the record only
        /// re-permits a stored plugin.
        /// </summary>
        public int ImportEntity(pluginsType plugin)
        {
            int result = 0;
            if (string.IsNullOrEmpty(plugin.idPlugin))
            {
                logger.Warn("Received plugin data contains no 'idPlugin' and will not be added. [id:{0}, file:{1}]", plugin.id, plugin.dateiname);
                return result;
            }

            // An empty byte array is handled like missing content, so the record falls back to
            // looking up an existing permission.
            if (plugin.filecontent != null && plugin.filecontent.Count() > 0)
            {
                var installed = this.pluginManager.InstallPlugin(plugin.dateiname, plugin.filecontent, plugin.hash);
                if (installed != null)
                {
                    PluginInstance ipl = installed.Item1;
                    result = (installed.Item2) ? 1 : 0;

                    PermittedPluginVersion ppv = new PermittedPluginVersion();
                    ppv.ExternalId = plugin.idPlugin;
                    ppv.Id = ipl.PluginManifest.Id;
                    ppv.Version = ipl.PluginManifest.PluginVersion;
                    TryAddPermittedPluginVersion(ppv);
                }
            }
            else
            {
                List<PermittedPluginVersion> permissions = this.pluginPermissionManager.GetAllPermissions();
                // External ids are compared ordinally. If no stored permission matches, nothing is
                // added, and that plugin is missing from the set persisted at the end of the run.
                PermittedPluginVersion ppv = permissions.FirstOrDefault(pp => string.Equals(pp.ExternalId, plugin.idPlugin));
                if (ppv != null)
                {
                    TryAddPermittedPluginVersion(ppv);
                }
            }

            return result;
        }

        private void TryAddPermittedPluginVersion(PermittedPluginVersion ppv)
        {
            // On a duplicate id the first entry wins and later ones are only logged. For example,
            // if two records in one run resolve to manifest id X with versions 1 and 2, only
            // version 1 is persisted.
            if (!this.activePlugins.ContainsKey(ppv.Id))
            {
                this.activePlugins.Add(ppv.Id, ppv);
            }
            else
            {
                logger.Warn("A plugin with the same id has already been registered. The plugin with id: {0}, version {1}, externalId {2} won't be permitted!", ppv.Id, ppv.Version, ppv.ExternalId);
            }
        }

        public override void PrepareProcessor()
        {
            this.activePlugins.Clear();
        }

        public override void FinalizeProcessor(SyncJobResult result)
        {
            if (result.IsSuccessful)
            {
                // On a failed run the stored permissions stay as they were. The collected entries
                // are dropped at the next PrepareProcessor.
                this.pluginPermissionManager.PersistPermissions(this.activePlugins.Values.ToList());
            }
        }
    }
}
