/*
 * Database profile with id "FM", shown as "Fachbereich Futtermittel"; it has no old database name,
 * so GetOldDbName returns null.
 */
namespace MobileClientXT.Persistence.DBProfile
{
    public class DataBaseProfileFachbereichFuttermittel : DataBaseProfile
    {
        public override string GetProfileId()
        {
            return "FM";
        }

        public override string GetProfileName()
        {
            return "Fachbereich Futtermittel";
        }

        public override string GetOldDbName()
        {
            return null;
        }
    }
}
