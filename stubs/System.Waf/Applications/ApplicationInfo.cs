// Small working replacement for WAF's System.Waf.Applications.ApplicationInfo, written for this project from its
// callers: the product name of the running program (window title).
using System.Reflection;

namespace System.Waf.Applications
{
    public static class ApplicationInfo
    {
        /// <summary>The AssemblyProduct of the entry assembly, else its name.</summary>
        public static string ProductName
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry == null) { return string.Empty; }
                var product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(entry, typeof(AssemblyProductAttribute));
                return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : entry.GetName().Name;
            }
        }
    }
}
