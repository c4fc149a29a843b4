/*
 * The activity and state repository for HygProbenahme, plus a check for an existing sample number.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IHygProbenahmeRepository : IBasicTaetigkeitRepository<HygProbenahme>, IDomainTypeWithStateRepository<HygProbenahme>
    {
        bool ExistsWithProbeNummer(string probeNummer);
    }
}
