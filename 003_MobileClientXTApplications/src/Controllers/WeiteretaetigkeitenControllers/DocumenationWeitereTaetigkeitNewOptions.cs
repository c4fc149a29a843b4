using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers
{
    /// <summary>
    /// Extra inputs for creating a further activity: the business it belongs to, or null for an
    /// activity of the user's own authority.
    /// </summary>
    public class DocumenationWeitereTaetigkeitNewOptions : DocumentationNewOptions
    {
        public Betrieb Betrieb { get; set; }
    }
}
