/*
 * Locates, prepares and serves the embedded Firebird database file. For a file that is not there
 * yet, the constructor first adopts an older file, then one from a db subfolder, and otherwise
 * creates a new database. It then tries to protect the file with Windows EFS. The DatabaseSettings
 * instance it builds feeds every connection string, so connections, queries, scripts and the table
 * reset all work on that one file. ResetDatabase empties user tables except protected ones, while
 * ExecuteQuery and ExecuteScript report errors as messages instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.Persistence.Services
{
    public class DBConnectionServiceFirebird : IDbConnectionService
    {
        /// <summary>
        /// The postfix fills {0}, so postfix 1 gives CLIENT_1.FDB.
        /// </summary>
        private const string DEFAULT_DB_FILE_NAME = "CLIENT_{0}.FDB";
        /// <summary>
        /// Id of the CAT_ENTNAHMEPLATZARTEN row that ResetDatabase keeps when it prunes that table.
        /// </summary>
        private const string CAT_ENTNAHMEPLATZ_SONSTIGE_ID = "2DC807CD48E7457E87B98A680C85922F";
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Built once by the constructor and returned as the same instance by GetDatabaseSettings;
        /// EncryptDbInUserDir may later set its IsEncrypted flag.
        /// </summary>
        private DatabaseSettings dbSettings;

        /// <summary>
        /// Tables ResetDatabase never empties completely; names are matched case-insensitively
        /// after trimming. Because CAT_ENTNAHMEPLATZARTEN is listed, at most the pruning rule in
        /// ResetDatabase applies to it.
        /// </summary>
        private List<string> protectedTables = new List<string>
                                                         {
                                                             "ACCOUNTS",
                                                             "VERSIONINFO",
                                                             "CAT_ENTNAHMEPLATZARTEN"
                                                         };

        /// <summary>
        /// dbNamePostfix fills the file name pattern, oldDbFileName names a predecessor file to
        /// adopt, dbPath replaces the default folder, and disableEncryption skips the EFS step.
        /// </summary>
        public DBConnectionServiceFirebird(string dbNamePostfix, string oldDbFileName = null, string dbPath = null, bool disableEncryption = false)
        {
            // Must be assigned first, because CreateInitialDatabase builds its connection string
            // from this.dbSettings.
            this.dbSettings = this.InternalDatabaseSettings(dbNamePostfix, dbPath);

            // CE-6172 (siehe MoveDbFromLegacyFolder)
            if (this.dbSettings.IsInitialDatabase)
            {
                // Sources are tried in order: the file named oldDbFileName, then a same-named file
                // in the db subfolder, and only if both fail is a new empty database created.
                // IsInitialDatabase stays true even when a file was moved in.
                if (!MigrateOldDatabase(oldDbFileName, this.dbSettings))
                {
                    if (!MoveDbFromLegacyFolder(this.dbSettings))
                    {
                        // neue datenbank erzeugen
                        this.CreateInitialDatabase(this.dbSettings.DatabaseLocation);
                    }
                }
            }

            logger.Info("Using database at location '{0}'", this.dbSettings.DatabaseLocation);

            logger.Info("Database size is : {0} MB", this.dbSettings.SizeInMegaByte);

            // Either the command line flag or the disableEncryption argument is enough to skip
            // encryption.
            if (!CommonUtils.CommandlineDisableDbEfsEncrypt && !disableEncryption)
            {
                this.EncryptDbInUserDir(this.dbSettings);
            }
            else
            {
                logger.Info("Database encryption with EFS is not enforced! Check file properties if encryption is active.");
            }
        }

        /// <summary>
        /// CE-6172
        /// Sucht im Unterverzeichnis "db" (jenes wurde in der Version 1.23.0.10325-rc2 alt genutzt) nach einer vorhandenen Datenbank,
        /// und falls vorhanden wird diese an den aktuellen Datenbank-Ort verschoben.
        /// </summary>
        /// <param name="dbSettings"></param>
        /// <returns></returns>
        private bool MoveDbFromLegacyFolder(DatabaseSettings dbSettings)
        {
            // Without a directory or target location there is nothing to look for, so the
            // constructor falls through to creating a new database.
            if ((dbSettings == null) ||
                (string.IsNullOrEmpty(dbSettings.DatabaseDir)) ||
                (string.IsNullOrEmpty(dbSettings.DatabaseLocation)))
            {
                return false;
            }

            // prüfung, ob sonst irgendwo eine alte datenbank schlummert...
            bool hasMigrated = false;

            // For example, a location ending in CLIENT_1.FDB is looked for as
            // DatabaseDir\db\CLIENT_1.FDB.
            var legacyDatabaseLocation = Path.Combine(dbSettings.DatabaseDir, "db", Path.GetFileName(dbSettings.DatabaseLocation));
            if (File.Exists(legacyDatabaseLocation))
            {
                logger.Info("Moving database from legacy folder '{0}' to '{1}'", legacyDatabaseLocation, dbSettings.DatabaseLocation);
                try
                {
                    // A failed move is logged and reported as false rather than thrown.
                    File.Move(legacyDatabaseLocation, dbSettings.DatabaseLocation);

                    hasMigrated = true;
                }
                catch (Exception ex)
                {
                    logger.Info("20150701142738");
                    logger.Error(ex);
                }
            }
            else
            {
                logger.Info("No Db found in legacy folder '{0}'", legacyDatabaseLocation);
            }

            return hasMigrated;
        }


        /// <summary>
        /// Sucht ggf. eine bestehende Datenbank im übergebenen einfachen Dateinamen.
        /// Wrd beim default-setup immer "CLIENT_0.GDB" oder "CLIENT_1.GDB" sein.
        /// Sucht auch im Unterverzeichnis "db".
        /// </summary>
        /// <param name="oldDbFileName"></param>
        /// <param name="dbSettings"></param>
        /// <returns></returns>
        private bool MigrateOldDatabase(string oldDbFileName, DatabaseSettings dbSettings)
        {
            if ((dbSettings == null) ||
                (string.IsNullOrEmpty(dbSettings.DatabaseDir)) ||
                (string.IsNullOrEmpty(oldDbFileName)))
            {
                return false;
            }

            bool hasMigrated = false;
            // The old file is looked for directly in DatabaseDir first and only then in its db
            // subfolder; oldDbFileName X gives DatabaseDir\X, then DatabaseDir\db\X.
            var oldDbLocation = Path.Combine(dbSettings.DatabaseDir, oldDbFileName);
            if (!File.Exists(oldDbLocation))
            {
                oldDbLocation = Path.Combine(dbSettings.DatabaseDir, "db", oldDbFileName);
            }

            if (File.Exists(oldDbLocation))
            {
                logger.Info("Migrating old database '{0}' to '{1}'", oldDbLocation, dbSettings.DatabaseLocation);
                try
                {
                    // The file is moved, so no copy stays at the old place. A failure is logged
                    // and yields false, so the legacy-folder check runs next.
                    File.Move(oldDbLocation, dbSettings.DatabaseLocation);

                    hasMigrated = true;
                }
                catch (Exception ex)
                {
                    logger.Info("20150701142745");
                    logger.Error(ex);
                }
            }
            else
            {
                logger.Info("No Db found for migration '{0}'", oldDbLocation);
            }

            return hasMigrated;
        }

        /// <summary>
        /// Only an existing file under the user profile folder is handled (case-insensitive prefix
        /// match); for any other file IsEncrypted is left as it was.
        /// </summary>
        private void EncryptDbInUserDir(DatabaseSettings settings)
        {

            if (File.Exists(settings.DatabaseLocation) && settings.DatabaseLocation.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringComparison.CurrentCultureIgnoreCase))
            {
                var dbFileAttributes = File.GetAttributes(settings.DatabaseLocation);
                // The attribute is read first so that File.Encrypt is not called on a file that
                // already carries the Encrypted flag.
                var isEncrypted = dbFileAttributes.HasFlag(FileAttributes.Encrypted);
                if (!isEncrypted)
                {
                    logger.Info("Database is not encrypted. Trying to encrypt database with EFS.");
                    try
                    {
                        // File.Encrypt relies on Windows EFS and throws where EFS is unavailable;
                        // that failure is only logged, and startup continues with an unencrypted
                        // file.
                        File.Encrypt(settings.DatabaseLocation);
                        settings.IsEncrypted = true;
                        logger.Info("Database encryption with EFS was successfull!");
                    }
                    catch (Exception ex)
                    {
                        logger.Info("Database encryption was not successfull. It seems that the current OS doesn't support EFS encryption. " + ex.Message);
                        // don't throw exception because it is not a show stopper
                    }
                }
                else
                {
                    settings.IsEncrypted = true;
                    logger.Info("Database is already EFS encrypted.");
                }
            }
        }

        /// <summary>
        /// Any failure, from folder creation or from Firebird, is logged and swallowed, so the
        /// constructor goes on even when no database file exists afterwards.
        /// </summary>
        private void CreateInitialDatabase(string location)
        {
            logger.Info("Creating new database at location {0}", location);
            try
            {
                //Ensure existence of target folder, will do nothing if already created
                var dir = Path.GetDirectoryName(location);
                Directory.CreateDirectory(dir);

                // Creates the file named in dbSettings.DatabaseLocation, not the location
                // argument; the two are the same when called from the constructor.
                FbConnection.CreateDatabase(GetConnectionString());
            }
            catch (Exception e)
            {
                logger.Info("20150701142805");
                logger.Error(e);
            }
        }

        /// <summary>
        /// A command line location replaces dbPath, and dbPath is used only when it is non-empty
        /// and CommonUtils.CheckAccess accepts it; otherwise the file goes into the user settings
        /// directory.
        /// </summary>
        private DatabaseSettings InternalDatabaseSettings(string dbNamePostfix, string dbPath = null)
        {
            var settings = new DatabaseSettings();

            if (!string.IsNullOrEmpty(CommonUtils.CommandLine_DatabaseLocation))
            {
                dbPath = CommonUtils.CommandLine_DatabaseLocation;
            }

            if (!string.IsNullOrEmpty(dbPath) && CommonUtils.CheckAccess(dbPath))
            {
                // For example, postfix 1 gives dbPath\CLIENT_1.FDB, which is marked initial while
                // that file does not exist yet.
                settings.DatabaseLocation = Path.Combine(dbPath, string.Format(DEFAULT_DB_FILE_NAME, dbNamePostfix));
                settings.IsInitialDatabase = !File.Exists(settings.DatabaseLocation);
            }
            else
            {
                //open the DB in the user's Application Data directory, which should be encrypted
                var userSettingsPath = CommonUtils.GetUserSettingsDirectory(true);
                var locationInAppData = Path.Combine(userSettingsPath, string.Format(DEFAULT_DB_FILE_NAME, dbNamePostfix));
                // An existing file in the settings directory is reused. A missing one is flagged
                // as initial so the constructor can fill or create it, and both branches use the
                // same location.
                if (IsValidDbLocation(locationInAppData))
                {
                    settings.DatabaseLocation = locationInAppData;
                }
                else
                {
                    settings.IsInitialDatabase = true;
                    settings.DatabaseLocation = locationInAppData;
                }
            }
            return settings;
        }

        public DatabaseSettings GetDatabaseSettings()
        {
            return dbSettings;
        }

        private bool IsValidDbLocation(string location)
        {
            return location != null && !string.IsNullOrEmpty(location) && File.Exists(location);
        }

        /// <summary>
        /// Gibt den ConnectionString für die Datenbank aus den anwendungsspezifischen Einstellungen wieder.
        /// </summary>
        /// <returns>Verbindungszeichenfolge</returns>
        public string GetConnectionString()
        {
            // Each call builds a fresh string for the embedded Firebird server with SQL dialect 3
            // and UTF8, pointing at dbSettings.DatabaseLocation. The iBATIS mapper and the
            // migrations read this same string through IDbConnectionService.
            var csb = new FbConnectionStringBuilder
            {
                ServerType = FbServerType.Embedded,
                Dialect = 3,
                UserID = "SYSDBA",
                Password = "masterkey",
                Database = dbSettings.DatabaseLocation,
                Charset = "UTF8"
            };

            return csb.ToString();
        }

        /// <summary>
        /// Returns a new connection that is not yet open; the caller opens and disposes it.
        /// </summary>
        public FbConnection GetConnection()
        {
            return new FbConnection(GetConnectionString());
        }

        /// <summary>
        /// Löscht den Inhalt aller Tabellen außer der Admintabelle.
        /// </summary>
        public void ResetDatabase(Func<string,bool> customAllowTableFunc = null, bool cleanCatEntnahmePlatz = true)
        {
            // Does nothing when the settings are missing or the file is absent. All table names
            // are read and the reader closed before the DELETEs run on the same connection.
            if (dbSettings != null && File.Exists(dbSettings.DatabaseLocation))
            {
                // verbindung holen
                var connection = GetConnection();
                connection.Open();

                // alle tabellen einlesen
                var tableCommand = new FbCommand();
                tableCommand.Connection = connection;
                // User tables only: system relations and views are excluded, and so are the two
                // named LM_KONTROLLEN tables.
                tableCommand.CommandText = "select rdb$relation_name from RDB$RELATIONS "
                                           + "where RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_BLR is null"
                                           + " AND NOT RDB$RELATION_NAME='LM_KONTROLLEN01'"
                                           + " AND NOT RDB$RELATION_NAME='LM_KONTROLLEN0101'";

                var deleteCommands = new List<string>();
                var tableReader = tableCommand.ExecuteReader();
                if (tableReader.HasRows)
                {
                    while (tableReader.Read())
                    {
                        var tableName = tableReader.GetString(0);
                        if (tableName != null)
                        {
                            // Firebird pads RDB$RELATION_NAME with blanks, so the name is trimmed
                            // before matching and before it goes into SQL.
                            tableName = tableName.Trim();
                            // A non-protected table that customAllowTableFunc accepts, or any such
                            // table when the filter is null, is emptied completely; continue then
                            // skips the rule below.
                            if (!protectedTables.Any(x => string.Equals(x, tableName, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                if (customAllowTableFunc == null || customAllowTableFunc(tableName))
                                {
                                    deleteCommands.Add(string.Format("DELETE FROM {0}", tableName));
                                    continue;
                                }
                            }

                            // Reached for protected tables and for tables the filter rejected.
                            // Only CAT_ENTNAHMEPLATZARTEN has a rule here, which deletes every row
                            // except the one with CAT_ENTNAHMEPLATZ_SONSTIGE_ID. With
                            // cleanCatEntnahmePlatz false that table stays untouched, as ACCOUNTS
                            // and VERSIONINFO always do.
                            if (cleanCatEntnahmePlatz && string.Equals(tableName, "CAT_ENTNAHMEPLATZARTEN", StringComparison.InvariantCultureIgnoreCase))
                            {
                                deleteCommands.Add(string.Format("DELETE FROM {0} WHERE NOT ID = '{1}'", tableName, CAT_ENTNAHMEPLATZ_SONSTIGE_ID));
                            }
                        }
                    }
                }

                tableReader.Close();
                tableCommand.Dispose();

                var deleteCommand = new FbCommand();
                deleteCommand.Connection = connection;
                // Each DELETE runs separately; a failing one is logged and the rest still run, so
                // a reset can end partly done.
                foreach (var dc in deleteCommands)
                {
                    deleteCommand.CommandText = dc;
                    try
                    {
                        deleteCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        logger.Info("20150701142816");
                        logger.Error(ex);
                    }
                }
                deleteCommand.Dispose();

                connection.Close();
            }
        }

        /// <summary>
        /// Führt ein SQL Statement aus und gibt das Ergebnis zurück.
        /// </summary>
        /// <param name="sql">SQL Statement.</param>
        /// <returns>Query-Ergebnis</returns>
        public Tuple<DataSet, string> ExecuteQuery(string sql)
        {
            // On success errorMsg stays empty. On failure it holds the exception message and the
            // DataSet is null or partly filled, so the message, not the DataSet, shows whether the
            // query worked.
            var errorMsg = "";
            DataSet dataSet = null;
            try
            {
                var dataAdapter = new FbDataAdapter(sql, GetConnection());
                dataSet = new DataSet();
                dataAdapter.Fill(dataSet);
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                logger.Info("20150701142824");
                logger.Error(ex);
            }

            return new Tuple<DataSet, string>(dataSet, errorMsg);
        }

        /// <summary>
        /// Führt ein SQL-Skript aus.
        /// </summary>
        /// <param name="sql">SQL-Skript.</param>
        /// <returns>Meldung bei Fehlern oder NULL</returns>
        public string ExecuteScript(string sql)
        {
            // Returns null on success and the exception message on failure; an error while opening
            // the connection is not caught and reaches the caller.
            string errorMsg = null;
            using (var conn = GetConnection())
            {
                using (var cmd = new FbCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = sql;

                    conn.Open();
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        errorMsg = ex.Message;
                        logger.Info("20150701142833");
                        logger.Error(ex);
                    }

                    conn.Close();
                }
            }

            return errorMsg;
        }
    }
}
