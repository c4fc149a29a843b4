/*
 * Event data that carries a ReportRenderResult, given in the constructor and replaceable later
 * through the property.
 */
using System;

namespace MobileClientXT.Applications.Services.Reporting
{
    public class RenderResultEventArgs : EventArgs
    {
        private ReportRenderResult renderResult;

        public RenderResultEventArgs(ReportRenderResult renderResult)
        {
            this.renderResult = renderResult;
        }

        public ReportRenderResult RenderResult
        {
            get
            {
                return renderResult;
            }
            set
            {
                renderResult = value;
            }
        }
    }
}
