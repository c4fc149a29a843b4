/*
 * Lets an object expose and change its ObjectState persistence marker.
 */
namespace MobileClientXT.Domain
{
    public interface IObjectState
    {
        ObjectState PersistenceState { get; set; }
    }
}
