/*
 * Round-trips UserSettings and BetriebViewFilterSettings through AdvancedSerializationService.
 * Each test saves to a fresh temporary XML file, loads it back, compares the fields and deletes
 * the file in finally. The first test sets FbGlobal.Current to FM first, because the
 * field-specific user settings are created for the active field. It also uses the load overload
 * that returns success as a bool with the exception as an out value. The second test uses the
 * overload that returns the object directly, and also inspects the raw XML text.
 */
using System;
using System.IO;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Domain.Tests
{
    /// <summary>
    /// Benutzer- und Filtereinstellungen werden als XML-Datei über AdvancedSerializationService
    /// gespeichert und wieder geladen (008 ConfigurationService, 003 BetriebController).
    /// </summary>
    [Collection("FbGlobal")]
    public class SettingsSerializationTests
    {
        [Fact]
        public void UserSettingsWithSyncSettingsComeBackFromTheirFile()
        {
            FbGlobal.Current = FbGlobal.MobilFachbereich.FM;
            var settings = new UserSettings { LastActiveSyncMode = SyncMode.Server, LastBetriebsSync = LicensedBetriebsSync.Upload };
            settings.SyncSettings.ServerAddress = "https://localhost:8443/sync";
            settings.SyncSettings.ProxyUsageProfile = ProxyUsageProfile.puCustomSettings;
            settings.SyncSettings.ProxyServerAddress = "localhost";
            settings.SyncSettings.RetryCount = 5;
            // Legt die Einstellungen des aktiven Fachbereichs (FM) an.
            var fmSettings = settings.GetFachbereichUserSettings();

            // A Guid file name keeps test runs from sharing or overwriting each other's file.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // null means no callback is given to write anything before the root element.
                AdvancedSerializationService<UserSettings>.SaveToFile(file, settings, null);
                UserSettings loaded;
                Exception ex;
                // The exception text is the assertion message, so a failed load shows its cause
                // instead of only false.
                Assert.True(AdvancedSerializationService<UserSettings>.LoadFromFile(file, out loaded, out ex), ex?.ToString());

                Assert.Equal(SyncMode.Server, loaded.LastActiveSyncMode);
                Assert.Equal(LicensedBetriebsSync.Upload, loaded.LastBetriebsSync);
                Assert.Equal("https://localhost:8443/sync", loaded.SyncSettings.ServerAddress);
                // IsSSLServerAddress is never set; the test expects it to be true for the loaded
                // https address.
                Assert.True(loaded.SyncSettings.IsSSLServerAddress);
                Assert.Equal(ProxyUsageProfile.puCustomSettings, loaded.SyncSettings.ProxyUsageProfile);
                Assert.Equal("localhost", loaded.SyncSettings.ProxyServerAddress);
                Assert.Equal(5, loaded.SyncSettings.RetryCount);
                // Only the types are compared: the loaded settings must yield the same FM-specific
                // user settings class that existed before saving.
                Assert.IsType(fmSettings.GetType(), loaded.GetFachbereichUserSettings());
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary file is left behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void BetriebFilterSettingsComeBackFromTheirFile()
        {
            // ToDate is left null to check that a missing nullable date loads back as null rather
            // than as a default date.
            var filter = new BetriebViewFilterSettings
            {
                IsSearchPeriod = true,
                SelectedSearchTermin = FilterTermin.NEXT_TERMIN,
                FromDate = new DateTime(2024, 3, 1),
                ToDate = null,
                IsSearchFavoriten = true
            };
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                AdvancedSerializationService<BetriebViewFilterSettings>.SaveToFile(file, filter, null);
                var loaded = AdvancedSerializationService<BetriebViewFilterSettings>.LoadFromFile(file);

                Assert.True(loaded.IsSearchPeriod);
                Assert.True(loaded.IsSearchFavoriten);
                Assert.Equal(FilterTermin.NEXT_TERMIN, loaded.SelectedSearchTermin);
                Assert.Equal(new DateTime(2024, 3, 1), loaded.FromDate);
                Assert.Null(loaded.ToDate);
                // The enum is expected in the file as its name inside its own element, not as a
                // number.
                Assert.Contains("<SelectedSearchTermin>NEXT_TERMIN</SelectedSearchTermin>", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
