/*
 * Chooses when CopyDirTree overwrites an existing destination file.
 */
namespace VelbeTia
{
    public enum FileOverrideStrategy
    {
        Ignore = 0,
        Force = 1,
        WhenSrcNewer = 2,
    }
}
