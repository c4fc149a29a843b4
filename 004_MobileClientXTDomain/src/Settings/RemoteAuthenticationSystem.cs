/*
 * Remote authentication modes; SyncSettings defaults to rasGalsaniaIp.
 */
using System.Xml.Serialization;

namespace MobileClientXT.Domain.Settings
{
    public enum RemoteAuthenticationSystem
    {
		rasNoAuthentication = 0,
		rasGalsaniaIp = 1,
		ActiveDirectory = 2
    }
}
