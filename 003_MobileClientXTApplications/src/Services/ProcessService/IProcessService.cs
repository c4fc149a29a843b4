/*
 * Top-level process operations: processing Taetigkeiten and settings, refreshing statistics,
 * updating the app title and customer layout with a license-change flag and optional info, and
 * counting open Taetigkeiten, optionally for one Betrieb, and unfinished ones.
 */
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using static MobileClientXT.Foundation.FbGlobal;
using System;

namespace MobileClientXT.Applications.Services.ProcessService
{
    public interface IProcessService
    {
        void ProcessTaetigkeiten();
        void ProcessSettings();
        void UpdateStatistics();
        void UpdateAppTitleAndCustomerLayout(bool licenseChanged = true, String info = null);
        int CountOpenTaetigkeiten(Betrieb betrieb = null);
        int CountUnfinishedTaetigkeiten();
    }
}
