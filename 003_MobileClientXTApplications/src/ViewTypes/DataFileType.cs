/*
 * Entry kinds: standard, directory, parent, go-up, drive, favorite, image or none.
 */
using System.IO;

namespace MobileClientXT.Applications.ViewTypes
{
  public enum DataFileType
      {
        Standard,
        Directory,
        Parent,
        GoUp,
        Drive,
        Favorit,
        Image,
        None
      }
}
