namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Art einer Rechtsnorm; Bundesrecht ist norm_typ 1, Sondernorm norm_typ 2.
    /// </summary>
    public enum RechtsnormTyp
    {
        Root = 0,
        Bundesrecht = 1,
        Sondernorm = 2,
        Eu,
        National
    }
}
