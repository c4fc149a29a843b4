using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.UI.Shared.FilterEvaluators
{
    /// <summary>
    /// Katalogeinträge, deren Code mit dem Filtertext beginnt oder deren Name ihn enthält.
    /// </summary>
    public class CodeNameCatalogFilterEvaluator : NameCatalogFilterEvaluator
    {
        public override bool Evaluate(object item, string filterText)
        {
            if (base.Evaluate(item, filterText))
                return true;

            var entry = item as CommonCatalogEntry;
            return entry != null && entry.Code != null && entry.Code.StartsWith(filterText, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
