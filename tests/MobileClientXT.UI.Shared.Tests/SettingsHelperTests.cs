/*
 * Tests SettingsHelper persistence under a temporary user directory. The constructor points
 * CommonUtils.CommandLine_UserDirectory at a fresh folder, and Dispose restores the old value and
 * deletes the folder. One test stores a dictionary and reads it back through a new helper with the
 * same key. The other writes a non-XML file under the key's file name and checks that the helper
 * starts empty and replaces the file on Store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.Services;
using Xunit;

namespace MobileClientXT.UI.Shared.Tests
{
    public class SettingsHelperTests : IDisposable
    {
        private const string KEY = "Kontrolle.PrintPreview.ReportInfoTags";
        private readonly string userDirectory = Path.Combine(Path.GetTempPath(), "uishared-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body changes the static, so this holds the
        /// old value for Dispose to restore.
        /// </summary>
        private readonly string previousUserDirectory = CommonUtils.CommandLine_UserDirectory;

        public SettingsHelperTests()
        {
            CommonUtils.CommandLine_UserDirectory = userDirectory;
        }

        public void Dispose()
        {
            CommonUtils.CommandLine_UserDirectory = previousUserDirectory;
            if (Directory.Exists(userDirectory))
                Directory.Delete(userDirectory, true);
        }

        [Fact]
        public void PrintPreviewReportInfoTagsSurviveStoreAndReload()
        {
            // Wie DocumentKontrolleBaseController die Angaben je Bericht merkt und beim nächsten Öffnen wieder liest.
            var settings = new SettingsHelper<Dictionary<string, List<ReportInfoTag>>>(KEY);
            Assert.Empty(settings.Container);
            settings.Container.Add("Bericht1", new List<ReportInfoTag> { new ReportInfoTag { Key = "Ort", Title = "Ort", Value = "Kiel" } });
            settings.Store();

            var reloaded = new SettingsHelper<Dictionary<string, List<ReportInfoTag>>>(KEY);

            Assert.Equal("Kiel", Assert.Single(reloaded.Container["Bericht1"]).Value);
        }

        [Fact]
        public void UnreadableSettingsFileStartsEmptyAndIsOverwrittenOnStore()
        {
            Directory.CreateDirectory(userDirectory);
            // The key plus .settings inside the user directory is the file the helper is expected
            // to read.
            var fileName = Path.Combine(userDirectory, KEY + ".settings");
            File.WriteAllText(fileName, "kein xml");

            var settings = new SettingsHelper<Dictionary<string, List<ReportInfoTag>>>(KEY);
            Assert.Empty(settings.Container);
            settings.Store();

            Assert.Empty(new SettingsHelper<Dictionary<string, List<ReportInfoTag>>>(KEY).Container);
        }
    }
}
