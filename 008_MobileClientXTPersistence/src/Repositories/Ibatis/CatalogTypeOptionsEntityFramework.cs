using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RefactorThis.GraphDiff;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    /// <summary>
    /// Adds Entity Framework specific delete, GraphDiff update and include settings to the shared
    /// catalog options.
    /// </summary>
    class CatalogTypeOptionsEntityFramework<T> : CatalogTypeOptions<T> where T : CommonCatalogEntry
    {
        
        /// <summary>
        /// Constructor
        /// </summary>
        public CatalogTypeOptionsEntityFramework()
        {
            // The list is created here and only read through the getter, so callers add includes
            // to it instead of replacing it.
            this.FindIncludes = new List<Expression<Func<T, object>>>();
        }

        /// <summary>
        /// Custom delete action
        /// </summary>
        public Action<IRepository<T>, string> CustomDeleteAction { get; set; }

        /// <summary>
        /// Custom Update configuration
        /// </summary>
        public Expression<Func<IUpdateConfiguration<T>, object>> UpdateConfiguration { get; set; }

        /// <summary>
        /// Includes used in the find query.
        /// </summary>
        public List<Expression<Func<T, object>>> FindIncludes { get; private set; }
    }
}
