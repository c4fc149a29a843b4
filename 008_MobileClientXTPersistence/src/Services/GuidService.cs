/*
 * MEF-exported IGuidService that returns the string from CommonUtils.GenerateGUID.
 */
using System.ComponentModel.Composition;
using MobileClientXT.Foundation;

namespace MobileClientXT.Persistence.Services
{
    [Export(typeof(IGuidService))]
    public class GuidService : IGuidService
    {
        public string GenerateNormalizedGuid()
        {
            return CommonUtils.GenerateGUID();
        }
    }
}
