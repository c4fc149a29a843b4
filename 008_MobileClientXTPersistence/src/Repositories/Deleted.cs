namespace MobileClientXT.Persistence.Repositories
{
    /// <summary>
    /// Value of the DELETED column (soft delete).
    /// </summary>
    public enum Deleted
    {
        No = 0,
        Yes = 1
    }
}
