/*
 * Numbered options from 0 to 4 for how a control point is remedied, with kpbNone = 0.
 */
namespace MobileClientXT.Domain
{
  public enum KontrollPunktBehebung
  {
        kpbNone = 0,
        kpbUnverz = 1,
        kpbZeitraum = 2,
        kpbDatum = 3,
        ZukuenftigeVorkehrung = 4
  }
}
