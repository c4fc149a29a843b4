/*
 * The outcome of license validation: licOk or one of four failure reasons.
 */
namespace MobileClientXT.Persistence.Services
{
    public enum LicenseValidationResult
    {
        licOk,
        licInvalidFormat,
        licExpired,
        licInvalidContent,
        licInvalidVersion
    }
}
