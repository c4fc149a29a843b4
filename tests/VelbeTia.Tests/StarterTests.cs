using System;
using System.IO;
using VelbeTia;
using Xunit;

namespace VelbeTia.Tests
{
    /// <summary>
    /// MobilStarterController selbst lädt unter Mono nicht (sein Feld mainWin hat den WPF-Typ MainWindow).
    /// Geprüft werden die WPF-freien Teile: die Lizenzeinträge, die BuildLicenseList je Datei anlegt,
    /// und die Prüfung des Quellverzeichnisses vor dem Kopieren.
    /// </summary>
    public class StarterTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velbetia_" + Guid.NewGuid().ToString("N"));

        public StarterTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LicenseEntryTakesIdFromTheFileNameAndFachbereicheFromTheXml()
        {
            var lizenz = Path.Combine(dir, "lizenz_KIEL.xml");
            File.WriteAllText(lizenz, "<lic:License xmlns:lic=\"http://www.galsania.de/schema/mobil/galsania-mobil-license\">" +
                "<lic:LmFachbereichSettings/><lic:TamFachbereichSettings/></lic:License>");
            var keineLizenz = Path.Combine(dir, "demo.txt");
            File.WriteAllText(keineLizenz, "keine Lizenz");

            var info = new LicenseInfo(lizenz);
            Assert.Equal("lizenz_KIEL.xml", info.Filename);
            Assert.Equal("KIEL", info.Id);
            Assert.Equal("(Fachbereiche: LM, TAM)", info.FachbereicheInfo);

            // Jede Datei im Ordner wird ein Eintrag; ohne "_" und ohne XML bleiben Id und Fachbereiche leer.
            var other = new LicenseInfo(keineLizenz);
            Assert.Null(other.Id);
            Assert.Null(other.FachbereicheInfo);
        }

        [Fact]
        public void SourceWithoutLicenseFolderIsRejectedBeforeCopying()
        {
            Directory.CreateDirectory(Path.Combine(dir, StarterProfile.DatabaseBaseDir));
            File.WriteAllText(Path.Combine(dir, "client.exe"), "");
            var profile = new StarterProfile { SourceDir = dir, TargetDir = Path.Combine(dir, "ziel") };

            var ex = Assert.Throws<Exception>(() => profile.EnsureSourceIsComplete());
            Assert.Contains(StarterProfile.LicenseBaseDir, ex.Message);

            Directory.CreateDirectory(Path.Combine(dir, StarterProfile.LicenseBaseDir));
            profile.EnsureSourceIsComplete();
        }
    }
}
