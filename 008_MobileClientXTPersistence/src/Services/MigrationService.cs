using System.Reflection;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Announcers;
using MobileClientXT.Migration;
using NLog;

using FluentMigrator.Runner.Initialization;

namespace MobileClientXT.Persistence.Services
{
    /// <summary>
    /// Runs the FluentMigrator migrations from the assembly that contains Migration_1 against the
    /// current connection string.
    /// </summary>
    public class MigrationService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly RunnerContext runnerContext;

        public MigrationService(IDbConnectionService connectionService)
        {
            var console = new CompositeAnnouncer(new ConsoleAnnouncer());
            logger.Info("Migration initialized");
            // The Target assembly is found through Migration_1, and Namespace limits which
            // migrations in it are picked up.
            var assemblyOfMigration1 = Assembly.GetAssembly(typeof(Migration_1));
            var connectionstring = connectionService.GetConnectionString();
            runnerContext = new RunnerContext(console)
            {
                Database = "Firebird",
                Connection = connectionstring,
                PreviewOnly = false,
                Target = assemblyOfMigration1.FullName,
                Namespace = "MobileClientXT.Migration"
            };
        }

        /// <summary>
        /// Always returns true. Callers therefore always run the migrations, and FluentMigrator
        /// skips any that are already applied.
        /// </summary>
        public bool IsMigrationRequired()
        {
            return true;
        }
        
        public bool RunMigrations()
        {
            logger.Info("Migration started");
            var executor = new TaskExecutor(runnerContext);

            // Exceptions from the runner propagate to the caller. true is returned only when
            // execution completes.
            executor.Execute();

            logger.Info("Migration ended");

            return true;
        }
    }
}
