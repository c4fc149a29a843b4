/*
 * Declares a manager that lists the loaded signature providers as string pairs, activates one by
 * id, reports whether a device is attached and returns signature strokes, plus the provider
 * contract a concrete device implements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Ink;

namespace MobileClientXT.ExtensionInterface
{
    /// <summary>
    /// Schnittstelle für den SignatureDeviceManager
    /// </summary>
    public interface ISignatureDeviceManager
    {
        IEnumerable<Stroke> GetSignatureStrokes();
        bool IsSignatureDeviceAttached();
        IEnumerable<Tuple<string, string>> ListLoadedProviders();
        void SetActiveProvider(string id);
    }

    /// <summary>
    /// Schnittstelle für die konkrete implementierung des SignaturDevices
    /// </summary>
    public interface ISignatureProvider
    {
        /// <summary>
        /// Strokes are WPF ink strokes; device info, error text and name are returned as plain
        /// strings.
        /// </summary>
        IEnumerable<Stroke> GetSignatureStrokes();
        string GetDeviceInfo();
        string GetDeviceError();
        string GetName();
    }
}
