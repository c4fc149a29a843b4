/*
 * Shared by the Fm, Hyg, Lm and Nrkp Probenplan position repositories: DeleteAll, taking an
 * optional excludeList of positions.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IProbenplanBaseRepository
    {
        void DeleteAll(List<ProbenplanPositionBase> excludeList = null);
    }
}
