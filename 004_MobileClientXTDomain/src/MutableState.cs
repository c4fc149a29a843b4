/*
 * One combined set of states for ProbenplanPosition variants, numbered without gaps from 0 to 38.
 * Upper-case, mixed-case and ms-prefixed names share the same range.
 */
namespace MobileClientXT.Domain
{
    /// <summary>
    /// Complete State description of all mutual ProbenplanPosition variants introduced 
    /// after refactoring of ProbenpanPosition mutable states.
    /// </summary>
    public enum MutableState
    {
        OPEN = 0,
        PLANNED = 1,
        CLOSED = 2,
        TRANSMITTED = 3,
        TRANSMISSION_FAILED = 4,
        TRANSMISSION_INITIATED = 5,
        UNFINISHED = 6,
        TRANSMISSION_PAUSED = 7,
        TRANSMISSION_REPEAT = 8,
        /// <summary>
        /// Added, Modified and Deleted here are separate values from the ObjectState members of the
        /// same name. Added is 9 here but 1 in ObjectState, so the two enums must not be cast into
        /// each other.
        /// </summary>
        Added = 9,
        Modified = 10,
        Exported = 11,
        Imported = 12,
        Edited = 13,
        CLEAN = 14,
        CHANGED = 15,
        SYNCHRONIZED = 16,
        OPEN_COPY = 17,
        SHARED = 18,
        SHARED_COPY = 19,
        DestinationDataReceipted = 20,
        Sent = 21,
        MultibesuchGespeichert = 22,
        Gespeichert = 23,
        Erstellt = 24,
        msSuspended = 25,
        msDeleted = 26,
        msAborted = 27,
        msOpened = 28,
        msFertigenEingeleitet = 29,
        msFertigenAusgeleitet = 30,
        msUebertragenAusgeleitet = 31,
        UpdateNew = 32,
        UNKNOWN = 33,
        QUESTIONARY = 34,
        EDIT = 35,
        Deleted = 36,
        Probleme = 37,
        GemeldetPause = 38
    }

}
