namespace MobileClientXT.Domain
{
  public enum ProbenKennzeichnungsPruefung
  {
        pkpNone = 0,
        pkpOk = 1,
        pkpVerstoss = 2,
  }
}
