/*
 * One value per kind of synchronised data: Betriebe, catalogs, Probenahmen, Kontrollen, risk
 * assessments, Probenplan variants, settings, statistics, binary documents, text blocks,
 * checklists, plugins, attached files and Rechtsnormen, with separate export values for Betriebe
 * and Textbausteine.
 */
namespace MobileClientXT.Applications.ViewTypes
{
    public enum SyncDescriptorType
    {
        sttBetriebe,
        sttCatalogs,
        sttProbenahmen,
        sttKontrollen,
        sttRiskAssessments,
        sttProbenplan,
        sttBetriebeExport,
        sttGeneralSettings,
        sttStatistics,
        sttBinaryDocuments,
        sttInterfaces,
        sttTextbausteine,
        sttTextbausteineExport,
        sttChecklistDefinitions,
        sttBetriebsBesuch,
        sttWeitereTaetigkeiten,
        sttPlugins,
        sttHygProbenahmen,
        sttNrkpProbenahmen,
        sttAttachedFiles,
        sttNrkpProbenplan,
        sttHygProbenplan,
        sttRechtsnormen,
    }
}
