// Small working replacement for WPFLocalizeExtension, written for this project: the current UI culture of all
// localized texts and the lookup of a text by assembly, dictionary and key. A dictionary is the embedded
// resource "<Assembly>.<Dictionary>.resources" or, failing that, the one whose name ends in ".<Dictionary>.resources"
// (so "Client:Presentation.Views.XRes" finds "MobileClientXT.Presentation.Views.XRes.resources"). Uses no WPF type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();
        private readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();
        private CultureInfo culture;

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        /// <summary>Culture of every lookup; the thread's UI culture until set. Setting it updates the XAML texts.</summary>
        public CultureInfo Culture
        {
            get { return culture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                culture = value;
                CultureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler CultureChanged;

        /// <summary>
        /// Splits "Assembly:Dictionary:Key", "Dictionary:Key" or "Key"; missing parts keep the given defaults.
        /// </summary>
        internal static void ParseKey(string fullKey, ref string assembly, ref string dictionary, out string key)
        {
            var parts = (fullKey ?? string.Empty).Split(':');
            key = parts[parts.Length - 1];
            if (parts.Length >= 2)
            {
                dictionary = parts[parts.Length - 2];
            }

            if (parts.Length >= 3)
            {
                assembly = parts[parts.Length - 3];
            }
        }

        /// <summary>The text of key in the dictionary of the named assembly, for Culture; the key itself when none is found.</summary>
        internal string GetText(string assembly, string dictionary, string key)
        {
            var resourceManager = GetResourceManager(assembly, dictionary);
            var text = resourceManager != null ? resourceManager.GetString(key, Culture) : null;
            return text ?? key;
        }

        private ResourceManager GetResourceManager(string assemblyName, string dictionary)
        {
            if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(dictionary))
            {
                return null;
            }

            var cacheKey = assemblyName + ":" + dictionary;
            lock (resourceManagers)
            {
                ResourceManager resourceManager;
                if (!resourceManagers.TryGetValue(cacheKey, out resourceManager))
                {
                    var assembly = FindAssembly(assemblyName);
                    if (assembly != null)
                    {
                        var names = assembly.GetManifestResourceNames();
                        var exact = assemblyName + "." + dictionary + ".resources";
                        var resourceName = names.FirstOrDefault(n => n == exact)
                            ?? names.FirstOrDefault(n => n == dictionary + ".resources" || n.EndsWith("." + dictionary + ".resources", StringComparison.Ordinal));
                        if (resourceName != null)
                        {
                            resourceManager = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly);
                        }
                    }

                    resourceManagers[cacheKey] = resourceManager;
                }

                return resourceManager;
            }
        }

        private static Assembly FindAssembly(string assemblyName)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (loaded != null)
            {
                return loaded;
            }

            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }
    }
}
