/*
 * Declares a contract for looking up plugin version permissions by id, listing all of them, and
 * persisting a list of them.
 */
using System.Collections.Generic;

using MobileClientXT.Domain.Settings;


namespace MobileClientXT.Persistence.Services
{
    public interface IPluginPermissionManager
    {
        PermittedPluginVersion GetPermittedPluginVersion(string id);

        List<PermittedPluginVersion> GetAllPermissions();

        void PersistPermissions(List<PermittedPluginVersion> permissions);
    }
}
