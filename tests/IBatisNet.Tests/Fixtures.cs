// Test fixtures for the iBATIS.NET replacement: a mapped class and a type handler in the shape of the project's
// handlers, plus an embedded Firebird database in a temp folder with the mapper built from Maps/sqlmap.config.
using System;
using System.Collections.Specialized;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using IBatisNet.Common.Utilities;
using IBatisNet.DataMapper;
using IBatisNet.DataMapper.Configuration;
using IBatisNet.DataMapper.TypeHandlers;

namespace IBatisNet.Tests
{
    /// <summary>
    /// The values are stored in the SMALLINT KIND column.
    /// </summary>
    public enum PersonKind { Inspector = 0, Operator = 1 }

    public class Owner
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// Owner is a nested object; the tests read Owner.Id back from the person row.
    /// </summary>
    public class Person
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public PersonKind Kind { get; set; }
        public Owner Owner { get; set; }
    }

    /// <summary>Stores bool as 'J'/'N' (CHAR(1)), so only the handler can write and read it.</summary>
    public class JaNeinTypeHandler : ITypeHandlerCallback
    {
        /// <summary>
        /// true is written as "J" and false as "N".
        /// </summary>
        public void SetParameter(IParameterSetter setter, object parameter)
        {
            setter.Value = (bool)parameter ? "J" : "N";
        }

        public object GetResult(IResultGetter getter)
        {
            // Only the exact string "J" reads as true; any other value, including a missing one,
            // reads false.
            return "J".Equals(getter.Value);
        }

        /// <summary>
        /// Only "J" gives true.
        /// </summary>
        public object ValueOf(string s)
        {
            return s == "J";
        }

        /// <summary>
        /// A null column value stands for false.
        /// </summary>
        public object NullValue
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Each instance has its own embedded database with one PERSONS table and a mapper configured
    /// for it.
    /// </summary>
    public sealed class Database : IDisposable
    {
        public readonly string Folder;
        public readonly string ConnectionString;
        public readonly ISqlMapper Mapper;

        public Database()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ibatis-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // This follows the same rule as TestDatabase: the first instance in the process sets
            // the lock folder and later ones keep it.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("FIREBIRD_LOCK")))
            {
                Directory.CreateDirectory(Path.Combine(Folder, "lock"));
                Environment.SetEnvironmentVariable("FIREBIRD_LOCK", Path.Combine(Folder, "lock"));
            }
            ConnectionString = "User=SYSDBA;Password=masterkey;Database=" + Path.Combine(Folder, "test.fdb") + ";ServerType=1;Charset=UTF8;Dialect=3;Pooling=false";
            FbConnection.CreateDatabase(ConnectionString);
            // ACTIVE is CHAR(1), holding "J" or "N" through JaNeinTypeHandler.
            Execute("CREATE TABLE PERSONS (ID VARCHAR(32) NOT NULL PRIMARY KEY, NAME VARCHAR(100), ACTIVE CHAR(1), KIND SMALLINT, OWNER_ID VARCHAR(32))");

            var builder = new DomSqlMapBuilder();
            // The dbConnection property hands this database's connection string to the
            // configuration.
            builder.Properties = new NameValueCollection { { "dbConnection", ConnectionString } };
            // The config is read from the embedded resource named as "resource, assembly", so the
            // maps must be built into the test assembly.
            Mapper = builder.Configure(Resources.GetEmbeddedResourceAsXmlDocument("Maps.sqlmap.config, IBatisNet.Tests"));
        }

        /// <summary>
        /// This behaves like TestDatabase.Execute: a text starting with SELECT returns a scalar,
        /// any other returns the affected row count.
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

        /// <summary>
        /// Pools are cleared so the file can be deleted; an IOException during cleanup is ignored.
        /// </summary>
        public void Dispose()
        {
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
