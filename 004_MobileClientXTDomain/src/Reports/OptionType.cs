namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Art der Eingabe eines Berichts-Tags.
    /// </summary>
    public enum OptionType
    {
        CheckBoxed,
        RadioBoxed,
        InputField
    }
}
