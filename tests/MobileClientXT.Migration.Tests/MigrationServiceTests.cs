/*
 * Checks the client's Firebird database migrations end to end in a fresh temporary folder for each
 * test: the connection service creates or opens CLIENT_LM.FDB, and MigrationService runs every
 * migration. Some tests first use MigrateUpTo to bring the database to an older migration version
 * with FluentMigrator directly, insert rows shaped like that older schema, and then check what the
 * full run does with them. Scalar, Execute and Schema each open their own unpooled connection, so
 * they read what the migration run committed. CommonUtils.CommandLine_UserDirectory is static and
 * is pointed at the current test's folder in the constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using FluentMigrator;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using FluentMigrator.Runner.Processors.Firebird;
using Microsoft.Extensions.DependencyInjection;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using Xunit;

namespace MobileClientXT.Migration.Tests
{
    /// <summary>
    /// Opening (or creating) the database and migrating it, wired as DataBaseProfileManager.SwitchTo
    /// does it for profile LM, with the database folder in a new temporary folder.
    /// </summary>
    public class MigrationServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own folder and
        /// database file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mcxt-migration-" + Guid.NewGuid().ToString("N"));

        public MigrationServiceTests()
        {
            // The folder must exist before the connection service creates its database file in it.
            Directory.CreateDirectory(folder);
            // The program's -u option: user settings (which one migration rewrites) in the temporary folder too.
            CommonUtils.CommandLine_UserDirectory = folder;
        }

        public void Dispose()
        {
            // The recursive delete also removes the database file, the settings file and anything
            // else the test created.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RunMigrations_NewDatabase_ReachesLastMigration_AndSecondRunOnExistingFileChangesNothing()
        {
            var settingsFile = Path.Combine(folder, CommonUtils.USER_SETTINGS_FILE_NAME);
            // This must be written before RunMigrations, so that the migration that rewrites user
            // settings finds the old top-level value to move.
            File.WriteAllText(settingsFile, "<UserSettings><IsKontrolleEmail>true</IsKontrolleEmail></UserSettings>");
            // With profile "LM" and base name "CLIENT.FDB", the database file is named
            // CLIENT_LM.FDB, as the next assertions show. Because the file was missing, it is
            // created here and reported as initial.
            var connectionService = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            Assert.True(connectionService.GetDatabaseSettings().IsInitialDatabase);
            Assert.Equal(Path.Combine(folder, "CLIENT_LM.FDB"), connectionService.GetDatabaseSettings().DatabaseLocation);
            Assert.True(File.Exists(connectionService.GetDatabaseSettings().DatabaseLocation));

            Assert.True(new MigrationService(connectionService).RunMigrations());

            // Reflection collects the version of every type in the migrations assembly that
            // carries a MigrationAttribute. Equal maximum and equal row count in VERSIONINFO show
            // that each migration was recorded once.
            var versions = typeof(Migration_1).Assembly.GetTypes()
                .Select(t => (MigrationAttribute)Attribute.GetCustomAttribute(t, typeof(MigrationAttribute)))
                .Where(a => a != null).Select(a => a.Version).ToList();
            Assert.Equal(versions.Max(), Scalar(connectionService, "SELECT MAX(VERSION) FROM VERSIONINFO"));
            Assert.Equal(versions.Count, Scalar(connectionService, "SELECT COUNT(*) FROM VERSIONINFO"));
            // The 5 is one row for each of the five listed tables in the system table
            // RDB$RELATIONS.
            Assert.Equal(5, Scalar(connectionService, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME IN "
                + "('BETRIEBE', 'LM_KONTROLLEN', 'LM_PROBENAHMEN', 'CAT_KONTROLLPUNKTE', 'ATTACHED_DOCUMENTS')"));
            Assert.Equal(1, Scalar(connectionService, "SELECT COUNT(*) FROM RDB$PROCEDURES WHERE RDB$PROCEDURE_NAME = 'DELETE_ATT_DOCUMENT_BY_ID'"));
            // Taken before the second run, so that it can be compared afterwards.
            var schema = Schema(connectionService);
            // Migration20160616162613 moved the global setting into each department's section.
            var settings = new XmlDocument();
            settings.Load(settingsFile);
            Assert.Null(settings.SelectSingleNode("/UserSettings/IsKontrolleEmail"));
            // With ?., a missing node gives null and fails the assertion rather than throwing.
            Assert.Equal("true", settings.SelectSingleNode("/UserSettings/FachbereichUserSettings/LmFachbereichUserSettings/IsKontrolleEmail")?.InnerText);

            // The file exists now: it is opened as it is, and migrating it again changes nothing.
            var existing = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            // The file now exists, so this second service opens it and does not report it as an
            // initial database.
            Assert.False(existing.GetDatabaseSettings().IsInitialDatabase);
            Assert.True(new MigrationService(existing).RunMigrations());
            Assert.Equal(schema, Schema(existing));
        }

        [Fact]
        public void RunMigrations_FileIsNoDatabase_Throws()
        {
            // The file sits where the database would be and has the right name, so the service
            // takes it as an existing database. It is not initial, and the failure only appears
            // when the migration opens it.
            File.WriteAllText(Path.Combine(folder, "CLIENT_LM.FDB"), "no database");
            var connectionService = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            Assert.False(connectionService.GetDatabaseSettings().IsInitialDatabase);

            Assert.ThrowsAny<Exception>(() => new MigrationService(connectionService).RunMigrations());
        }

        [Fact]
        public void RunMigrations_DatabaseWithRowsFromBefore20140513_AddsTheRequiredColumnsAndKeepsTheDate()
        {
            var connectionService = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            // Stops at this version, so the next inserts use the older table layout.
            MigrateUpTo(connectionService, 20140513135099);
            Execute(connectionService, "INSERT INTO SORTIMENTS_POSITIONEN (ID, BETRIEBE_ID) VALUES ('sp1', 'b1')");
            Execute(connectionService, "INSERT INTO WEITERE_TAETIGKEITEN (ID, DATUM) VALUES ('wt1', '2014-05-02 10:00:00')");

            Assert.True(new MigrationService(connectionService).RunMigrations());

            // The row keeps its DATUM value in the new START_TIME column.
            Assert.Equal(1, Scalar(connectionService, "SELECT COUNT(*) FROM WEITERE_TAETIGKEITEN WHERE ID = 'wt1' AND START_TIME = '2014-05-02 10:00:00'"));
            // In Firebird, RDB$NULL_FLAG = 1 marks a NOT NULL column. If the flag were NULL,
            // Scalar would throw instead of returning 0.
            Assert.Equal(1, Scalar(connectionService, "SELECT RDB$NULL_FLAG FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'WEITERE_TAETIGKEITEN' AND RDB$FIELD_NAME = 'START_TIME'"));
        }

        [Fact]
        public void RunMigrations_DocumentWithoutSourceExtensionFromBefore20141210_KeepsItsContent()
        {
            var connectionService = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            MigrateUpTo(connectionService, 20141210121109);
            Execute(connectionService, "INSERT INTO ATTACHED_DOCUMENTS (ID, NAME, DOCUMENT_FORMAT) VALUES ('d1', 'Foto', 1)");
            Execute(connectionService, "INSERT INTO KONTROLLEN_DOCUMENTS (KONTROLLEN_ID, ATTACHED_DOCUMENTS_ID) VALUES ('k1', 'd1')");
            // A link whose document is gone.
            Execute(connectionService, "INSERT INTO KONTROLLEN_DOCUMENTS (KONTROLLEN_ID, ATTACHED_DOCUMENTS_ID) VALUES ('k1', 'gone')");

            Assert.True(new MigrationService(connectionService).RunMigrations());

            // The instance keeps the document's id d1, and the document's owner becomes the
            // Kontrolle k1 from its link.
            Assert.Equal(1, Scalar(connectionService, "SELECT COUNT(*) FROM ATTACHED_DOCUMENT_INSTANCES i JOIN ATTACHED_DOCUMENTS a ON a.ID = i.ATTACHED_DOCUMENTS_ID WHERE i.ID = 'd1' AND a.OWNER_ID = 'k1' AND a.NAME = 'Foto'"));
        }

        [Fact]
        public void RunMigrations_DatabaseMigratedDownPast20140806_GetsTheNameColumnsBackAndMigratesUpAgain()
        {
            var connectionService = new DBConnectionServiceFirebird("LM", "CLIENT.FDB", folder);
            // Going up to 20140806145716 and down to 20140806145715 rolls back only the migration
            // 20140806145716.
            MigrateUpTo(connectionService, 20140806145716, 20140806145715);

            // 15 is three tables times five name columns, all present again after the rollback.
            Assert.Equal(15, Scalar(connectionService, "SELECT COUNT(*) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME IN ('LM_KONTROLLEN', 'FM_KONTROLLEN', 'TAM_KONTROLLEN') "
                + "AND RDB$FIELD_NAME IN ('VERANTWORTLICHER_VNAME', 'VERANTW_ANREDE', 'ANWESENDER_NNAME', 'ANWESENDER_VNAME', 'ANWESENDER_ANREDE')"));
            Assert.True(new MigrationService(connectionService).RunMigrations());
        }

        /// <summary>
        /// Migrates up to the given version only, then, where given, down to the second version, with the runner set up
        /// as MigrationService sets it up.
        /// </summary>
        private static void MigrateUpTo(IDbConnectionService connectionService, long version, long? thenDownTo = null)
        {
            // These options are the ones MigrationService is described as using. TruncateLongNames
            // shortens identifiers that exceed Firebird's name length.
            var firebirdOptions = FirebirdOptions.AutoCommitBehaviour();
            firebirdOptions.TruncateLongNames = true;
            var connectionString = new FbConnectionStringBuilder(connectionService.GetConnectionString()) { Pooling = false }.ToString();
            // The namespace filter keeps the runner to the migrations in MobileClientXT.Migration,
            // even though the whole assembly is scanned.
            using (var serviceProvider = new ServiceCollection().AddFluentMigratorCore()
                .ConfigureRunner(rb => rb.AddFirebird(firebirdOptions).WithGlobalConnectionString(connectionString).ScanIn(typeof(Migration_1).Assembly).For.All())
                .Configure<TypeFilterOptions>(o => o.Namespace = "MobileClientXT.Migration")
                .BuildServiceProvider(false))
            using (var scope = serviceProvider.CreateScope())
            {
                // Applies every migration that is not yet applied, up to and including the given
                // version.
                scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateUp(version);
                if (thenDownTo.HasValue)
                    scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateDown(thenDownTo.Value);
            }
        }

        private static void Execute(IDbConnectionService connectionService, string sql)
        {
            // Unpooled for the same reason as Scalar. One connection for each statement.
            using (var connection = new FbConnection(new FbConnectionStringBuilder(connectionService.GetConnectionString()) { Pooling = false }.ToString()))
            using (var command = new FbCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A fingerprint of four counts of user objects (system objects are left out) joined by
        /// "/". For example, counts 40, 612, 95 and 3 give "40/612/95/3".
        /// </summary>
        private static string Schema(IDbConnectionService connectionService)
        {
            return string.Join("/", Scalar(connectionService, "SELECT COUNT(*) FROM VERSIONINFO"),
                Scalar(connectionService, "SELECT COUNT(*) FROM RDB$RELATION_FIELDS WHERE RDB$SYSTEM_FLAG = 0"),
                Scalar(connectionService, "SELECT COUNT(*) FROM RDB$INDICES WHERE RDB$SYSTEM_FLAG = 0"),
                Scalar(connectionService, "SELECT COUNT(*) FROM RDB$PROCEDURES WHERE RDB$SYSTEM_FLAG = 0"));
        }

        private static long Scalar(IDbConnectionService connectionService, string sql)
        {
            // Unpooled like the migration's own connection: a pool detaching idle connections in the
            // background while the engine attaches can hang the embedded engine.
            using (var connection = new FbConnection(new FbConnectionStringBuilder(connectionService.GetConnectionString()) { Pooling = false }.ToString()))
            using (var command = new FbCommand(sql, connection))
            {
                connection.Open();
                // Convert.ToInt64 turns COUNT, MAX and flag results into one type, so they compare
                // with long values. A NULL result throws.
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }
    }
}
