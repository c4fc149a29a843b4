// Plain stand-in for DevExpress XtraReports, written for this project: the error that loading a stored document
// and the image export throw.
using System;

namespace DevExpress
{
    internal static class NotAvailable
    {
        internal static NotSupportedException Renderer()
        {
            return new NotSupportedException("DevExpress XtraReports is not part of this build: stored report documents cannot be loaded or rendered as images.");
        }
    }
}
