// Small working replacement for iBATIS.NET's Resources, written for this project from its callers:
// loads embedded resources named "Resource.Name, AssemblyName" and files relative to the application folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace IBatisNet.Common.Utilities
{
    public static class Resources
    {
        /// <summary>
        /// resource is "name, assembly". The manifest resource is "name" itself or, as the SDK names embedded files,
        /// "assembly.name" (the assembly's root namespace), ignoring case, or else the one resource ending in ".name" (e.g. with
        /// a source folder between); e.g. "IBatis.Config.sqlmap.config, MobileClientXT.Persistence" finds
        /// "MobileClientXT.Persistence.IBatis.Config.sqlmap.config" or "MobileClientXT.Persistence.src.IBatis.Config.sqlmap.config".
        /// Throws if none or several are there.
        /// </summary>
        public static XmlDocument GetEmbeddedResourceAsXmlDocument(string resource)
        {
            var doc = new XmlDocument();
            using (var stream = GetEmbeddedResourceStream(resource))
            {
                doc.Load(stream);
            }
            return doc;
        }

        internal static Stream GetEmbeddedResourceStream(string resource)
        {
            int comma = resource.LastIndexOf(',');
            if (comma < 0)
                throw new ArgumentException("Embedded resource '" + resource + "' must be given as 'Name, Assembly'.");
            string name = resource.Substring(0, comma).Trim();
            string assemblyName = resource.Substring(comma + 1).Trim();
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                                ?? Assembly.Load(assemblyName);
            string[] names = assembly.GetManifestResourceNames();
            string found = names.FirstOrDefault(n => n == name)
                           ?? names.FirstOrDefault(n => n == assemblyName + "." + name)
                           ?? names.FirstOrDefault(n => string.Equals(n, assemblyName + "." + name, StringComparison.OrdinalIgnoreCase)
                                                        || string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                string[] endings = names.Where(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase)).ToArray();
                if (endings.Length > 1)
                    throw new FileNotFoundException("Embedded resource '" + name + "' is ambiguous in assembly " + assemblyName + ": " + string.Join(", ", endings));
                found = endings.FirstOrDefault();
            }
            if (found == null)
                throw new FileNotFoundException("Embedded resource '" + name + "' not found in assembly " + assemblyName + ".");
            return assembly.GetManifestResourceStream(found);
        }

        internal static XmlDocument GetFileAsXmlDocument(string path)
        {
            if (!Path.IsPathRooted(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            var doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }
    }
}
