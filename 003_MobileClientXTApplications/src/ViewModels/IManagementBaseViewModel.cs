/*
 * A management view model exposes its current ManagementPerspective and two settable commands, a
 * default one and SetStateOpenCommand.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using System.Waf.Applications;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels
{
    public interface IManagementBaseViewModel
    {
        ManagementPerspective Perspective { set; get; }
        ICommand DefaultCommand { set; get; }
        ICommand SetStateOpenCommand { set; get; }
    }
}
