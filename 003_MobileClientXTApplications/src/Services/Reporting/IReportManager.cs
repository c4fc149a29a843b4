/*
 * Registers reports, checks one by identifier through its ReportInfo, and renders it with a title
 * and data either synchronously, returning a ReportRenderResult, or asynchronously with
 * RenderingCompleted as the event; ListReports pairs each ReportInfo with a string.
 */
using MobileClientXT.Domain.Reports;
using System;
using System.Collections.Generic;
namespace MobileClientXT.Applications.Services.Reporting
{
    public interface IReportManager
    {
        event EventHandler<RenderResultEventArgs> RenderingCompleted;
        void RegisterReports();
        ReportInfo ReportExists(string identifier);
        bool ReportsLoaded();
        void RenderReportAsync(string identifier, string title, object data);
        ReportRenderResult RenderReport(string identifier, string title, object data);
        IList<Tuple<ReportInfo, string>> ListReports();
    }
}
