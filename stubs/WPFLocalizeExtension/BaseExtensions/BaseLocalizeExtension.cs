// Small working replacement for WPFLocalizeExtension, written for this project: the base of the localizing
// markup extensions. Names a text by Assembly, Dict and Key; ResolveValue looks it up in LocalizeDictionary.
using System;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.BaseExtensions
{
    public abstract class BaseLocalizeExtension<TValue> : MarkupExtension
    {
        protected BaseLocalizeExtension()
        {
        }

        /// <summary>key: "Assembly:Dictionary:Key".</summary>
        protected BaseLocalizeExtension(string key)
        {
            string assembly = null;
            string dictionary = null;
            string plainKey;
            LocalizeDictionary.ParseKey(key, ref assembly, ref dictionary, out plainKey);
            Assembly = assembly;
            Dict = dictionary;
            Key = plainKey;
        }

        public string Assembly { get; set; }

        public string Dict { get; set; }

        public string Key { get; set; }

        /// <summary>The text for the current LocalizeDictionary culture.</summary>
        public virtual TValue ResolveValue()
        {
            return (TValue)(object)LocalizeDictionary.Instance.GetText(Assembly, Dict, Key);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ResolveValue();
        }
    }
}
