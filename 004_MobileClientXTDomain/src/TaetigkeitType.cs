/*
 * Activity kinds numbered 0 to 9, covering sampling and controls for LM, FM, TAM and DM.
 */
namespace MobileClientXT.Domain
{
  public enum TaetigkeitType
  {
      ltLmProbenahme = 0,
      ltLmKontrolle = 1,
      ltLmRisikobeurteilung = 2,
      ltMassnahme = 3,
      ltWeitere = 4,
      ltFmProbenahme = 5,
      ltFmKontrolle = 6,
      ltTamKontrolle = 7,
      ltDmProbenahme = 8,
      ltDmKontrolle = 9
  }
}
