namespace MobileClientXT.Domain
{
    /// <summary>
    /// Maßeinheit der Fälligkeitsdauer
    /// </summary>
    public enum DeadLineUnit
    {
        /// <summary>
        /// Tage
        /// </summary>
        dluDays = 0,
        /// <summary>
        /// Wochen
        /// </summary>
        dluWeeks = 1,
        /// <summary>
        /// Monate
        /// </summary>
        dluMonths = 2,
        /// <summary>
        /// Jahre
        /// </summary>
        dluYears = 3,
        /// <summary>
        /// sofort
        /// </summary>
        dluNow = 4,
        Hour = 5,
        BusinessDay = 6,
        USER_DEFINED = 7
    }
}
