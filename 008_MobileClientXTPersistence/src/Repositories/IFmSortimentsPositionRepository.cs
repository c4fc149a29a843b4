/*
 * Adds a Store overload with a setUpdatedOn flag, and an int-returning deletion of all positions
 * for a Betrieb id.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IFmSortimentsPositionRepository : IBasicRepository<FmSortimentsPosition>
    {
        void Store(FmSortimentsPosition fmSortimentsPosition, bool setUpdatedOn);
        int DeleteAllSortimentsPositionenByBetriebId(string betriebId);
    }
}
