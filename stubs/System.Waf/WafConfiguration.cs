// Plain stand-in for WAF's System.Waf.WafConfiguration, written for this project: the program names this type
// only to add this assembly to its MEF catalog (typeof(System.Waf.WafConfiguration).Assembly).
namespace System.Waf
{
    public static class WafConfiguration
    {
    }
}
