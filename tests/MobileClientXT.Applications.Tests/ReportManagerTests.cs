using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.Reporting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services.Reporting;
using PdfSharp.Pdf.IO;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The report job as the program runs it: ReportManager (Client.exe; it names no WPF type, so it loads under Mono)
    /// composed with the services, its reports registered from the licence's report ids.
    /// </summary>
    public class ReportManagerTests
    {
        /// <summary>
        /// A report container (manifest and layout) in the report directory the code names, beside Foundation (this
        /// test's output folder), is registered for the licensed id and renders to a protected PDF with the given title.
        /// </summary>
        [Fact]
        public void A_licensed_report_renders_to_a_protected_PDF_with_the_given_title()
        {
            var reportInfo = new ReportInfo { Identifier = "LM_KONTROLLBERICHT", Title = "Kontrollbericht", ReportFileName = "kontrollbericht.repx", Version = CommonUtils.GetApplicationVersion() };
            var container = Path.Combine(Directory.CreateDirectory(CommonUtils.GetReportDirectory()).FullName, "kontrollbericht-" + Guid.NewGuid().ToString("N") + ".zip");
            using (var manifest = new MemoryStream())
            using (var zip = new ZipFile())
            {
                AdvancedSerializationService<ReportInfo>.SerializeToStream(Encoding.UTF8, reportInfo, manifest);
                zip.AddEntry("report-manifest.xml", manifest.ToArray());
                zip.AddEntry(reportInfo.ReportFileName, Encoding.UTF8.GetBytes("<XtraReportsLayoutSerializer />"));
                zip.Save(container);
            }

            try
            {
                using (var services = new ServicesFixture(true, FbGlobal.MobilFachbereich.LM, typeof(ReportManager)))
                {
                    services.BeginBehindLicenceCheck(new LmFachbereichSettings { KontrolleReports = new[] { reportInfo.Identifier } });
                    var reportManager = services.Get<IReportManager>();
                    reportManager.RegisterReports();

                    var pdf = reportManager.RenderReport(reportInfo.Identifier, "Kontrollbericht 17", new LmKontrolle()).PdfRenderResult;

                    Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
                    Assert.Contains("/Encrypt", Encoding.ASCII.GetString(pdf));
                    Assert.Equal("Kontrollbericht 17", PdfService.OpenDocument(pdf, PdfDocumentOpenMode.ReadOnly).Info.Title);
                }
            }
            finally
            {
                File.Delete(container);
            }
        }
    }
}
