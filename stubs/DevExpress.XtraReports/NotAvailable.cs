// Plain stand-in for DevExpress XtraReports, written for this project: the error every rendering call throws.
using System;

namespace DevExpress
{
    internal static class NotAvailable
    {
        internal static NotSupportedException Renderer()
        {
            return new NotSupportedException("DevExpress XtraReports is not part of this build: reports and vector barcodes cannot be rendered.");
        }
    }
}
