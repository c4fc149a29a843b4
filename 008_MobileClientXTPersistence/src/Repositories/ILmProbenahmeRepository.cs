/*
 * The activity and state repository for LmProbenahme, plus a check for an existing sample number.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface ILmProbenahmeRepository: IBasicTaetigkeitRepository<LmProbenahme>, IDomainTypeWithStateRepository<LmProbenahme>
    {
        bool ExistsWithProbeNummer(string probeNummer);
    }
}
