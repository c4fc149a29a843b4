/*
 * Empty view contract that only inherits IView and declares nothing further.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Weiteretaetigkeiten
{
    public interface IEditWeitereTaetigkeitView : IView
    {
    }
}
