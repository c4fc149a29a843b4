/*
 * Declares a GTIN/EAN information provider with an enable flag, a lookup that reports success as a
 * bool, a service-address query and a GtinProvided event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MobileClientXT.Applications.Services.GtinEan;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Sys;
using PdfSharp.Pdf;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public interface IGtinProvider
    {
        bool ProvideGtinEanInformation(string gtinEanNumber);
        bool IsGtinEnabled { get; }
        string GetServiceAddress(string placeholder = "#EAN_GTIN#");
        event EventHandler<GtinProviderEventArgs> GtinProvided;
    }
}
