namespace MobileClientXT.Domain
{
  public enum ProbenKennzeichnungsPruefung
  {
        pkpNone = 0,
        pkpOk = 1,
        pkpVerstoss = 2,
        Vorschrift = 3,
        KeineVorschrift = 4
  }
}
