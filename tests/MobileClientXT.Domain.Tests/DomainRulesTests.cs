/*
 * Tests domain rules that editing and sync depend on. They cover the validation messages of
 * BetriebsPersonal, which MutableState values allow editing or sending, and deadline arithmetic
 * from a start date or between two dates. They also cover linking hierarchical catalog entries to
 * their parent's Id and how a visit's start and end follow the activities added to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Domain.Catalogs;
using Xunit;

namespace MobileClientXT.Domain.Tests
{
    public class DomainRulesTests
    {
        [Fact]
        public void BetriebsPersonalNeedsASurnameAndASalutationOnlyWithoutExternalId()
        {
            // A surname of spaces counts as empty; the salutation is checked under the property
            // name Anrede2.
            IDataErrorInfo personal = new BetriebsPersonal { Nachname = "  " };

            Assert.Equal("Der Nachname darf nicht leer sein.", personal["Nachname"]);
            Assert.Equal("Die Anrede darf nicht leer sein.", personal["Anrede2"]);

            // With an ExternalId set, both checks return an empty string and Error is null or
            // empty.
            var fromServer = new BetriebsPersonal { Nachname = "Meyer", ExternalId = "4711" };
            Assert.Equal("", ((IDataErrorInfo)fromServer)["Anrede2"]);
            Assert.Equal("", ((IDataErrorInfo)fromServer)["Nachname"]);
            Assert.True(string.IsNullOrEmpty(((IDataErrorInfo)fromServer).Error));

            var unchecked_ = new BetriebsPersonal();
            // After DisableValidation even an empty surname reports no error.
            unchecked_.DisableValidation();
            Assert.Equal("", ((IDataErrorInfo)unchecked_)["Nachname"]);
        }

        [Fact]
        public void EntitiesBeingSentCannotBeEditedButCanBeSentAgain()
        {
            // TRANSMISSION_INITIATED is missing from the edit states but present in the
            // transmission states, and TRANSMITTED is in neither.
            var edit = Transferable.GetValidEditStates();
            var send = Transferable.GetValidTransimissionStates();

            Assert.DoesNotContain(MutableState.TRANSMISSION_INITIATED, edit);
            Assert.Contains(MutableState.TRANSMISSION_INITIATED, send);
            Assert.DoesNotContain(MutableState.TRANSMITTED, edit);
            Assert.DoesNotContain(MutableState.TRANSMITTED, send);
            // Das Gegenstück der Bearbeitungszustände sind genau die übrigen Zustände.
            var inverted = Transferable.GetInvertedStates(edit);
            Assert.Contains(MutableState.TRANSMISSION_INITIATED, inverted);
            Assert.Empty(inverted.Intersect(edit));
            // Disjoint sets whose sizes add up to the number of MutableState values together cover
            // every state exactly once.
            Assert.Equal(Enum.GetValues(typeof(MutableState)).Length, inverted.Length + edit.Length);
        }

        [Fact]
        public void DeadLineIsAddedFromMidnightWithMonthsTruncatedAndClamped()
        {
            // Start is 31 January 2024 at 15:30; 2024 is a leap year.
            var start = new DateTime(2024, 1, 31, 15, 30, 0);

            // Months: 1.9 is cut to 1, counted from midnight of 31 January, and lands on the last
            // day of February, the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), new DeadLine { Unit = DeadLineUnit.dluMonths, Value = 1.9 }.AddDeadLineToDate(start));
            // Weeks keep their fraction: 1.5 weeks is 10.5 days from midnight of 31 January, which
            // gives 10 February at 12:00.
            Assert.Equal(new DateTime(2024, 2, 10, 12, 0, 0), new DeadLine { Unit = DeadLineUnit.dluWeeks, Value = 1.5 }.AddDeadLineToDate(start));
            // dluNow ignores the Value of 3 and gives midnight of the start day.
            Assert.Equal(new DateTime(2024, 1, 31), new DeadLine { Unit = DeadLineUnit.dluNow, Value = 3 }.AddDeadLineToDate(start));
        }

        [Fact]
        public void DeadLineFromTwoDatesCountsWholeDaysAndNeverGoesNegative()
        {
            var deadLine = new DeadLine { Unit = DeadLineUnit.dluYears, Value = 2 };

            // From 23:00 to 01:00 the next day is only two hours but crosses one midnight, so the
            // count is 1, and the unit switches from years to days.
            deadLine.SetByDateDelta(new DateTime(2024, 5, 1, 23, 0, 0), new DateTime(2024, 5, 2, 1, 0, 0));
            Assert.Equal(1, deadLine.Value);
            Assert.Equal(DeadLineUnit.dluDays, deadLine.Unit);

            // An end one month before the start gives 0, not a negative count.
            deadLine.SetByDateDelta(new DateTime(2024, 5, 2), new DateTime(2024, 4, 2));
            Assert.Equal(0, deadLine.Value);
        }

        [Fact]
        public void CatalogTreeLinksChildrenToTheIdOfTheirParent()
        {
            // ParentExternalId is a string matched against the numeric ExternalId of another
            // entry; the entry with "-1" ends as a root with no RealParentId.
            var root = new HierarchicalCatalogEntry { Id = "a", ExternalId = 1, ParentExternalId = "-1" };
            var child = new HierarchicalCatalogEntry { Id = "b", ExternalId = 2, ParentExternalId = "1" };
            // Parent "99" matches no entry, so this entry's RealParentId stays null.
            var orphan = new HierarchicalCatalogEntry { Id = "c", ExternalId = 3, ParentExternalId = "99" };

            HierarchicalCatalogEntry.SetRealParentIdOfAllEntries(new List<HierarchicalCatalogEntry> { root, child, orphan });

            Assert.True(root.IsRoot);
            Assert.Null(root.RealParentId);
            Assert.Equal("a", child.RealParentId);
            Assert.Null(orphan.RealParentId);
            // A second entry with the same ExternalId 1 makes the call throw ArgumentException.
            Assert.Throws<ArgumentException>(() => HierarchicalCatalogEntry.SetRealParentIdOfAllEntries(
                new List<HierarchicalCatalogEntry> { root, new HierarchicalCatalogEntry { ExternalId = 1 } }));
        }
            [Fact]
        public void VisitTakesEachActivityOnceAndKeepsItsDayUnlessMultiDay()
        {
            var besuch = new BetriebsBesuch { StartTime = new DateTime(2024, 6, 3, 10, 0, 0) };
            // The visit starts on 3 June at 10:00, and the activity runs on 1 June from 08:30 to
            // 09:00.
            var taetigkeit = new TaetigkeitBase { Id = "t1", StartTime = new DateTime(2024, 6, 1, 8, 30, 0), EndTime = new DateTime(2024, 6, 1, 9, 0, 0) };

            besuch.AddOrUpdateTaetigkeit(taetigkeit);
            // Adding the same activity a second time leaves a single entry in the list.
            besuch.AddOrUpdateTaetigkeit(taetigkeit);

            Assert.Single(besuch.TaetigkeitList);
            // Nur die Uhrzeit wird übernommen, der Besuchstag bleibt.
            Assert.Equal(new DateTime(2024, 6, 3, 8, 30, 0), besuch.StartTime);

            var mehrtaegig = new BetriebsBesuch { StartTime = new DateTime(2024, 6, 3, 10, 0, 0) };
            // With the second argument true, the visit takes the activity's start and end
            // including their day.
            mehrtaegig.AddOrUpdateTaetigkeit(taetigkeit, true);
            Assert.Equal(new DateTime(2024, 6, 1, 8, 30, 0), mehrtaegig.StartTime);
            Assert.Equal(new DateTime(2024, 6, 1, 9, 0, 0), mehrtaegig.EndTime);
        }

        [Fact]
        public void OpenActivityStartingAfterTheVisitEndMovesTheEndToItsStart()
        {
            // An open activity with a start on 4 June at 11:00 and no end.
            var offen = new TaetigkeitBase { Id = "t2", StartTime = new DateTime(2024, 6, 4, 11, 0, 0) };

            var mehrtaegig = new BetriebsBesuch { StartTime = new DateTime(2024, 6, 3, 8, 0, 0), EndTime = new DateTime(2024, 6, 3, 9, 0, 0) };
            mehrtaegig.AddOrUpdateTaetigkeit(offen, true);
            // The multi-day visit's end moves to that start, 4 June at 11:00.
            Assert.Equal(new DateTime(2024, 6, 4, 11, 0, 0), mehrtaegig.EndTime);

            var eintaegig = new BetriebsBesuch { StartTime = new DateTime(2024, 6, 3, 8, 0, 0), EndTime = new DateTime(2024, 6, 3, 9, 0, 0) };
            eintaegig.AddOrUpdateTaetigkeit(offen);
            // The single-day visit keeps its own day and takes only the time, giving 3 June at
            // 11:00.
            Assert.Equal(new DateTime(2024, 6, 3, 11, 0, 0), eintaegig.EndTime);
        }
    }
}
