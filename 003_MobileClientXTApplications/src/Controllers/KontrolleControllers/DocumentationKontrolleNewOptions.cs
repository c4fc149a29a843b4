/*
 * Extends DocumentationNewOptions with a settable Betrieb, carried alongside whatever the base
 * options hold.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public class DocumentationKontrolleNewOptions : DocumentationNewOptions
    {
        public Betrieb Betrieb { get; set; }
    }
}
