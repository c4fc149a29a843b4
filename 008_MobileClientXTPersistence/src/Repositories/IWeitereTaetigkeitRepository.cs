namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    /// <summary>
    /// Further activities (Weitere Tätigkeiten) of a Betrieb.
    /// </summary>
    public interface IWeitereTaetigkeitRepository : IBasicTaetigkeitRepository<WeitereTaetigkeit>
    {
    }
}
