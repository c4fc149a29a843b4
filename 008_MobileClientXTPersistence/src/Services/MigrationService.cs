/*
 * Brings the Firebird database schema up to date with FluentMigrator. The constructor builds a
 * service provider that scans the assembly holding Migration_1, limited to the
 * MobileClientXT.Migration namespace, using an unpooled copy of the connection service's
 * connection string. RunMigrations then applies the pending migrations inside a fresh scope.
 */
using System;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Processors.Firebird;
using Microsoft.Extensions.DependencyInjection;
using MobileClientXT.Migration;
using NLog;

using FluentMigrator.Runner.Initialization;

namespace MobileClientXT.Persistence.Services
{
    public class MigrationService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Built once in the constructor; RunMigrations resolves its runner from a new scope on
        /// each call.
        /// </summary>
        private readonly IServiceProvider runnerContext;

        public MigrationService(IDbConnectionService connectionService)
        {
            logger.Info("Migration initialized");
            // Only the assembly is taken from Migration_1; the scan and the namespace filter
            // decide which migrations run.
            var assemblyOfMigration1 = Assembly.GetAssembly(typeof(Migration_1));
            // Without pooling: a pooled connection keeps tables "in use", so a later DROP fails.
            var connectionstring = new FbConnectionStringBuilder(connectionService.GetConnectionString()) { Pooling = false }.ToString();
            // Firebird sees DDL only after a commit, and names may have at most 31 characters.
            var firebirdOptions = FirebirdOptions.AutoCommitBehaviour();
            firebirdOptions.TruncateLongNames = true;
            // All: the migrations, their embedded scripts and their convention set.
            runnerContext = new ServiceCollection().AddFluentMigratorCore().AddLogging(lb => lb.AddFluentMigratorConsole())
                .ConfigureRunner(rb => rb.AddFirebird(firebirdOptions).WithGlobalConnectionString(connectionstring).ScanIn(assemblyOfMigration1).For.All())
                .Configure<TypeFilterOptions>(o => o.Namespace = "MobileClientXT.Migration")
                .BuildServiceProvider(false);
        }

        public bool IsMigrationRequired()
        {
            return true;
        }
        
        public bool RunMigrations()
        {
            logger.Info("Migration started");
            using (var scope = runnerContext.CreateScope())
            {
                // MigrateUp applies in version order the migrations not yet recorded in the
                // database. An exception from a failed migration is not caught, so true comes back
                // only when every step succeeded.
                scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateUp();
            }

            logger.Info("Migration ended");

            return true;
        }
    }
}
