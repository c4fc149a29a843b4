namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Verwendungszweck eines Berichts. Die Reihenfolge wird mit &lt; verglichen und als int gespeichert (IntendedUsage).
    /// </summary>
    public enum ReportUsage
    {
        Standard = 0,
        Main = 1,
        Document = 2,
        MobilAutomatic = 3,
        InputFormWithSelection = 4,
        Process = 5,
        Bericht = 6
    }
}
