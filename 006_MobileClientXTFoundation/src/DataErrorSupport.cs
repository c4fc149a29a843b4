/*
 * Collects validation rules per member name and evaluates them on demand against the wrapped
 * instance; the indexer gives one member's messages, and Error gives those of every member.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Helper for IDataErrorInfo: runs the validation rules added for a member of the instance.
    /// </summary>
    public class DataErrorSupport
    {
        private readonly object instance;
        private readonly Dictionary<string, List<ValidationRuleDelegate>> validationRules = new Dictionary<string, List<ValidationRuleDelegate>>();

        public DataErrorSupport(object instance)
        {
            this.instance = instance ?? throw new ArgumentNullException(nameof(instance));
        }

        public DataErrorSupport AddValidationRule(string memberName, ValidationRuleDelegate validationRule)
        {
            // Rules for a member keep their order of addition, and adding the same rule twice runs
            // it twice.
            if (!validationRules.TryGetValue(memberName, out var rules))
                validationRules.Add(memberName, rules = new List<ValidationRuleDelegate>());
            rules.Add(validationRule);
            return this;
        }

        public string Error
        {
            // Members with no message are skipped; for example, error "A" on Name and none on Age
            // give just "A".
            get { return string.Join("\r\n", validationRules.Keys.Select(m => this[m]).Where(e => !string.IsNullOrEmpty(e))); }
        }

        public string this[string memberName]
        {
            get
            {
                if (memberName == null || !validationRules.TryGetValue(memberName, out var rules))
                    return string.Empty;
                // Each rule gets the instance and the member name; null or empty results are
                // dropped, and the rest are joined by CRLF.
                return string.Join("\r\n", rules.Select(r => r(instance, memberName)).Where(e => !string.IsNullOrEmpty(e)));
            }
        }
    }
}
