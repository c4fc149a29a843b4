// Small working replacement for WPFLocalizeExtension, written for this project: the XAML markup {lex:Loc Key}.
// Key is "Assembly:Dictionary:Key", "Dictionary:Key" or "Key"; missing parts come from the
// ResxLocalizationProvider.DefaultAssembly/DefaultDictionary of the target or of the XAML root. The text is set
// again on the target when LocalizeDictionary.Instance.Culture changes.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Xaml;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace WPFLocalizeExtension.Extensions
{
    [MarkupExtensionReturnType(typeof(object))]
    public class LocExtension : MarkupExtension
    {
        private static readonly List<LocExtension> boundExtensions = new List<LocExtension>();
        private WeakReference target;
        private DependencyProperty targetProperty;
        private string assembly;
        private string dictionary;
        private string key;

        static LocExtension()
        {
            LocalizeDictionary.Instance.CultureChanged += (s, e) => UpdateBoundTargets();
        }

        public LocExtension()
        {
        }

        public LocExtension(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Key is the only property this stub offers, while the library's LocExtension also has
        /// others, such as Converter and ForceCulture, so XAML that sets those fails to load
        /// against this stub.
        /// </summary>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var valueTarget = serviceProvider != null ? serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget : null;
            var rootProvider = serviceProvider != null ? serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider : null;
            if (valueTarget == null)
            {
                LocalizeDictionary.ParseKey(Key, ref assembly, ref dictionary, out key);
                return LocalizeDictionary.Instance.GetText(assembly, dictionary, key);
            }

            return ProvideValueForTarget(valueTarget.TargetObject, valueTarget.TargetProperty, rootProvider != null ? rootProvider.RootObject : null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private object ProvideValueForTarget(object targetObject, object property, object rootObject)
        {
            var targetElement = targetObject as DependencyObject;
            var rootElement = rootObject as DependencyObject;
            assembly = targetElement != null ? ResxLocalizationProvider.GetDefaultAssembly(targetElement) : null;
            dictionary = targetElement != null ? ResxLocalizationProvider.GetDefaultDictionary(targetElement) : null;
            if (assembly == null && rootElement != null)
            {
                assembly = ResxLocalizationProvider.GetDefaultAssembly(rootElement);
            }

            if (dictionary == null && rootElement != null)
            {
                dictionary = ResxLocalizationProvider.GetDefaultDictionary(rootElement);
            }

            LocalizeDictionary.ParseKey(Key, ref assembly, ref dictionary, out key);

            var dependencyProperty = property as DependencyProperty;
            if (targetElement != null && dependencyProperty != null)
            {
                target = new WeakReference(targetElement);
                targetProperty = dependencyProperty;
                lock (boundExtensions)
                {
                    boundExtensions.Add(this);
                }
            }

            return LocalizeDictionary.Instance.GetText(assembly, dictionary, key);
        }

        private static void UpdateBoundTargets()
        {
            List<LocExtension> extensions;
            lock (boundExtensions)
            {
                boundExtensions.RemoveAll(ext => !ext.target.IsAlive);
                extensions = new List<LocExtension>(boundExtensions);
            }

            foreach (var extension in extensions)
            {
                var element = extension.target.Target as DependencyObject;
                if (element == null)
                {
                    continue;
                }

                var text = LocalizeDictionary.Instance.GetText(extension.assembly, extension.dictionary, extension.key);
                if (element.CheckAccess())
                {
                    element.SetValue(extension.targetProperty, text);
                }
                else
                {
                    element.Dispatcher.BeginInvoke(new Action(() => element.SetValue(extension.targetProperty, text)));
                }
            }
        }
    }
}
