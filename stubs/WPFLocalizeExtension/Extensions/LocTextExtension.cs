// Small working replacement for WPFLocalizeExtension, written for this project: a text named by dictionary
// ("Assembly:Dictionary") and key, with up to five format segments filled into its {0}..{4} placeholders.
using System;
using System.Globalization;
using WPFLocalizeExtension.BaseExtensions;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    public class LocTextExtension : BaseLocalizeExtension<string>
    {
        /// <summary>dictionary: "Assembly:Dictionary"; key: the text's name in it.</summary>
        public LocTextExtension(string dictionary, string key) : base(dictionary + ":" + key)
        {
        }

        public string FormatSegment1 { get; set; }

        public string FormatSegment2 { get; set; }

        public string FormatSegment3 { get; set; }

        public string FormatSegment4 { get; set; }

        public string FormatSegment5 { get; set; }

        /// <summary>The text with the format segments filled in (an unset segment is empty); a text that is no
        /// valid format string comes back as it is.</summary>
        public override string ResolveValue()
        {
            var text = base.ResolveValue();
            try
            {
                return string.Format(LocalizeDictionary.Instance.Culture, text,
                    FormatSegment1 ?? string.Empty, FormatSegment2 ?? string.Empty, FormatSegment3 ?? string.Empty,
                    FormatSegment4 ?? string.Empty, FormatSegment5 ?? string.Empty);
            }
            catch (FormatException)
            {
                return text;
            }
        }
    }
}
