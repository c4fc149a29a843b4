/*
 * Keeps the path of the local database file and two flags, one for the initial database and one
 * for encryption. The folder and the size in megabytes are derived from that path each time they
 * are read.
 */
using System;
using System.IO;

namespace MobileClientXT.Domain.Settings
{
    public class DatabaseSettings
    {
        public DatabaseSettings()
        {
            IsInitialDatabase = false;
            IsEncrypted = false;
        }

        /// <summary>
        /// Path.GetDirectoryName works on the string alone, so this gives a result even when the
        /// file does not exist.
        /// </summary>
        public String DatabaseDir { get { return Path.GetDirectoryName(DatabaseLocation); } }

        public String DatabaseLocation { get; set; }

        public Boolean IsInitialDatabase { get; set; }

        public Boolean IsEncrypted { get; set; }

        public Int64 SizeInMegaByte
        {
            get
            {
                // A missing file reports 0 rather than throwing.
                if (File.Exists(DatabaseLocation))
                {
                    var dbFileInfo = new FileInfo(DatabaseLocation);
                    // Integer division by 1048576 truncates, so a 1,572,864-byte file reports 1
                    // and any file under 1 MiB reports 0.
                    return ((dbFileInfo.Length <= 0) ? 0 : (dbFileInfo.Length / 1048576));
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
