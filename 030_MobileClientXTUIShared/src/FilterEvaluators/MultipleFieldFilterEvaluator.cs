using System;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.UI.Shared.FilterEvaluators
{
    /// <summary>
    /// Passt, wenn eine der mit <see cref="SetCustomProperties"/> genannten Eigenschaften eines <typeparamref name="T"/>
    /// den Filtertext enthält (ohne Groß-/Kleinschreibung). Ohne genannte Eigenschaften wird ToString() durchsucht.
    /// </summary>
    public class MultipleFieldFilterEvaluator<T> : ICustomPropertiesFilterEvaluator where T : class
    {
        private string[] properties = new string[0];

        public void SetCustomProperties(string properties)
        {
            this.properties = (properties ?? string.Empty)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim())
                .Where(p => p.Length > 0)
                .ToArray();
        }

        public bool Evaluate(object item, string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
                return true;

            var typedItem = item as T;
            if (typedItem == null)
                return false;

            var values = properties.Length == 0
                ? new[] { typedItem.ToString() }
                : properties.Select(p => Convert.ToString(CommonUtils.GetNestedPropertyValue(typedItem, p, '.')));

            return values.Any(v => v != null && v.IndexOf(filterText, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }
    }
}
