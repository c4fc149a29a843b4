// Plain stand-in for DevExpress XtraReports, written for this project: a report definition that renders blank pages.
// It holds what is set on it; LoadLayout and LoadLayoutFromXml read the layout without interpreting it (an empty or
// unreadable one fails); CreateDocument makes one blank page of the page size; ExportToPdf writes it (PDFsharp).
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
            PrintingSystem = new PrintingSystemBase();
            Margins = new Margins();
        }

        public BandCollection Bands { get; private set; }

        public IList<Page> Pages
        {
            get { return PrintingSystem.Pages; }
        }

        public PrintingSystemBase PrintingSystem { get; private set; }

        public object DataSource { get; set; }

        public Margins Margins { get; set; }

        public Color PageColor { get; set; }

        public int PageWidth { get; set; }

        public int PageHeight { get; set; }

        /// <summary>
        /// In report units: PageWidth and PageHeight for a custom paper kind, where they are set; A4 otherwise (the
        /// stand-in knows no other paper).
        /// </summary>
        public Size PageSize
        {
            get
            {
                var a4 = new Size((int)Math.Round(210 / 25.4 * UnitsPerInch), (int)Math.Round(297 / 25.4 * UnitsPerInch));
                return PaperKind != PaperKind.Custom ? a4 : new Size(PageWidth > 0 ? PageWidth : a4.Width, PageHeight > 0 ? PageHeight : a4.Height);
            }
        }

        public PaperKind PaperKind { get; set; }

        /// <summary>Hundredths of an inch unless set otherwise.</summary>
        public ReportUnit ReportUnit { get; set; }

        private double UnitsPerInch
        {
            get { return ReportUnit == ReportUnit.TenthsOfAMillimeter ? 254 : ReportUnit == ReportUnit.Pixels ? 96 : 100; }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void LoadLayout(Stream stream)
        {
            ReadLayout(stream);
        }

        public void LoadLayoutFromXml(Stream stream)
        {
            ReadLayout(stream);
        }

        /// <summary>One blank page of the page size.</summary>
        public void CreateDocument()
        {
            var pointsPerUnit = 72 / UnitsPerInch;
            Pages.Clear();
            Pages.Add(new Page(PageSize.Width * pointsPerUnit, PageSize.Height * pointsPerUnit));
        }

        public void ExportToPdf(Stream stream)
        {
            PrintingSystem.ExportToPdf(stream, new PdfExportOptions());
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads the layout to its end without interpreting it; an empty layout fails as a broken file would.
        /// </summary>
        private static void ReadLayout(Stream stream)
        {
            using (var layout = new MemoryStream())
            {
                stream.CopyTo(layout);
                if (layout.Length == 0)
                {
                    throw new InvalidDataException("The report layout is empty.");
                }
            }
        }
    }
}
