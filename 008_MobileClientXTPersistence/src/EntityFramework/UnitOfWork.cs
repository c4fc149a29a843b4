using System;
using System.Collections;

namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// UnitOfWork Implementation
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly IDbContext context;
        private bool disposed;
        /// <summary>
        /// Created lazily on the first repository request and holds one repository per entity type
        /// name.
        /// </summary>
        private Hashtable repositories;
        public UnitOfWork(IDbContext newContext)
        {
            context = newContext;
        }

        #region "IUnitOfWork Implementation"
        public void Dispose()
        {
            // The context is disposed only on this explicit path.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Used to persist changes to the database.
        /// </summary>
        public void Save(bool applyStateChanges = true)
        {
            context.SaveChanges(applyStateChanges);
        }

        // Disposes the underlying data context.
        public virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    context.Dispose();
                }
            }
            // Set even when disposing is false, so a later Dispose(true) will not dispose the
            // context.
            disposed = true;
        }
        #endregion

        // Implements the repository accessor method.
        // Repositories are scoped to the data context, so they must all be
        // created by a specific UnitOfWork object.
        public IRepository<T> Repository<T>() where T : class
        {
            if (repositories == null)
            {
                repositories = new Hashtable();
            }

            // Create the key for the Hashtable lookup.
            string type = typeof(T).Name;

            // Keyed by the simple type name, so two entity types with the same name in different
            // namespaces would share one entry and the cast below would fail.
            if (!repositories.ContainsKey(type))
            {
                // Create a reference to the generic type.
                Type repositoryType = typeof(Repository<>);


                // Create an instance of the generic type, specifying the model class
                // and the data context parameters.
                Type makeMeGeneric = repositoryType.MakeGenericType(typeof(T));

                // Each repository gets the same context, so a Save through this unit of work
                // commits changes made through any of its repositories.
                var repositoryInstance = Activator.CreateInstance(makeMeGeneric, context);
                repositories.Add(type, repositoryInstance);
            }
            return (IRepository<T>)repositories[type];
        }
    }
}
