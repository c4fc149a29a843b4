/*
 * Builds a query on a Repository step by step. Filter, Include and OrderBy only record their
 * argument, and Get passes everything to the repository, which applies it and runs the query.
 * Several filters are merged into one lambda that uses the first filter's parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Collects filter, includes and order of a query on a <see cref="Repository{TEntity}"/>; Get() runs it.
    /// Every call changes this query and returns it, so calls can be chained or made one by one.
    /// </summary>
    public sealed class RepositoryQuery<TEntity> where TEntity : class
    {
        private readonly List<Expression<Func<TEntity, object>>> includeProperties = new List<Expression<Func<TEntity, object>>>();
        private readonly Repository<TEntity> repository;
        /// <summary>
        /// Null until the first Filter call; while null, no Where is applied.
        /// </summary>
        private Expression<Func<TEntity, bool>> filter;
        private Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderByQuerable;

        public RepositoryQuery(Repository<TEntity> repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// A second filter is combined with the first by AND.
        /// </summary>
        public RepositoryQuery<TEntity> Filter(Expression<Func<TEntity, bool>> filter)
        {
            if (this.filter == null)
            {
                this.filter = filter;
            }
            else
            {
                var previous = this.filter;
                // The added lambda's parameter is rewritten to the first lambda's, so the merged
                // body refers only to the parameter the new lambda declares. For example, x => x.A
                // > 1 followed by y => y.B == 2 gives x => x.A > 1 && x.B == 2.
                var body = Expression.AndAlso(previous.Body, new ParameterReplacer(filter.Parameters[0], previous.Parameters[0]).Visit(filter.Body));
                this.filter = Expression.Lambda<Func<TEntity, bool>>(body, previous.Parameters);
            }
            return this;
        }

        public RepositoryQuery<TEntity> OrderBy(Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy)
        {
            // A later call replaces the earlier ordering instead of adding to it.
            orderByQuerable = orderBy;
            return this;
        }

        public RepositoryQuery<TEntity> Include(Expression<Func<TEntity, object>> expression)
        {
            includeProperties.Add(expression);
            return this;
        }

        public IEnumerable<TEntity> Get()
        {
            // The include list is always passed, empty when Include was never called, because the
            // repository iterates it without a null check.
            return repository.Get(filter, orderByQuerable, includeProperties);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Parameters are compared by reference, so only the exact parameter object of the
                // added filter is swapped.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
