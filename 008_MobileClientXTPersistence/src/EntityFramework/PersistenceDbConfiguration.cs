namespace MobileClientXT.Persistence.EntityFramework
{
    /// <summary>
    /// Registers the Entity Framework provider for Firebird. Entity Framework picks this configuration up
    /// from the assembly of <see cref="DataContext"/> when the first context is created.
    /// </summary>
    public class PersistenceDbConfiguration : global::EntityFramework.Firebird.FbDbConfiguration
    {
    }
}
