namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Gliederungsebene eines Rechtsnormtextes.
    /// </summary>
    public enum RechtsnormtextTyp
    {
        Paragraph,
        Absatz,
        Buchstabe,
        Nummer
    }
}
