/*
 * Entity Framework context contract with typed entity sets, change saving with an
 * applyStateChanges switch, entry access and raw SQL execution, disposed when done.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Simple interface extraction form DataContext
    /// </summary>
    public interface IDbContext : IDisposable
    {
        IDbSet<T> Set<T>() where T : class;

        int SaveChanges(bool applyStateChanges = true);

        DbEntityEntry Entry(object o);
        int ExecuteSql(string sqlCommand, params object[] parameters);
    }
}
