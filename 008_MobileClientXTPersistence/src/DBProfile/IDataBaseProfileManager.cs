/*
 * Contract for switching the active database profile, by profile object or by id, and for getting
 * the current profile, a profile by id and the profile's connection service.
 */
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.DBProfile
{
    public interface IDataBaseProfileManager
    {
        void SwitchTo(DataBaseProfile dataBaseProfile, string dbPath = null, bool disableEncryption = false);

        void SwitchTo(string dataBaseProfileId, string dbPath, bool disableEncryption = false);

        IDbConnectionService GetConnectionService();

        DataBaseProfile GetCurrentProfile();

        DataBaseProfile GetProfileById(string id);
    }
}
