namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Gemeinsamer Eintrag des Rechtsnormenbaums (Rechtsnorm und RechtsnormText).
    /// </summary>
    public interface IRechtsnormEntry
    {
        string Key { get; }
    }
}
