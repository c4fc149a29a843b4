/*
 * Database profile with id "LM", shown as "Fachbereich Lebensmittel"; it is the only profile here
 * whose old database name, CLIENT.FDB, is not null.
 */
namespace MobileClientXT.Persistence.DBProfile
{
    public class DataBaseProfileFachbereichLebensmittel : DataBaseProfile
    {
        public override string GetProfileId()
        {
            return "LM";
        }

        public override string GetProfileName()
        {
            return "Fachbereich Lebensmittel";
        }

        public override string GetOldDbName()
        {
            return @"CLIENT.FDB";
        }
    }
}
