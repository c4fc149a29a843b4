/*
 * Proxy choices with implicit values from 0 (puNoProxy) to 5.
 */
namespace MobileClientXT.Domain.Settings
{
    public enum ProxyUsageProfile
    {
      puNoProxy,
      puIESetting,
      puCustomSettings,
      UseSystemSettingsWithStoredCredentials,
      UseUserProxyPresetWithCredential,
      UseUserProxyConfigWithCredential
    }
}
