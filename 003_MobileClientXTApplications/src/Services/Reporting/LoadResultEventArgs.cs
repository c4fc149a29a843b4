/*
 * Event data with an integer loading result, set in the constructor, and optional info text set
 * afterwards.
 */
using System;

namespace MobileClientXT.Applications.Services.Reporting
{
    public class LoadResultEventArgs : EventArgs
    {
        public LoadResultEventArgs(int loadingResult)
        {
            LoadingResults = loadingResult;
        }

        public int LoadingResults { get; set; }

        public string LoadingInfo { get; set; }
    }
}
