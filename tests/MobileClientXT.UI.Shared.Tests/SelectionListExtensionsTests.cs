/*
 * Checks that Refill replaces the whole content of an ObservableCollectionWithUpdatedTrigger and
 * only then calls UpdateFinishedAction, so the action sees the new items and not the old one.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.Behaviors;
using Xunit;

namespace MobileClientXT.UI.Shared.Tests
{
    public class SelectionListExtensionsTests
    {
        [Fact]
        public void RefillReplacesTheSelectionAndThenRunsTheUpdateFinishedAction()
        {
            // Wie SelectedItemsBehavior die SelectedElements eines Listen-Bildschirms nach einer Auswahländerung abgleicht.
            var selectedElements = new ObservableCollectionWithUpdatedTrigger<string> { "alt" };
            List<string> seenByAction = null;
            // Copying the list inside the action records its content at the moment of the call.
            selectedElements.UpdateFinishedAction = () => seenByAction = selectedElements.ToList();

            selectedElements.Refill(new[] { "P1", "P2" });

            Assert.Equal(new[] { "P1", "P2" }, selectedElements);
            Assert.Equal(new[] { "P1", "P2" }, seenByAction);
        }
    }
}
