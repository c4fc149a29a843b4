/*
 * Database profile with id "TAM", shown as "Fachbereich Tierarzneimittel"; like the FM profile, it
 * returns null as its old database name.
 */
namespace MobileClientXT.Persistence.DBProfile
{
    public class DataBaseProfileFachbereichTierarzneiMittel : DataBaseProfile
    {
        public override string GetProfileId()
        {
            return "TAM";
        }

        public override string GetProfileName()
        {
            return "Fachbereich Tierarzneimittel";
        }

        public override string GetOldDbName()
        {
            return null;
        }
    }
}
