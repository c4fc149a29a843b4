/*
 * Checks catalog filter evaluators used for list columns. One is the generic multi-field
 * evaluator, built by reflection for a type known only at run time. The others are the code/name
 * and name-only evaluators. Text matching ignores case and finds parts of a field, while codes
 * match only as a prefix.
 */
using System;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.UI.Shared.FilterEvaluators;
using Xunit;

namespace MobileClientXT.UI.Shared.Tests
{
    public class FilterEvaluatorTests
    {
        [Fact]
        public void ChecklistCatalogCellFilterMatchesAnyDisplayFieldOfItsCatalogType()
        {
            // So baut DocumentKontrolleBaseChecklistView den Filter einer Katalogspalte: Typ zur Laufzeit, Anzeigefelder mit ";".
            var evaluator = (ICustomPropertiesFilterEvaluator)Activator.CreateInstance(
                typeof(MultipleFieldFilterEvaluator<>).MakeGenericType(typeof(BehoerdenPersonalCatalogEntry)));
            // Field names are joined with a semicolon, the form in which SetCustomProperties takes
            // them.
            evaluator.SetCustomProperties(string.Join(";", new[] { "Code", "Name" }));
            var entry = new BehoerdenPersonalCatalogEntry { Code = "K17", Name = "Müller, Anna" };

            Assert.True(evaluator.Evaluate(entry, "k1"));
            Assert.True(evaluator.Evaluate(entry, "ANNA"));
            Assert.False(evaluator.Evaluate(entry, "Meier"));
            // Einträge eines anderen Typs passen nie, ein leerer Filter passt immer.
            Assert.False(evaluator.Evaluate(new AnredenCatalogEntry { Name = "Anna" }, "Anna"));
            Assert.True(evaluator.Evaluate(entry, ""));
        }

        [Fact]
        public void CodeNameFilterTakesCodePrefixOrNamePartWhileNameFilterTakesNameOnly()
        {
            var entry = new HierarchicalCatalogEntry { Code = "0815", Name = "Hackfleisch" };

            // With code 0815, 08 matches as a prefix but 15 does not, while fleisch matches inside
            // the name.
            Assert.True(new CodeNameCatalogFilterEvaluator().Evaluate(entry, "08"));
            Assert.False(new CodeNameCatalogFilterEvaluator().Evaluate(entry, "15"));
            Assert.True(new CodeNameCatalogFilterEvaluator().Evaluate(entry, "fleisch"));
            Assert.False(new NameCatalogFilterEvaluator().Evaluate(entry, "08"));
            // Passing a plain string instead of a catalog entry gives false even though the text
            // occurs in it.
            Assert.False(new NameCatalogFilterEvaluator().Evaluate("Hackfleisch", "fleisch"));
        }
    }
}
