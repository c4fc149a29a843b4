using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.UI.Shared.FilterEvaluators
{
    /// <summary>
    /// Katalogeinträge, deren Name den Filtertext enthält (ohne Groß-/Kleinschreibung).
    /// </summary>
    public class NameCatalogFilterEvaluator : IFilterEvaluator
    {
        public virtual bool Evaluate(object item, string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
                return true;

            var entry = item as CommonCatalogEntry;
            return entry != null && Contains(entry.Name, filterText);
        }

        protected static bool Contains(string value, string filterText)
        {
            return value != null && value.IndexOf(filterText, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
