/*
 * Persistence marker of an object, ranging from Unchanged = 0 to Proxy = 4.
 */
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain
{
    [SuppressMessage("Microsoft.Naming", "CA1720")]
    public enum ObjectState
    {
        Unchanged = 0,
        Added = 1,
        Modified = 2,
        Deleted = 3,
        Proxy = 4
    }
}
