// Plain stand-in for DevExpress XtraReports, written for this project: the bands of a report and their controls.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Only five kinds here, where DevExpress's BandKind also has report header, page footer, group
    /// header and footer and others; TopMargin and BottomMargin have no band class in this stub.
    /// </summary>
    public enum BandKind
    {
        Detail,
        PageHeader,
        ReportFooter,
        TopMargin,
        BottomMargin
    }

    public abstract class Band
    {
        protected Band()
        {
            Controls = new XRControlCollection();
        }

        public abstract BandKind BandKind { get; }

        public string Name { get; set; }

        public XRControlCollection Controls { get; private set; }

        public float HeightF { get; set; }
    }

    public class DetailBand : Band
    {
        public override BandKind BandKind
        {
            get { return BandKind.Detail; }
        }
    }

    public class PageHeaderBand : Band
    {
        public override BandKind BandKind
        {
            get { return BandKind.PageHeader; }
        }
    }

    public class ReportFooterBand : Band
    {
        public override BandKind BandKind
        {
            get { return BandKind.ReportFooter; }
        }
    }

    public class BandCollection : Collection<Band>
    {
        /// <summary>The band of that kind, or null.</summary>
        public Band this[BandKind kind]
        {
            get { return this.FirstOrDefault(b => b.BandKind == kind); }
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
    }

    public class XRControl
    {
        public string Text { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Top { get; set; }

        public int Left { get; set; }
    }

    public class XRLabel : XRControl
    {
    }

    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; }

        public bool AutoModule { get; set; }

        public bool ShowText { get; set; }
    }
}
