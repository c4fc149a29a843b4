namespace MobileClientXT.Domain.Plugins
{
    /// <summary>
    /// Art eines Plugins (plugin-manifest.xml).
    /// </summary>
    public enum PluginType
    {
        ptExtension,
        ptReport,
        ptStationery,
        PluginFree
    }
}
