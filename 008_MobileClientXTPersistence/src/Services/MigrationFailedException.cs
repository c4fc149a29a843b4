/*
 * Reports a failed database migration with the fixed message "DB Migration failed", the database
 * location and an optional underlying exception. That exception is kept in DbException, not passed
 * to the base as InnerException.
 */
using System;

namespace MobileClientXT.Persistence.Services
{
    public class MigrationFailedException : Exception
    {
        private readonly string dbLocation;
        private readonly Exception dbException;

        public MigrationFailedException(string dbLocation, Exception dbException = null)
            : base("DB Migration failed")
        {
            this.dbLocation = dbLocation;
            this.dbException = dbException;
        }

        public string DbLocation { get { return dbLocation; } }

        public Exception DbException { get { return dbException; } }
    }
}
