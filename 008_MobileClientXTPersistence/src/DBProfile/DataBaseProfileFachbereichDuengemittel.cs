/*
 * Concrete database profile that returns a fixed id and a fixed name, and returns null as its old
 * database name.
 */
namespace MobileClientXT.Persistence.DBProfile
{
  public class DataBaseProfileFachbereichDuengemittel : DataBaseProfile
  {
    public override string GetProfileId()
    {
      return "DM";
    }

    public override string GetProfileName()
    {
      return "Fachbereich Duengemittel";
    }

    public override string GetOldDbName()
    {
      return (string) null;
    }
  }
}
