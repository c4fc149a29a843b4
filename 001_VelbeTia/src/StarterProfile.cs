/*
 * Holds the source and target folders of one starter run plus its license list, and checks that
 * the source has the layout the copy and launch steps rely on. The controller also uses the
 * folder-name constants to build paths.
 */
namespace VelbeTia
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class StarterProfile
    {
        public const string LicenseBaseDir = "License";
        public const string DatabaseBaseDir = "Database";
        public const string UserConfigDir = "UserConfig";

        private string bez;

        public bool TargetExists { get; set; }
        public string SourceDir { get; set; }
        public string TargetDir { get; set; }
        public List<LicenseInfo> LicenseList { get; set; }
        public string Suffix { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Falls back to Code when no non-empty value was set.
        /// </summary>
        public string Bez
        {
            get
            {
                if (string.IsNullOrEmpty(bez))
                    return Code;
                return bez;
            }
            set
            {
                bez = value;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws: the source folder, its
        /// Database and License subfolders, client.exe in the source, then a non-empty TargetDir.
        /// UserConfig is not checked.
        /// </summary>
        public void EnsureSourceIsComplete()
        {
            if (!Directory.Exists(SourceDir))
                throw new Exception(string.Format("Das Verzeichnis {0} existiert nicht", SourceDir));

            if (!Directory.Exists(Path.Combine(SourceDir, DatabaseBaseDir)))
                throw new Exception(string.Format("Das Unterverzeichnis {0}\\{1} existiert nicht", SourceDir, DatabaseBaseDir));

            if (!Directory.Exists(Path.Combine(SourceDir, LicenseBaseDir)))
                throw new Exception(string.Format("Das Unterverzeichnis {0}\\{1} existiert nicht", SourceDir, LicenseBaseDir));

            if (!File.Exists(Path.Combine(SourceDir, "client.exe")))
                throw new FileNotFoundException(Path.Combine(SourceDir, "client.exe"));

            if (string.IsNullOrEmpty(TargetDir))
                throw new Exception("Zielverzeichnis konnte nicht ermittelt werden");
        }
    }
}
