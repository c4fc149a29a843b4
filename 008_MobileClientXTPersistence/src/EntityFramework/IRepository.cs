/*
 * Generic per-entity repository contract built on an IDbContext. It covers lookup by key, plain
 * and graph insert, update, delete by key or instance, composable queries, raw SQL and counting
 * with an optional predicate.
 */
using System;
using System.Data.Entity;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using MobileClientXT.Persistence.Search;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework
{
	public interface IRepository<TEntity> where TEntity : class
    {
        TEntity FindById(object id);

        void InsertGraph(TEntity entity);

        void Update(TEntity entity);

        void Delete(object id);

        void Delete(TEntity entity);

        void Insert(TEntity entity);

        RepositoryQuery<TEntity> Query();

        int ExecuteSql(string sqlCommand, params object[] parameters);

        IDbContext GetLocalContext();

        int Count(Expression<Func<TEntity, bool>> filter = null);
    }
}
