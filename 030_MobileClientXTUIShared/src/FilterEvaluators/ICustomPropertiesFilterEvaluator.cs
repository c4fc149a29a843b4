namespace MobileClientXT.UI.Shared.FilterEvaluators
{
    /// <summary>
    /// Filter, dem die zu durchsuchenden Eigenschaften von außen genannt werden.
    /// </summary>
    public interface ICustomPropertiesFilterEvaluator : IFilterEvaluator
    {
        /// <summary>
        /// Namen der Eigenschaften, durch ";" getrennt, z.B. "Code;Name". Verschachtelte Pfade ("Betrieb.Name") sind erlaubt.
        /// </summary>
        void SetCustomProperties(string properties);
    }
}
