// Small working replacement for iBATIS.NET's ISqlMapper, written for this project from its callers:
// runs the statements of the SQL maps by id and holds one transaction session per thread.
using System.Collections.Generic;

namespace IBatisNet.DataMapper
{
    public interface ISqlMapper
    {
        /// <summary>Runs a statement and maps every row.</summary>
        IList<T> QueryForList<T>(string statementName, object parameterObject);

        /// <summary>Runs a statement that gives at most one row; no row gives default(T), more than one throws.</summary>
        T QueryForObject<T>(string statementName, object parameterObject);

        /// <summary>Runs a statement and hands every mapped row to the delegate, which fills the list.</summary>
        IList<T> QueryWithRowDelegate<T>(string statementName, object parameterObject, RowDelegate<T> rowDelegate);

        /// <summary>Runs a statement and keys every mapped row by the value of its property keyProperty.</summary>
        IDictionary<K, V> QueryForDictionary<K, V>(string statementName, object parameterObject, string keyProperty);

        /// <summary>Runs an insert; returns null (the maps use no generated keys).</summary>
        object Insert(string statementName, object parameterObject);

        /// <summary>Runs an update; returns the number of rows changed.</summary>
        int Update(string statementName, object parameterObject);

        /// <summary>Runs a delete; returns the number of rows deleted.</summary>
        int Delete(string statementName, object parameterObject);

        /// <summary>Opens a connection and a transaction for the calling thread; throws if the thread has one.</summary>
        ISqlMapSession BeginTransaction();

        void CommitTransaction();

        void RollBackTransaction();

        /// <summary>The calling thread's open session, or null.</summary>
        ISqlMapSession LocalSession { get; }
    }
}
