using System.Collections.Generic;
using MobileClientXT.Domain;

namespace MobileClientXT.Persistence.Repositories
{
	/// <summary>
    /// Schnittstelle fuer Repositories fuer das DomainObjekt Betreiber.
    /// </summary>
    public interface IBetreiberRepository : IExternalAssoicatedDomainTypeRepository<Betreiber>
    {
        IList<Betreiber> ListAll();

        Betreiber FindById(string id);

        void Delete(Betreiber bt);

        void Store(Betreiber bt);
    }
}
