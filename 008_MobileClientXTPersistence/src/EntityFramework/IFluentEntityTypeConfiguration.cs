namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Contract under which entity type configurations are exported through MEF. It has no members: the
    /// configurations themselves are found by DataContext through reflection.
    /// </summary>
    public interface IFluentEntityTypeConfiguration
    {
    }
}
