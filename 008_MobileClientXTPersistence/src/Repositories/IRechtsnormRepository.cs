namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain.Rechtsnormen;

    /// <summary>
    /// Legal norms (Rechtsnormen), found by id or by their external id.
    /// </summary>
    public interface IRechtsnormRepository : IBasicRepository<Rechtsnorm>, IExternalAssoicatedDomainTypeRepository<Rechtsnorm>
    {
    }
}
