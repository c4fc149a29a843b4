// Small working replacement for iBATIS.NET's SqlMapper, written for this project from its callers:
// renders a statement of the SQL maps for the parameter object and runs it on FirebirdClient, in the calling
// thread's transaction if it began one, else on a connection of its own that commits at once.
using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using IBatisNet.Common;
using IBatisNet.DataMapper.MappedStatements;
using IBatisNet.DataMapper.SessionStore;
using IBatisNet.DataMapper.TypeHandlers;
using IBatisNet.DataMapper.Utilities;

namespace IBatisNet.DataMapper
{
    public class SqlMapper : ISqlMapper
    {
        private readonly DataSource dataSource;
        private readonly Dictionary<string, MappedStatement> statements;
        private readonly ThreadSessionStore sessionStore = new ThreadSessionStore();

        internal SqlMapper(DataSource dataSource, Dictionary<string, MappedStatement> statements)
        {
            this.dataSource = dataSource;
            this.statements = statements;
        }

        public DataSource DataSource
        {
            get { return dataSource; }
        }

        public ISqlMapSession LocalSession
        {
            get { return sessionStore.LocalSession; }
        }

        public ISqlMapSession BeginTransaction()
        {
            if (LocalSession != null)
                throw new DataMapperException("A transaction is already started on this thread. Call CommitTransaction() or RollBackTransaction() first.");
            var connection = new FbConnection(dataSource.ConnectionString);
            connection.Open();
            try
            {
                var session = new SqlMapSession(connection, connection.BeginTransaction());
                sessionStore.Store(session);
                return session;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>Commits and closes the thread's session. If the commit fails, the session stays for RollBackTransaction.</summary>
        public void CommitTransaction()
        {
            SqlMapSession session = RequireSession();
            session.Transaction.Commit();
            sessionStore.Dispose();
            session.Close();
        }

        public void RollBackTransaction()
        {
            SqlMapSession session = RequireSession();
            try
            {
                session.Transaction.Rollback();
            }
            finally
            {
                sessionStore.Dispose();
                session.Close();
            }
        }

        private SqlMapSession RequireSession()
        {
            var session = LocalSession as SqlMapSession;
            if (session == null)
                throw new DataMapperException("No transaction is started on this thread. Call BeginTransaction() first.");
            return session;
        }

        public IList<T> QueryForList<T>(string statementName, object parameterObject)
        {
            var list = new List<T>();
            foreach (object row in Query<T>(statementName, parameterObject))
                list.Add((T)ValueConverter.ConvertTo(row, typeof(T)));
            return list;
        }

        public T QueryForObject<T>(string statementName, object parameterObject)
        {
            List<object> rows = Query<T>(statementName, parameterObject);
            if (rows.Count > 1)
                throw new DataMapperException("Statement '" + statementName + "' returned " + rows.Count + " rows to QueryForObject.");
            if (rows.Count == 0 || rows[0] == null)
                return default(T);
            return (T)ValueConverter.ConvertTo(rows[0], typeof(T));
        }

        /// <summary>The delegate is called after the reader is closed, so it may run statements itself.</summary>
        public IList<T> QueryWithRowDelegate<T>(string statementName, object parameterObject, RowDelegate<T> rowDelegate)
        {
            if (rowDelegate == null)
                throw new ArgumentNullException("rowDelegate");
            var list = new List<T>();
            foreach (object row in Query<T>(statementName, parameterObject))
                rowDelegate(row, parameterObject, list);
            return list;
        }

        /// <summary>A later row with the same key replaces an earlier one.</summary>
        public IDictionary<K, V> QueryForDictionary<K, V>(string statementName, object parameterObject, string keyProperty)
        {
            var dictionary = new Dictionary<K, V>();
            foreach (object row in Query<V>(statementName, parameterObject))
                dictionary[(K)ValueConverter.ConvertTo(ObjectProbe.GetValue(row, keyProperty), typeof(K))] = (V)ValueConverter.ConvertTo(row, typeof(V));
            return dictionary;
        }

        public object Insert(string statementName, object parameterObject)
        {
            Execute(statementName, parameterObject);
            // This stub always returns null, unlike iBATIS.NET, whose Insert returns the value
            // that the statement's selectKey element reads, such as a generated key.
            return null;
        }

        public int Update(string statementName, object parameterObject)
        {
            return Execute(statementName, parameterObject);
        }

        public int Delete(string statementName, object parameterObject)
        {
            return Execute(statementName, parameterObject);
        }

        private MappedStatement GetStatement(string statementName)
        {
            MappedStatement statement;
            if (statementName == null || !statements.TryGetValue(statementName, out statement))
                throw new DataMapperException("This SQL map does not contain a statement named " + statementName + ".");
            return statement;
        }

        private List<object> Query<T>(string statementName, object parameterObject)
        {
            MappedStatement statement = GetStatement(statementName);
            var selects = new List<PendingSelect>();
            List<object> rows = Run(statement, parameterObject, command =>
            {
                var list = new List<object>();
                using (IDataReader reader = command.ExecuteReader())
                {
                    Dictionary<string, int> columns = MappedStatement.Columns(reader);
                    while (reader.Read())
                        list.Add(statement.MapRow(reader, typeof(T), columns, selects));
                }
                return list;
            });
            foreach (PendingSelect select in selects)
            {
                List<object> values = Query<object>(select.Property.Select, select.Parameter);
                ObjectProbe.SetValue(select.Target, select.Property.Property, values.Count > 0 ? values[0] : null);
            }
            return rows;
        }

        private int Execute(string statementName, object parameterObject)
        {
            MappedStatement statement = GetStatement(statementName);
            return Run(statement, parameterObject, command => command.ExecuteNonQuery());
        }

        private TResult Run<TResult>(MappedStatement statement, object parameterObject, Func<FbCommand, TResult> action)
        {
            var context = new RenderContext { ParameterObject = parameterObject };
            string sql = statement.Render(context);
            var session = LocalSession;
            FbConnection connection = session != null ? (FbConnection)session.Connection : new FbConnection(dataSource.ConnectionString);
            try
            {
                if (session == null)
                    connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    if (session != null)
                        command.Transaction = (FbTransaction)session.Transaction;
                    foreach (BoundParameter bound in context.Parameters)
                        command.Parameters.Add(CreateParameter(command, bound, statement.Handlers));
                    try
                    {
                        return action(command);
                    }
                    catch (FbException e)
                    {
                        throw new DataMapperException("Statement '" + statement.Id + "' failed: " + e.Message + "\nSQL: " + sql, e);
                    }
                }
            }
            finally
            {
                if (session == null)
                    connection.Dispose();
            }
        }

        /// <summary>
        /// A null value (or one equal to nullValue) is NULL. Otherwise the inline handler, or the handler registered for
        /// the value's type (or type=), sets the parameter; without one, enums go as their number and other values as they are.
        /// </summary>
        private static FbParameter CreateParameter(FbCommand command, BoundParameter bound, TypeHandlerRegistry handlers)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = bound.Name;
            parameter.Value = DBNull.Value;
            InlineParameter spec = bound.Spec;
            if (!string.IsNullOrEmpty(spec.DbType))
            {
                FbDbType fbType;
                DbType dbType;
                if (Enum.TryParse(spec.DbType, true, out fbType))
                    parameter.FbDbType = fbType;
                else if (Enum.TryParse(spec.DbType, true, out dbType))
                    parameter.DbType = dbType;
            }
            object value = bound.Value;
            if (value == null || (spec.NullValue != null && spec.NullValue == Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)))
                return parameter;
            ITypeHandlerCallback handler = spec.Handler ?? handlers.Find(spec.Type ?? value.GetType(), spec.DbType);
            if (handler != null)
                handler.SetParameter(new ParameterSetter(parameter), value);
            else
                parameter.Value = ValueConverter.ToParameterValue(value);
            return parameter;
        }
    }
}
