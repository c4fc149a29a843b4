/*
 * A single-method contract that produces a GUID as a normalized string.
 */
namespace MobileClientXT.Persistence.Services
{
    public interface IGuidService
    {
        string GenerateNormalizedGuid();
    }
}
