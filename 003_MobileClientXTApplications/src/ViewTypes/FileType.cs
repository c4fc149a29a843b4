/*
 * File categories: all, unknown, Office documents or images.
 */
namespace MobileClientXT.Applications.ViewTypes
{
    public enum FileType
    {
        All,
        Unknown,
        Office,
        Image
    }
}
