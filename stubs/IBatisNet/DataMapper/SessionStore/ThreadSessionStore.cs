// Small working replacement for iBATIS.NET's session store, written for this project:
// keeps one session per mapper and thread.
using System.Threading;

namespace IBatisNet.DataMapper.SessionStore
{
    internal class ThreadSessionStore
    {
        private readonly ThreadLocal<ISqlMapSession> session = new ThreadLocal<ISqlMapSession>();

        public ISqlMapSession LocalSession
        {
            get { return session.Value; }
        }

        public void Store(ISqlMapSession value)
        {
            session.Value = value;
        }

        public void Dispose()
        {
            session.Value = null;
        }
    }
}
