// Tests of the Entity Framework provider for Firebird (stubs/EntityFramework.Firebird): SaveChanges, association rows,
// ExecuteSqlCommand and a context on an existing connection and transaction.
using System;
using System.Data.Entity;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EntityFramework.Firebird.Tests
{
    /// <summary>
    /// Each test gets its own empty database.
    /// </summary>
    public class WriteTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void SaveChanges_inserts_updates_and_deletes_rows_and_association_rows()
        {
            db.Execute("INSERT INTO KATEGORIEN (ID, NAME) VALUES ('C1', 'Handel')");
            using (var context = db.NewContext())
            {
                // The category is loaded into this context so that SaveChanges writes only the
                // link row and does not insert C1 again.
                var kategorie = context.Kategorien.Single(c => c.Id == "C1");
                // The apostrophe in the name travels as a parameter value. Aktiv true is stored as
                // 1 and Erledigt as 2.
                var kunde = new Kunde { Id = "K1", Name = "O'Brien", Aktiv = true, Zustand = Zustand.Erledigt, Angelegt = new DateTime(2021, 5, 6, 7, 8, 9) };
                kunde.Kategorien.Add(kategorie);
                var auftrag = new Auftrag { Id = "A1", Nummer = "N-1", Pos = 1, Betrag = 2.25 };
                auftrag.Positionen.Add(new MengenPosition { Id = "P1", Menge = 3 });
                kunde.Auftraege.Add(auftrag);
                // Adding the root adds the whole graph: customer, order, position and the link row
                // to C1.
                context.Kunden.Add(kunde);
                context.SaveChanges();
            }
            // The concatenation gives "O'Brien|1|2".
            Assert.Equal("O'Brien|1|2", db.Execute("SELECT NAME || '|' || AKTIV || '|' || ZUSTAND FROM KUNDEN WHERE ID = 'K1'"));
            Assert.Equal("K1", db.Execute("SELECT KUNDEN_ID FROM AUFTRAEGE WHERE ID = 'A1'"));
            Assert.Equal("C1", db.Execute("SELECT KATEGORIEN_ID FROM KUNDEN_KATEGORIEN WHERE KUNDEN_ID = 'K1'"));
            // The MengenPosition was written with the discriminator value MENGE.
            Assert.Equal("MENGE 3 A1", db.Execute("SELECT TYP || ' ' || MENGE || ' ' || AUFTRAEGE_ID FROM POSITIONEN"));

            using (var context = db.NewContext())
            {
                // Lazy loading is off, so Clear and Single below act only on the collections
                // loaded by these Includes.
                var kunde = context.Kunden.Include(k => k.Kategorien).Include(k => k.Auftraege).Single(k => k.Id == "K1");
                kunde.Aktiv = false;
                kunde.Name = null;
                kunde.Kategorien.Clear();
                // AUFTRAEGE_ID is NOT NULL and the relation is required, so the positions are
                // removed together with the order they belong to.
                context.Set<Position>().RemoveRange(context.Set<Position>().ToList());
                context.Auftraege.Remove(kunde.Auftraege.Single());
                context.SaveChanges();
            }
            Assert.Equal(0, Convert.ToInt32(db.Execute("SELECT AKTIV FROM KUNDEN WHERE ID = 'K1'")));
            // A null Name is written as SQL NULL, which the scalar read returns as DBNull.Value.
            Assert.Equal(DBNull.Value, db.Execute("SELECT NAME FROM KUNDEN WHERE ID = 'K1'"));
            Assert.Equal(0, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM KUNDEN_KATEGORIEN")));
            Assert.Equal(0, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM AUFTRAEGE")));
        }

        [Fact]
        public void Context_on_an_open_connection_joins_its_transaction_and_runs_sql_commands()
        {
            db.Execute("INSERT INTO KUNDEN (ID, NAME, AKTIV, ZUSTAND) VALUES ('K1', 'Alt', 1, 0)");
            // The procedure is created with raw SQL so the test can call it through
            // ExecuteSqlCommand.
            db.Execute("CREATE PROCEDURE DELETE_KUNDE (KID VARCHAR(32)) AS BEGIN DELETE FROM KUNDEN WHERE ID = :KID; END");
            using (var connection = new FbConnection(db.ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // With ownsConnection false, disposing the context leaves the connection and
                    // its transaction open.
                    using (var context = new TestContext(connection, false))
                    {
                        // SaveChanges, the SQL commands and the query below all run in the test's
                        // transaction.
                        context.Database.UseTransaction(transaction);
                        context.Kunden.Add(new Kunde { Id = "K2", Name = "Neu" });
                        context.SaveChanges();
                        // @p0 and @p1 take the arguments in order; the UPDATE changes exactly one
                        // row.
                        Assert.Equal(1, context.Database.ExecuteSqlCommand("UPDATE KUNDEN SET NAME = @p0 WHERE ID = @p1;", "Geändert", "K1"));
                        // The procedure deletes K2 again, so the query below sees only K1 with its
                        // new name.
                        context.Database.ExecuteSqlCommand("EXECUTE PROCEDURE DELETE_KUNDE @p0;", "K2");
                        Assert.Equal(new[] { "Geändert" }, context.Kunden.Select(k => k.Name).ToArray());
                    }
                    // The rollback discards the insert, the update and the procedure's delete, so
                    // K1 is still "Alt" and is the only row.
                    transaction.Rollback();
                }
            }
            Assert.Equal("Alt", db.Execute("SELECT NAME FROM KUNDEN WHERE ID = 'K1'"));
            Assert.Equal(1, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM KUNDEN")));

            using (var context = db.NewContext())
            {
                // With no transaction given, the delete through the context's own connection
                // persists, as the count of 0 after disposal shows.
                Assert.Equal(1, context.Database.ExecuteSqlCommand("DELETE FROM KUNDEN WHERE ID = @p0;", "K1"));
            }
            Assert.Equal(0, Convert.ToInt32(db.Execute("SELECT COUNT(*) FROM KUNDEN")));
        }
    }
}
