namespace MobileClientXT.UI.Shared.FilterEvaluators
{
    /// <summary>
    /// Entscheidet, ob ein Eintrag zu einem eingegebenen Filtertext passt (Auswahllisten, Katalogbaum).
    /// </summary>
    public interface IFilterEvaluator
    {
        /// <summary>
        /// True, wenn <paramref name="item"/> zum Filtertext passt. Ein leerer Filtertext passt immer.
        /// </summary>
        bool Evaluate(object item, string filterText);
    }
}
