/*
 * Event data carrying a single GtinBase value, which is set in the constructor and read-only
 * afterwards.
 */
namespace MobileClientXT.Applications.Services.GtinEan
{
    using System;

    using MobileClientXT.Domain;

    public class GtinProviderEventArgs : EventArgs
    {
        public GtinProviderEventArgs(GtinBase gtin)
        {
            this.Gtinbase = gtin;
        }

        public GtinBase Gtinbase { get; private set; }
    }
}
