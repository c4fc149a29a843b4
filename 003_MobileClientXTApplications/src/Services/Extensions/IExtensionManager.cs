/*
 * Registers extensions and returns a count, loads one by identifier as an ExtensionBase typed to a
 * requested interface, checks existence by returning its ExtensionInfo, and lists each
 * ExtensionInfo paired with a catalog identifier string.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;

namespace MobileClientXT.Applications.Services.Extensions
{
    public interface IExtensionManager
    {
        int RegisterExtensions();
        ExtensionBase<TInterface> LoadExtension<TInterface>(String identifier);
        ExtensionInfo ExtensionExists(String identifier);
        /// <summary>
        /// Item1: ExtensionInfo
        /// Item2: Katalogbezeichner zur Identifizierung des Katalogs (schreibgeschützt)
        /// </summary>
        IList<Tuple<ExtensionInfo, String>> ListExtensions();
    }
}
