/*
 * Works on Taetigkeiten passed as an untyped object and writes statistics into a
 * ProcessNavigatorViewModel, with one update method per kind: Probenahmen, Kontrollen,
 * Risikobeurteilungen and WeitereTaetigkeiten. The two counters have the same shapes as
 * CountOpenTaetigkeiten and CountUnfinishedTaetigkeiten of IProcessService, the first taking an
 * optional Betrieb.
 */
using MobileClientXT.Applications.Controllers.MainProcess;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using static MobileClientXT.Foundation.FbGlobal;

namespace MobileClientXT.Applications.Services.ProcessService
{
    public interface IProcessTaetigkeiten
    {
        void ProcessTaetigkeiten(object activities);
        void UpdateStatisticsProbenahmen(ProcessNavigatorViewModel navigatorViewModel);
        void UpdateStatisticsKontrollen(ProcessNavigatorViewModel navigatorViewModel);
        void UpdateStatisticsRisikobeurteilungen(ProcessNavigatorViewModel navigatorViewModel);
        void UpdateStatisticsWeitereTaetigkeiten(ProcessNavigatorViewModel navigatorViewModel);
        int OpenTaetigkeiten(Betrieb betrieb = null);
        int UnfinishedTaetigkeiten();
    }
}
