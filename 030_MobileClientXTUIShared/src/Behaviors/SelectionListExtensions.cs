using System.Collections;
using MobileClientXT.Foundation;

namespace MobileClientXT.UI.Shared.Behaviors
{
    /// <summary>
    /// Abgleich einer gebundenen Auswahl-Liste ohne WPF-Typen (von <see cref="SelectedItemsBehavior"/> genutzt).
    /// </summary>
    public static class SelectionListExtensions
    {
        /// <summary>
        /// Befüllt <paramref name="list"/> neu mit <paramref name="items"/>; ist die Liste ein <see cref="IListWithUpdateTrigger"/>,
        /// wird danach ihre UpdateFinishedAction aufgerufen.
        /// </summary>
        public static void Refill(this IList list, IEnumerable items)
        {
            list.Clear();
            foreach (var item in items)
                list.Add(item);

            var trigger = list as IListWithUpdateTrigger;
            if (trigger != null && trigger.UpdateFinishedAction != null)
                trigger.UpdateFinishedAction();
        }
    }
}
