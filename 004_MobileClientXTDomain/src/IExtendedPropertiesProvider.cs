/*
 * Exposes a serialized property container for reading, and takes its raw bytes through a setter
 * that cannot be read back.
 */
using MobileClientXT.Foundation.PropterySerialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain
{
    [SuppressMessage("Microsoft.Naming", "CA1720")]
    public interface IExtendedPropertiesProvider
    {
      SerializedPropertyContainer ExtendedPropertiesContainer { get; }
      Byte[] ExtendedPropertiesContainerData { set; }
    }
}
