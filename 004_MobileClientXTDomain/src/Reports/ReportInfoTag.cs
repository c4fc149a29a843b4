namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Stores information about a special tag with an report depending.
    /// </summary>
    public class ReportInfoTag
    {
        /// <summary>
        /// Der Schlüssel des Tags
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Title des Tags (wird als Hint im Dialog angezeigt)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Wert des Tags
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gruppenname
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Datentyp des Tags (string, integer, boolean)
        /// </summary>
        public OptionType Type { get; set; }
    }
}
