namespace MobileClientXT.Domain
{
    /// <summary>
    /// Complete State description of all mutual ProbenplanPosition variants introduced 
    /// after refactoring of ProbenpanPosition mutable states.
    /// </summary>
    public enum MutableState
    {
        /// <summary>
        /// Numbers are persisted states; append new ones rather than reorder.
        /// </summary>
        OPEN = 0,
        PLANNED = 1,
        CLOSED = 2,
        TRANSMITTED = 3,
        TRANSMISSION_FAILED = 4,
        TRANSMISSION_INITIATED = 5,
        UNFINISHED = 6,
        TRANSMISSION_PAUSED = 7,
        TRANSMISSION_REPEAT = 8
    }

}
