/*
 * SetupPluginCache builds the plugin cache, refreshing on request; lookups by id or PluginType
 * return permitted PluginInstance objects; InstallPlugin takes a file name, raw bytes and an MD5
 * string and returns an instance paired with a flag; GetCount returns a total.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Plugins;
using System;
using System.Collections.Generic;

namespace MobileClientXT.Applications.Services.Plugins
{
    /// <summary>
    /// Stellt alle Funktionalitäten zu Plugin-Verwaltung bereit.
    /// </summary>
    public interface IPluginManager
    {
        void SetupPluginCache(bool refresh);
        PluginInstance FindPermittedPluginInstanceById(String pluginId);
        List<PluginInstance> FindPermittedPluginByType(PluginType pluginType);
        Tuple<PluginInstance, bool> InstallPlugin(String filename, byte[] pluginData, String pluginDataMd5);
        int GetCount();
    }
}
