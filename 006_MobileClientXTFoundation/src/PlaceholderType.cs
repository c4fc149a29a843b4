/*
 * Lists three placeholder kinds; Standard is first, so it is the enum's default value, zero.
 */
namespace MobileClientXT.Foundation
{
    public enum PlaceholderType
    {
        Standard,
        Mask,
        FileName
    }
}
