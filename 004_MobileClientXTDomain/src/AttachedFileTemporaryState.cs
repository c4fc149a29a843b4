/*
 * Marks an attached file as normal, temporary or pending deletion.
 */
namespace MobileClientXT.Domain
{
    public enum AttachedFileTemporaryState
    {
        afNormal = 0,
        afTemporary = 1,
        afDeletion = 2,
    }
}
