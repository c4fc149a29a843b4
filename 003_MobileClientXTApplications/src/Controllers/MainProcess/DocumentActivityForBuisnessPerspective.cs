/*
 * Two choices: selecting a Betrieb or a Probenplan position.
 */
namespace MobileClientXT.Applications.Controllers.MainProcess
  {
    public enum DocumentActivityForBuisnessPerspective
      {
        dabSelectBetrieb,
        dabSelectProbenplanPosition,
      }
  }
