/*
 * Names the processes a license can unlock for a Fachbereich, numbered from 0 in declaration
 * order.
 */
namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Lizenzierte Prozesse eines Fachbereichs.
    /// </summary>
    public enum LicensedProcessBundle
    {
        /// <summary>
        /// Value 0, hence also this type's default.
        /// </summary>
        ProzessControl,
        ProzessSampling,
        ProzessSamplingPlan,
        ProzessNrkpSamplingPlan,
        ProzessHygSamplingplan,
        ProzessRiskAssessment,
        ProzessOtherActivity,
        ProzessActivityDocuments,
        ProzessActivityHistory,
        NICHTKONTROLLE
    }
}
