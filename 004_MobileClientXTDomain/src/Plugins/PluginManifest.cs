/*
 * Describes a plugin package by id, version, name, content file and hash, and maps its plugin type
 * to a short file prefix.
 */
namespace MobileClientXT.Domain.Plugins
{
    public class PluginManifest
    {
        public const string DEFAULT_FILENAME = "plugin-manifest.xml";

        public string Id { get; set; }
        
        public string PluginVersion { get; set; }

        public string Name { get; set; }

        public string ContentFilename { get; set; }

        public string ContentHash { get; set; }

        public PluginType PluginType { get; set; }

        public string FilePrefix
        {
            get
            {
                switch (PluginType)
                {
                    case PluginType.ptExtension:
                        return "ext";

                    case PluginType.ptReport:
                        return "rep";

                    case PluginType.ptStationery:
                        return "sta";
                }

                // Any PluginType other than the three listed gives an empty prefix rather than an
                // exception.
                return "";
            }
        }
    }
}
