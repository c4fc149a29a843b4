namespace MobileClientXT.Domain
{
    public enum RiskAssessmentColorRating
    {
        crNone = 0,
        crGreen = 1,
        crYellow = 2,
        crRed = 3
    }

}
