// Small working replacement for iBATIS.NET's ISqlMapSession, written for this project from its callers:
// the connection and transaction a thread opened with ISqlMapper.BeginTransaction.
using System.Data;

namespace IBatisNet.DataMapper
{
    public interface ISqlMapSession
    {
        IDbConnection Connection { get; }

        IDbTransaction Transaction { get; }

        bool IsTransactionStart { get; }
    }

    internal class SqlMapSession : ISqlMapSession
    {
        public SqlMapSession(IDbConnection connection, IDbTransaction transaction)
        {
            Connection = connection;
            Transaction = transaction;
        }

        public IDbConnection Connection { get; private set; }

        public IDbTransaction Transaction { get; private set; }

        public bool IsTransactionStart
        {
            get { return Transaction != null; }
        }

        public void Close()
        {
            if (Transaction != null)
                Transaction.Dispose();
            Transaction = null;
            Connection.Dispose();
        }
    }
}
