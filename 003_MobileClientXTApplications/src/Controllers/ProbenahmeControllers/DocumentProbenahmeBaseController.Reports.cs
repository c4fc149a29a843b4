/*
 * Turns each report marked for storing into a PDF attachment of the sample. For each one it picks
 * a title, renders through ReportManager and skips empty results. It then appends an
 * AttachedDocument with a fallback name and class. Only probenahme.AttachedDocuments is changed,
 * and nothing runs while no report list is set.
 */
using System.Linq;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers
{
    public abstract partial class DocumentProbenahmeBaseController<TProbenahmeBase>
    {
        /// <summary>
        /// Renders every report marked for storing and attaches it as PDF to the sample. A report
        /// that renders to nothing is left out.
        /// </summary>
        private void ExecuteReports(TProbenahmeBase probenahme)
        {
            if (availableReports == null)
            {
                return;
            }

            foreach (var report in availableReports.Where(r => r.IsStoreReport))
            {
                // A title format is only consulted when the report info declares one; a null or
                // empty formatted title counts as none, so report.Title is used for rendering
                // instead.
                var title = report.ReportInfo.HasTitleFormat ? report.ReportInfo.GetFormattedTitle(probenahme) : null;
                var renderResult = ReportManager.RenderReport(report.Identifier, string.IsNullOrEmpty(title) ? report.Title : title, probenahme);
                if (renderResult == null || renderResult.PdfRenderResult == null)
                {
                    continue;
                }

                // Without a formatted title the name joins Title, StartTime as yyyyMMdd and Nummer
                // with underscores; an adcUnknown class is stored as adcProbenahmeForm.
                var attachedDocument = new AttachedDocument
                {
                    SourceExtension = report.SelectionIdentifier,
                    Name = string.IsNullOrEmpty(title) ? string.Format("{0}_{1:yyyyMMdd}_{2}", report.Title, probenahme.StartTime, probenahme.Nummer) : title,
                    Class = report.AttachedDocumentClass == AttachedDocumentClass.adcUnknown ? AttachedDocumentClass.adcProbenahmeForm : report.AttachedDocumentClass
                };
                attachedDocument.AddDocumentInstance(renderResult.PdfRenderResult, AttachedDocumentFormat.adfPDF);
                probenahme.AttachedDocuments.Add(attachedDocument);
            }
        }
    }
}
