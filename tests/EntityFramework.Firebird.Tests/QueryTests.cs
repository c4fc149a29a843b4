// Tests of the Entity Framework provider for Firebird (stubs/EntityFramework.Firebird): the query shapes the repositories use.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Xunit;

namespace EntityFramework.Firebird.Tests
{
    /// <summary>
    /// Each test method gets its own instance, so every test starts on a fresh database holding the
    /// rows seeded by the constructor, and Dispose deletes that database afterwards.
    /// </summary>
    public class QueryTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();

        public QueryTests()
        {
            // Seed data: K1 is active and Offen (1), with two orders, and is the only customer
            // with ANGELEGT set; K2 is inactive and Erledigt (2), with one order and category C1;
            // K3 is active and Neu (0), with no orders.
            db.Execute("INSERT INTO KUNDEN (ID, NAME, AKTIV, ZUSTAND, ANGELEGT) VALUES ('K1', 'Müller', 1, 1, '2020-01-02 03:04:05')");
            db.Execute("INSERT INTO KUNDEN (ID, NAME, AKTIV, ZUSTAND) VALUES ('K2', 'Meier/Nord', 0, 2)");
            db.Execute("INSERT INTO KUNDEN (ID, NAME, AKTIV, ZUSTAND) VALUES ('K3', 'Schulz', 1, 0)");
            db.Execute("INSERT INTO KATEGORIEN (ID, NAME) VALUES ('C1', 'Handel')");
            db.Execute("INSERT INTO KUNDEN_KATEGORIEN (KUNDEN_ID, KATEGORIEN_ID) VALUES ('K2', 'C1')");
            // Only A1 has BETRAG set; the POS values 2, 1 and 1 are what the Pos filters below
            // count against.
            db.Execute("INSERT INTO AUFTRAEGE (ID, NUMMER, POS, BETRAG, KUNDEN_ID) VALUES ('A1', 'N-1', 2, 1.5, 'K1')");
            db.Execute("INSERT INTO AUFTRAEGE (ID, NUMMER, POS, KUNDEN_ID) VALUES ('A2', 'N-2', 1, 'K1')");
            db.Execute("INSERT INTO AUFTRAEGE (ID, NUMMER, POS, KUNDEN_ID) VALUES ('A3', 'N-3', 1, 'K2')");
            // The TYP values select the mapped class when read: TEXT gives TextPosition, MENGE
            // gives MengenPosition, and BASIS gives the base Position.
            db.Execute("INSERT INTO POSITIONEN (ID, TYP, TEXT, AUFTRAEGE_ID) VALUES ('P1', 'TEXT', 'Hallo', 'A1')");
            db.Execute("INSERT INTO POSITIONEN (ID, TYP, MENGE, AUFTRAEGE_ID) VALUES ('P2', 'MENGE', 7, 'A1')");
            db.Execute("INSERT INTO POSITIONEN (ID, TYP, AUFTRAEGE_ID) VALUES ('P3', 'BASIS', 'A2')");
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void Filters_translate_to_where_in_starting_with_and_exists()
        {
            using (var context = db.NewContext())
            {
                var kundeId = "K1";
                // kundeId is a captured variable and Kunde.Id is reached through the navigation
                // property, so the filter runs on the KUNDEN_ID column of AUFTRAEGE.
                Assert.Equal(new[] { "A1", "A2" }, context.Auftraege.Where(a => a.Kunde.Id == kundeId).Select(a => a.Id).OrderBy(x => x).ToArray());

                var states = new[] { Zustand.Offen, Zustand.Erledigt };
                // The int casts compare the enum numbers: Offen is 1 and Erledigt is 2, so K1 and
                // K2 match and K3 (Neu, 0) does not.
                Assert.Equal(new[] { "K1", "K2" }, context.Kunden.Where(k => states.Any(s => (int)k.Zustand == (int)s)).Select(k => k.Id).OrderBy(x => x).ToArray());

                var excluded = new List<string> { "K1", "K2" };
                // A negated Contains over a captured list: K1 and K2 are excluded, which leaves
                // only K3.
                Assert.Equal(new[] { "K3" }, context.Kunden.Where(k => !excluded.Contains(k.Id)).Select(k => k.Id).ToArray());

                var prefix = "Meier";
                // The prefix is built at run time here and written as a constant on the next line;
                // both forms match only "Meier/Nord".
                Assert.Equal("K2", context.Kunden.Where(k => k.Name.StartsWith(prefix + "/")).Select(k => k.Id).Single());
                Assert.Equal("K2", context.Kunden.Where(k => k.Name.StartsWith("Meier/")).Select(k => k.Id).Single());

                // Aktiv is a SMALLINT column read as bool. K1 and K3 are active, and every seeded
                // name is non-null.
                Assert.Equal(new[] { "K1", "K3" }, context.Kunden.Where(k => k.Aktiv && k.Name != null).Select(k => k.Id).OrderBy(x => x).ToArray());
                var aktiv = false;
                // Comparing with a captured false gives only the inactive K2.
                Assert.Equal(new[] { "K2" }, context.Kunden.Where(k => k.Aktiv == aktiv).Select(k => k.Id).ToArray());
                // The Any over a collection tests each customer's orders: K1 has Pos 2 and 1, K2
                // has Pos 1, and K3 has no orders, so it drops out.
                Assert.Equal(new[] { "K1", "K2" }, context.Kunden.Where(k => k.Auftraege.Any(a => a.Pos < 3)).Select(k => k.Id).OrderBy(x => x).ToArray());
                // This filter goes through the KUNDEN_KATEGORIEN link table; only K2 is linked to
                // Handel.
                Assert.Equal(new[] { "K2" }, context.Kunden.Where(k => k.Kategorien.Any(c => c.Name == "Handel")).Select(k => k.Id).ToArray());
                // A2 and A3 both have Pos 1.
                Assert.Equal(2, context.Auftraege.Count(a => a.Pos == 1));
            }
        }

        [Fact]
        public void Order_first_and_entity_values_are_read_in_their_types()
        {
            using (var context = db.NewContext())
            {
                // Ordering by Pos puts A2 (Pos 1) ahead of A1 (Pos 2), so FirstOrDefault returns
                // A2.
                var first = context.Auftraege.Where(a => a.Kunde.Id == "K1").OrderBy(a => a.Pos).FirstOrDefault();
                Assert.Equal("A2", first.Id);
                var kunde = context.Kunden.First(k => k.Id == "K1");
                Assert.True(kunde.Aktiv);
                // The SMALLINT 1 is read as Zustand.Offen, the timestamp seeded as a string
                // literal comes back as a DateTime, and the umlaut survives the UTF8 charset of
                // the connection.
                Assert.Equal(Zustand.Offen, kunde.Zustand);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), kunde.Angelegt);
                Assert.Equal("Müller", kunde.Name);
                // When no row matches, FirstOrDefault returns null instead of throwing.
                Assert.Null(context.Kunden.FirstOrDefault(k => k.Id == "none"));
            }
        }

        [Fact]
        public void Include_loads_references_and_collections()
        {
            using (var context = db.NewContext())
            {
                // The context has lazy loading off, so auftrag.Kunde is filled only because of the
                // Include.
                var auftrag = context.Auftraege.Include(a => a.Kunde).Single(a => a.Id == "A3");
                Assert.Equal("Meier/Nord", auftrag.Kunde.Name);

                var kunden = context.Kunden.Include(k => k.Auftraege).Include(k => k.Kategorien).OrderBy(k => k.Id).ToList();
                // Ordered by Id, the customers are K1, K2 and K3, with 2, 1 and 0 orders.
                Assert.Equal(new[] { 2, 1, 0 }, kunden.Select(k => k.Auftraege.Count).ToArray());
                Assert.Equal("Handel", kunden[1].Kategorien.Single().Name);
                // The DOUBLE PRECISION value 1.5 is read into the nullable double Betrag.
                Assert.Equal(1.5, kunden[0].Auftraege.Single(a => a.Id == "A1").Betrag);

                // An Include path through Select loads two levels in one query: the orders, then
                // the positions of each order.
                var kunde = context.Kunden.Include(k => k.Auftraege.Select(a => a.Positionen)).Single(k => k.Id == "K1");
                var positionen = kunde.Auftraege.SelectMany(a => a.Positionen).OrderBy(p => p.Id).ToList();
                // Ordered by Id as P1, P2 and P3, the positions come back as TextPosition,
                // MengenPosition and the base Position. Assert.IsType checks the exact type, which
                // works because proxy creation is off.
                Assert.Equal("Hallo", Assert.IsType<TextPosition>(positionen[0]).Text);
                Assert.Equal(7, Assert.IsType<MengenPosition>(positionen[1]).Menge);
                Assert.IsType<Position>(positionen[2]);
            }
        }
    }
}
