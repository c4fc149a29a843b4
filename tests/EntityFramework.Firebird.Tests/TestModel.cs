// A small generic model and context for the tests of the Entity Framework provider for Firebird (stubs/EntityFramework.Firebird)
// and of the GraphDiff replacement (stubs/RefactorThis.GraphDiff), on an embedded Firebird database in a temp folder.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.IO;
using EntityFramework.Firebird;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird.Tests
{
    /// <summary>
    /// The values are stored as SMALLINT. The tests seed and compare these exact numbers.
    /// </summary>
    public enum Zustand
    {
        Neu = 0,
        Offen = 1,
        Erledigt = 2
    }

    /// <summary>
    /// The collections start as empty lists, so new graphs can be built with Add. Lazy loading is
    /// off, so loaded entities fill them only through Include or through relationship fix-up.
    /// </summary>
    public class Kunde
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Aktiv { get; set; }
        public Zustand Zustand { get; set; }
        /// <summary>
        /// This is nullable because the ANGELEGT column may be empty, as it is for the seeded K2
        /// and K3.
        /// </summary>
        public DateTime? Angelegt { get; set; }
        public virtual ICollection<Auftrag> Auftraege { get; set; } = new List<Auftrag>();
        public virtual ICollection<Kategorie> Kategorien { get; set; } = new List<Kategorie>();
    }

    public class Auftrag
    {
        public string Id { get; set; }
        public string Nummer { get; set; }
        public int Pos { get; set; }
        /// <summary>
        /// This is nullable because BETRAG is seeded only for some orders.
        /// </summary>
        public double? Betrag { get; set; }
        public virtual Kunde Kunde { get; set; }
        public virtual ICollection<Position> Positionen { get; set; } = new List<Position>();
    }

    /// <summary>
    /// This is the root of a table-per-hierarchy mapping: all three position classes share
    /// POSITIONEN and are told apart by the TYP column.
    /// </summary>
    public class Position
    {
        public string Id { get; set; }
        public virtual Auftrag Auftrag { get; set; }
    }

    public class TextPosition : Position
    {
        public string Text { get; set; }
    }

    public class MengenPosition : Position
    {
        /// <summary>
        /// long matches the BIGINT MENGE column.
        /// </summary>
        public long Menge { get; set; }
    }

    public class Kategorie
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The attribute makes Entity Framework take its provider services from FbDbConfiguration for
    /// this context.
    /// </summary>
    [DbConfigurationType(typeof(FbDbConfiguration))]
    public class TestContext : DbContext
    {
        static TestContext()
        {
            // A null initializer stops Entity Framework from creating or checking the schema.
            // TestDatabase creates the tables with plain SQL instead.
            Database.SetInitializer<TestContext>(null);
        }

        /// <summary>
        /// When ownsConnection is true, the context disposes the connection with itself. WriteTests
        /// passes false for a connection that must stay open for its own transaction.
        /// </summary>
        public TestContext(DbConnection connection, bool ownsConnection)
            : base(connection, ownsConnection)
        {
            // Database null semantics translate comparisons without extra null checks. With lazy
            // loading and proxies off, entities are plain instances of the model classes.
            Configuration.UseDatabaseNullSemantics = true;
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;
        }

        public DbSet<Kunde> Kunden { get; set; }
        public DbSet<Auftrag> Auftraege { get; set; }
        public DbSet<Kategorie> Kategorien { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Table names are given explicitly below, so pluralizing them is not needed.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Every column name is the property name in upper case, for example Betrag maps to
            // BETRAG and Kunde.Name maps to NAME.
            modelBuilder.Properties().Configure(p => p.HasColumnName(p.ClrPropertyInfo.Name.ToUpperInvariant()));
            modelBuilder.Entity<Kunde>().ToTable("KUNDEN").Property(k => k.Id).HasMaxLength(32);
            modelBuilder.Entity<Kunde>().Property(k => k.Name).HasMaxLength(100);
            // The many-to-many link has no back collection on Kategorie; KUNDEN_ID and
            // KATEGORIEN_ID are the link table's key columns.
            modelBuilder.Entity<Kunde>().HasMany(k => k.Kategorien).WithMany().Map(m =>
            {
                m.ToTable("KUNDEN_KATEGORIEN");
                m.MapLeftKey("KUNDEN_ID");
                m.MapRightKey("KATEGORIEN_ID");
            });
            // The foreign key KUNDEN_ID is a column with no property. It is optional, which
            // matches the nullable column in the schema.
            modelBuilder.Entity<Auftrag>().ToTable("AUFTRAEGE").HasOptional(a => a.Kunde).WithMany(k => k.Auftraege).Map(m => m.MapKey("KUNDEN_ID"));
            modelBuilder.Entity<Kategorie>().ToTable("KATEGORIEN");
            // Rows with TYP BASIS become the base class. The required Auftrag matches the NOT NULL
            // AUFTRAEGE_ID column.
            modelBuilder.Entity<Position>().Map(m => m.Requires("TYP").HasValue("BASIS").HasMaxLength(16)).ToTable("POSITIONEN")
                .HasRequired(p => p.Auftrag).WithMany(a => a.Positionen).Map(m => m.MapKey("AUFTRAEGE_ID"));
            modelBuilder.Entity<TextPosition>().Map(m => m.Requires("TYP").HasValue("TEXT"));
            modelBuilder.Entity<MengenPosition>().Map(m => m.Requires("TYP").HasValue("MENGE"));
        }
    }

    /// <summary>A fresh embedded database with the tables of the model, created by plain SQL.</summary>
    public sealed class TestDatabase : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form makes the folder unique for each instance, so tests never share a
        /// database file.
        /// </summary>
        public readonly string Folder;
        public readonly string ConnectionString;

        public TestDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ef-firebird-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // FIREBIRD_LOCK is set only if it is still empty, so the first instance in the process
            // picks the lock folder and later instances keep that value.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("FIREBIRD_LOCK")))
            {
                Directory.CreateDirectory(Path.Combine(Folder, "lock"));
                Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Path.Combine(Folder, "lock"));
            }
            // ServerType=1 selects the embedded server. Pooling=false means a connection releases
            // the database file as soon as it is closed.
            ConnectionString = "User=SYSDBA;Password=masterkey;Database=" + Path.Combine(Folder, "test.fdb") + ";ServerType=1;Charset=UTF8;Dialect=3;Pooling=false";
            // The database file must exist before the CREATE TABLE statements below can run.
            FbConnection.CreateDatabase(ConnectionString);
            // Column types follow the model: AKTIV is SMALLINT for bool, ZUSTAND is SMALLINT for
            // the enum, and POSITIONEN.TEXT is a text BLOB.
            Execute("CREATE TABLE KUNDEN (ID VARCHAR(32) NOT NULL PRIMARY KEY, NAME VARCHAR(100), AKTIV SMALLINT, ZUSTAND SMALLINT, ANGELEGT TIMESTAMP)");
            Execute("CREATE TABLE AUFTRAEGE (ID VARCHAR(32) NOT NULL PRIMARY KEY, NUMMER VARCHAR(64), POS INTEGER, BETRAG DOUBLE PRECISION, KUNDEN_ID VARCHAR(32) REFERENCES KUNDEN(ID))");
            Execute("CREATE TABLE KATEGORIEN (ID VARCHAR(32) NOT NULL PRIMARY KEY, NAME VARCHAR(100))");
            Execute("CREATE TABLE KUNDEN_KATEGORIEN (KUNDEN_ID VARCHAR(32) NOT NULL REFERENCES KUNDEN(ID), KATEGORIEN_ID VARCHAR(32) NOT NULL REFERENCES KATEGORIEN(ID), PRIMARY KEY (KUNDEN_ID, KATEGORIEN_ID))");
            Execute("CREATE TABLE POSITIONEN (ID VARCHAR(32) NOT NULL PRIMARY KEY, TYP VARCHAR(16) NOT NULL, TEXT BLOB SUB_TYPE TEXT, MENGE BIGINT, AUFTRAEGE_ID VARCHAR(32) NOT NULL REFERENCES AUFTRAEGE(ID))");
        }

        /// <summary>
        /// Each context gets a new connection of its own and disposes it.
        /// </summary>
        public TestContext NewContext()
        {
            return new TestContext(new FbConnection(ConnectionString), true);
        }

        /// <summary>
        /// Each call opens and closes its own connection. Text starting with the uppercase word
        /// SELECT returns the first column of the first row; any other text returns the affected
        /// row count.
        /// </summary>
        public object Execute(string sql)
        {
            using (var connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new FbCommand(sql, connection))
                {
                    return sql.StartsWith("SELECT") ? command.ExecuteScalar() : command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            // Pools are cleared before deletion so that no connection holds the file. An
            // IOException during the delete is ignored so that cleanup cannot fail a test.
            FbConnection.ClearAllPools();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
