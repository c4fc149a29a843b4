/*
 * Empty view contract deriving from the WAF IView, adding no members.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Taetigkeitenhistorie
{
    public interface IListTaetigkeitenHistorieView : IView
    {
    }
}
