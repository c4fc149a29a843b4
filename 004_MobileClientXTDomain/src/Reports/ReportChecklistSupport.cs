namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Welche Checklisten ein Bericht unterstützt.
    /// </summary>
    public enum ReportChecklistSupport
    {
        Exact,
        All,
        Muliple,
        MuliplePerUser,
        MandatoryAssignment
    }
}
