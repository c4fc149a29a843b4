// Test of the GraphDiff replacement (stubs/RefactorThis.GraphDiff) on the Firebird provider.
using System;
using System.Collections.Generic;
using System.Linq;
using RefactorThis.GraphDiff;
using Xunit;

namespace EntityFramework.Firebird.Tests
{
    /// <summary>
    /// Each test gets its own empty database; rows are inserted by the test itself.
    /// </summary>
    public class UpdateGraphTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>
        /// Each call uses a new context, so every stored graph is detached. Auftraege is mapped as
        /// owned and Kategorien as associated, and the method returns the same object it was given.
        /// </summary>
        private Kunde Store(Kunde kunde)
        {
            using (var context = db.NewContext())
            {
                context.UpdateGraph(kunde, map => map.OwnedCollection(k => k.Auftraege).AssociatedCollection(k => k.Kategorien));
                context.SaveChanges();
            }
            return kunde;
        }

        [Fact]
        public void UpdateGraph_adds_new_graphs_and_merges_owned_and_associated_members_of_stored_ones()
        {
            // The category exists before the first Store, so the graph only links to it.
            db.Execute("INSERT INTO KATEGORIEN (ID, NAME) VALUES ('C1', 'Handel')");
            Store(new Kunde
            {
                Id = "K1",
                Name = "Erst",
                Auftraege = new List<Auftrag> { new Auftrag { Id = "A1", Nummer = "N-1" }, new Auftrag { Id = "A2", Nummer = "N-2" } },
                Kategorien = new List<Kategorie> { new Kategorie { Id = "C1", Name = "detached copy" } }
            });
            // An associated member is only linked: the detached copy's Name is not written, and
            // "Handel" stays.
            Assert.Equal("Handel", db.Execute("SELECT NAME FROM KATEGORIEN"));
            Assert.Equal(1, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM KUNDEN_KATEGORIEN")));
            Assert.Equal(2, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM AUFTRAEGE WHERE KUNDEN_ID = 'K1'")));

            // The second graph keeps A2 with a new Nummer, adds A3, leaves out A1 and has no
            // categories.
            Store(new Kunde
            {
                Id = "K1",
                Name = "Zweit",
                Auftraege = new List<Auftrag> { new Auftrag { Id = "A2", Nummer = "N-2b" }, new Auftrag { Id = "A3", Nummer = "N-3" } }
            });
            Assert.Equal("Zweit", db.Execute("SELECT NAME FROM KUNDEN WHERE ID = 'K1'"));
            // The link row is removed while the KATEGORIEN row stays.
            Assert.Equal(0, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM KUNDEN_KATEGORIEN")));
            // The owned A1 is deleted rather than unlinked, A2 is updated and A3 is inserted; the
            // total of 2 on the next line confirms the deletion.
            Assert.Equal("A2=N-2b,A3=N-3", db.Execute("SELECT LIST(ID || '=' || NUMMER, ',') FROM (SELECT ID, NUMMER FROM AUFTRAEGE WHERE KUNDEN_ID = 'K1' ORDER BY ID)"));
            Assert.Equal(2, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM AUFTRAEGE")));
        }
    }
}
