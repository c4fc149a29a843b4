// Plain stand-in for DevExpress XtraReports, written for this project: a report definition. It holds what is set
// on it; LoadLayout, LoadLayoutFromXml, CreateDocument and ExportToPdf throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }

    public class XtraReport : IDisposable
    {
        public XtraReport()
        {
            Bands = new BandCollection();
            Pages = new List<Page>();
            PrintingSystem = new PrintingSystemBase();
            Margins = new Margins();
        }

        public BandCollection Bands { get; private set; }

        public IList<Page> Pages { get; private set; }

        public PrintingSystemBase PrintingSystem { get; private set; }

        public object DataSource { get; set; }

        public Margins Margins { get; set; }

        public Color PageColor { get; set; }

        public int PageWidth { get; set; }

        public int PageHeight { get; set; }

        public Size PageSize
        {
            get { return new Size(PageWidth, PageHeight); }
        }

        public PaperKind PaperKind { get; set; }

        public ReportUnit ReportUnit { get; set; }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void LoadLayout(Stream stream)
        {
            throw NotAvailable.Renderer();
        }

        public void LoadLayoutFromXml(Stream stream)
        {
            throw NotAvailable.Renderer();
        }

        public void CreateDocument()
        {
            throw NotAvailable.Renderer();
        }

        public void ExportToPdf(Stream stream)
        {
            throw NotAvailable.Renderer();
        }

        public void Dispose()
        {
        }
    }
}
