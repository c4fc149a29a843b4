/*
 * Resolves localized strings from a WPFLocalizeExtension resource dictionary, filling up to five
 * format segments by reflection.
 */
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Services {
    public class I18N {
        public string DictionaryId { get; private set; }

        public I18N(string dict) {
            // A null or empty name falls back to the application's PersonalisableDataRes
            // dictionary.
            DictionaryId = string.IsNullOrEmpty(dict)? "MobileClientXT.Applications:Loc.PersonalisableDataRes" : dict;
        }

        public string Loc(string resId, params object[] stringParams) {
            LocTextExtension returnValue = new LocTextExtension(DictionaryId, resId);
            if (stringParams != null && stringParams.Length > 0) {
                // Only five parameters are accepted, because only the properties FormatSegment1 to
                // FormatSegment5 are set.
                if (stringParams.Length > 5) {
                    throw new System.NotSupportedException("Not more than 5 Parameters are supported by WPFLocalizeExtension");   
                }
                int paramsIndex = 1;
                foreach (object param in stringParams) {
                    // Parameters fill segments in order. For example, Loc("Key", "a", 7) sets
                    // FormatSegment1 to "a" and FormatSegment2 to "7". Each parameter must be
                    // non-null, because ToString is called on it.
                    returnValue.GetType().GetProperty("FormatSegment"+paramsIndex).SetValue(returnValue, param.ToString(), null);
                    paramsIndex++;
                }
            }
            return returnValue.ResolveValue();
        } 

    }
}
