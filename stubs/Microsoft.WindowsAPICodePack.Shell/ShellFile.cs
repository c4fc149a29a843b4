// Plain stand-in for the Windows API Code Pack, written for this project: a file in the Windows shell and its
// thumbnail. The stand-in has no shell access, so there is no thumbnail image (LargeBitmapSource is null).
using System;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile : IDisposable
    {
        private ShellFile()
        {
            Thumbnail = new ShellThumbnail();
        }

        public ShellThumbnail Thumbnail { get; private set; }

        public static ShellFile FromFilePath(string path)
        {
            return new ShellFile();
        }

        public void Dispose()
        {
        }
    }

    public class ShellThumbnail
    {
        internal ShellThumbnail()
        {
        }

        public BitmapSource LargeBitmapSource
        {
            get { return null; }
        }
    }
}
