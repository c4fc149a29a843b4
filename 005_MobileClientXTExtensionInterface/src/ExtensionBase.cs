/*
 * Pairs an extension's interface object with its ExtensionInfo, and links write-protection
 * providers so that they share one protected state. SetWriteProtection first subscribes each
 * provider's SetWriteProtection to every other provider's change event. It then ORs all current
 * states together and pushes the result to every provider, so if any one provider is protected,
 * all become protected.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Extensions;

namespace MobileClientXT.ExtensionInterface
{
    public class ExtensionBase<TragetExtensionInterface>
    {
        private TragetExtensionInterface extensionInterface;
        private ExtensionInfo extensionInfo;

        /// <summary>
        /// ExtensionInterface with methods to get form implementation from extensions
        /// </summary>
        public TragetExtensionInterface ExtensionInterface
        {
            get { return extensionInterface; }
            set { extensionInterface = value; }
        }

        /// <summary>
        /// General for Datastruc of an extension 
        /// </summary>
        public ExtensionInfo ExtensionInfo
        {
            get { return extensionInfo; }
            set { extensionInfo = value; }
        }
    }

    public class ExtensionWriteProtectionHelper
    {
        public static void SetWriteProtection(List<IExtensionWriteProtectionProvider> extensionsWithSignature)
        {
            foreach(IExtensionWriteProtectionProvider providerA in extensionsWithSignature)
            {
                foreach (IExtensionWriteProtectionProvider providerB in extensionsWithSignature)
                {
                    if (providerA != providerB)
                    {
                        // Every ordered pair of distinct providers is wired, so n providers get
                        // n*(n-1) subscriptions, and each call on the same list adds another full
                        // set.
                        providerA.OnWriteProtectionChanged += providerB.SetWriteProtection;
                    }
                }
            }

            // Example: the states false, true, false fold to true. An empty list yields false, and
            // the loop below then does nothing.
            bool isWriteProtected = extensionsWithSignature.Aggregate(false, (current, writeProtectedExtension) => current | writeProtectedExtension.IsWriteProtected());
            foreach(IExtensionWriteProtectionProvider protectionProvider in extensionsWithSignature)
            {
                protectionProvider.SetWriteProtection(isWriteProtected);
            }
        }
    }
}
