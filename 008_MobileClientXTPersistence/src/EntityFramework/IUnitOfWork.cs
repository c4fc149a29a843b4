/*
 * Unit of work contract that hands out per-entity repositories and saves their changes.
 */
namespace MobileClientXT.Persistence.EntityFramework
{
    public interface IUnitOfWork : System.IDisposable
    {
        void Dispose();
        void Save(bool applyStateChanges = true);
        void Dispose(bool disposing);
        IRepository<T> Repository<T>() where T : class;
    }
}
