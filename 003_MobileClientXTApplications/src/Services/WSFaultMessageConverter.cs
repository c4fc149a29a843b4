/*
 * Turns a web service fault into a localized, user-facing message by choosing a resource key and
 * resolving it from the web service invocation dictionary.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Applications.Services
{
	public static class WSFaultMessageConverter
    {
        /// <summary>
        /// Assembly and resource name in the form the localize extension expects; every key chosen
        /// below is looked up here.
        /// </summary>
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.WebServiceInvocationSupportRes";

        public static string GetWSFaultMessage(WSFault fault)
        {
            // Fallback for any fault value not listed in the switch; UnCaptuered maps to the same
            // key explicitly.
            string key = "UnknownFault";

            switch (fault)
			{
                case WSFault.LoginPasswordExpired :
                    key = "NewPassword";
                    break;
                case WSFault.UnknowEndPointAddress :
                    key = "UnknownEndpoint";
                    break;
                case WSFault.TimeOut :
                    key = "TimeOut";
                    break;
                case WSFault.NetworkFailure :
                    key = "NetworkFault";
                    break;
                case WSFault.UnCaptuered :
                    key = "UnknownFault";
                    break;
                case WSFault.EntityNotAvailabel:
                    key = "EntityResourceNotAvailable";
                    break;
                case WSFault.ServerBandwidthExceeded:
                    key = "ServerBandwidthExceeded";
                    break;
                case WSFault.ProxyAuthenticationRequired:
                    key = "ProxyAuthenticationRequired";
                    break;
			}

            // FormatSegment1 supplies a newline as the first format argument, so a stored text
            // with a placeholder can break into lines.
            LocTextExtension extension = new LocTextExtension(DICTIONARY, key) { FormatSegment1 = "\n" };
            return extension.ResolveValue();
        }
    }
}
