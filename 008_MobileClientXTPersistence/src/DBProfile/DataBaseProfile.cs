/*
 * Abstract database profile: subclasses supply an id, a display name and an old database name.
 */
namespace MobileClientXT.Persistence.DBProfile
{
  public abstract class DataBaseProfile
  {
    public abstract string GetProfileId();

    public abstract string GetProfileName();

    public abstract string GetOldDbName();
  }
}
