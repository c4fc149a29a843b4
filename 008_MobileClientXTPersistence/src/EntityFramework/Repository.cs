/*
 * Wraps one entity set of a data context. FindById, Count and Get query the database when called,
 * while Insert, Update and Delete only set the tracking state of entities in that shared context.
 * Query() returns a RepositoryQuery that collects its parts and hands them back to the internal
 * Get.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Generic repository on one entity set of a data context; created per entity type by <see cref="UnitOfWork"/>.
    /// Changes are written by UnitOfWork.Save().
    /// </summary>
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Not owned: the repository never disposes it; whoever created it does.
        /// </summary>
        private readonly IDbContext context;
        private readonly IDbSet<TEntity> dbSet;

        public Repository(IDbContext context)
        {
            this.context = context;
            dbSet = context.Set<TEntity>();
        }

        public virtual TEntity FindById(object id)
        {
            // Find returns an entity the context already tracks without querying, and null when no
            // row has the key.
            return dbSet.Find(id);
        }

        public virtual void InsertGraph(TEntity entity)
        {
            dbSet.Add(entity);
        }

        public virtual void Update(TEntity entity)
        {
            // Attach tracks the entity as Unchanged; marking it Modified then writes all its
            // mapped columns on save, not only the changed ones.
            dbSet.Attach(entity);
            context.Entry(entity).State = EntityState.Modified;
        }

        public virtual void Delete(object id)
        {
            var entity = dbSet.Find(id);
            // An unknown id is ignored, not reported.
            if (entity != null)
            {
                Delete(entity);
            }
        }

        public virtual void Delete(TEntity entity)
        {
            // Remove throws for an untracked entity, so a detached one is attached first.
            if (context.Entry(entity).State == EntityState.Detached)
            {
                dbSet.Attach(entity);
            }
            dbSet.Remove(entity);
        }

        public virtual void Insert(TEntity entity)
        {
            dbSet.Add(entity);
        }

        public virtual RepositoryQuery<TEntity> Query()
        {
            return new RepositoryQuery<TEntity>(this);
        }

        public int ExecuteSql(string sqlCommand, params object[] parameters)
        {
            return context.ExecuteSql(sqlCommand, parameters);
        }

        public IDbContext GetLocalContext()
        {
            return context;
        }

        public int Count(Expression<Func<TEntity, bool>> filter = null)
        {
            return filter == null ? dbSet.Count() : dbSet.Count(filter);
        }

        internal IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy,
            List<Expression<Func<TEntity, object>>> includeProperties)
        {
            // Includes come first, then the filter, and the ordering last so it sees the filtered
            // query. ToList runs the query at once, so the context must still be alive when Get is
            // called.
            IQueryable<TEntity> query = dbSet;
            foreach (var include in includeProperties)
            {
                query = query.Include(include);
            }
            if (filter != null)
            {
                query = query.Where(filter);
            }
            if (orderBy != null)
            {
                query = orderBy(query);
            }
            return query.ToList();
        }
    }
}
