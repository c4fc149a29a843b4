/*
 * Checks that the communication server offers every interface version this client needs, first for
 * export interfaces and then for import interfaces. DoSyncJob asks the unified export service for
 * its list and compares it with the export definitions from the licence's Fachbereich settings. It
 * then asks the unified import service and compares that list with the definitions the push
 * service manager supplies. A web-service fault, a null answer or any missing identifier–version
 * pair ends the check with an error result, so the import list is requested only after the export
 * check has passed. Missing interfaces are logged at Info level, together with any other versions
 * of them the server does offer.
 */
namespace MobileClientXT.Applications.Services.SyncJobs
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;

    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Services;
    using MobileClientXT.RemoteServices;
    using MobileClientXT.RemoteServices.EntityAccessService;
    using MobileClientXT.RemoteServices.EventArguments;
    using MobileClientXT.RemoteServices.PushServices;
    using MobileClientXT.RemoteServices.UnifiedExportService;
    using MobileClientXT.RemoteServices.UnifiedImportService;

    /// <summary>
    ///     Stellt einen Synchronisationsauftrag für die Prüfung der Serverschnittstellen zur Verfügung.
    /// </summary>
    public class SyncJobCheckServerInterfaces : AbstractSyncJob
    {
        /// <summary>
        /// Stellt den Synchronisationsauftrag bereit.
        /// </summary>
        /// <param name="container">CompositeHostingContainer in welchem der Synchronisationsauftrag geladen wurde.</param>
        /// <param name="settings">Servereinstellung.</param>
        /// <param name="userSettings">Benuzereinstellung.</param>
        /// <param name="userToken">Revisions- und authentifizerungsdaten des Benutzers.</param>
        public SyncJobCheckServerInterfaces(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // msgCheckInterfacesWS labels the progress reports. msgStandardError is the text of
            // every fatal result that follows a completed request.
            this.msgCheckInterfacesWS = this.I18N.Loc("SyncJob_ServerInterfaces");
            this.msgStandardError = this.I18N.Loc("CommServerInterfaces");

            // Used only for the export definitions. The import definitions come from the push
            // service manager, taken from the container at run time.
            this.configurationService = container.GetExportedValue<IConfigurationService>();

            this.SyncJobInfo.Name = this.I18N.Loc("SyncName_ServerInterfaces");
            this.SyncJobInfo.SyncDescriptorType = MobileClientXT.Applications.ViewTypes.SyncDescriptorType.sttInterfaces;
        }

         /// <summary>
        ///     Führt den Synchronisationsauftrag für das Anlegen einer Anfrage an den Server zum Prüfen der verfügbaren Schnittstellen, durch.
        /// </summary>
        /// <param name="b">Der BackgroundWorker welcher die jeweilige Synchronisierung im hintergrund durchführt.</param>
        /// <param name="lastSync">Zeitstempel der letzten Synchronisation.</param>
        /// <returns>Liefert das Ergebnis der Ausführung.</returns>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, System.DateTime lastSync)
        {
            // Without server settings neither service can be created, so the job fails before
            // sending any request.
            if (this.settings == null)
            {
                return new FatalErrorSyncJobResult { IsSuccessful = false };
            }

            logger.Info("Starting download of interfacelist from server with url: {0}", this.userSettings.SyncSettings.ServerAddress);

            WSFault fault = WSFault.NoFault;

            // One counter numbers the progress over both loops. It is not reset, so the import
            // loop continues numbering from where the export loop stopped.
            int count = 1;
            UnifiedExportService unifiedExportService = new UnifiedExportService(this.settings);
            unifiedExportListResponseType processedScheduleBack = unifiedExportService.GetUnifiedExportList(this.userToken);

            // The service reports failure through its Fault property after the call rather than by
            // throwing, so the fault is read here before the answer is used.
            fault = unifiedExportService.Fault;

            // The first entry is a header, so the list has more than one entry only when at least
            // one interface is missing. The Count > 1 test below relies on this.
            List<string> logErrorList = new List<string> { "Der Kommunikationsserver (unter " + this.settings.ServerAddress + ") kann folgende Schnittstellen nicht bedienen:" };

            if (fault == WSFault.NoFault)
            {
                if (processedScheduleBack != null)
                {
                    List<ServerInterfaceDefinition> exportDefintionList = this.configurationService.GetLicenseInfo().GetFachbereichSettings().GetServerExportDefinitions();

                    foreach (ServerInterfaceDefinition exportDefintion in exportDefintionList)
                    {
                        PropagateProgessInfo(b, this.msgCheckInterfacesWS, count++, exportDefintionList.Count);

                        bool hasExportIdentifierTheSameVersion = false;
                        string lostInterfaceString = string.Format("     Benötigte Schnittstelle: [{0}, {1} ({2})] ", exportDefintion.InterfaceIdentifier, exportDefintion.Version, exportDefintion.Description);
                        // Identifiers are compared case-insensitively by lowering both sides, but
                        // versions must match exactly.
                        foreach (var availableExport in processedScheduleBack.availableExports.unifiedExport.Where(unex => string.Equals(exportDefintion.InterfaceIdentifier.ToLower(), unex.exportIdentifier.ToLower())))
                        {
                            // Example: the client needs "Foo" version "2", and the server lists
                            // "foo" 1 and "FOO" 2. The first entry fails this test and is appended
                            // as an available version. The second matches, the flag is set and the
                            // loop stops, so nothing is reported for Foo. Had the server listed
                            // only "foo" 1, the line would name both versions and go into the
                            // error list.
                            if (string.Equals(exportDefintion.Version, availableExport.exportVersion))
                            {
                                hasExportIdentifierTheSameVersion = true;
                                break;
                            }
                            else
                            {
                                lostInterfaceString = lostInterfaceString + string.Format(" Vorhandene Schnittstelle: [{0}, {1} ({2})]", availableExport.exportIdentifier, availableExport.exportVersion, availableExport.description);
                            }
                        }

                        // If no identifier matches at all, the line names only the required
                        // interface.
                        if (!hasExportIdentifierTheSameVersion)
                        {
                            logErrorList.Add(lostInterfaceString);
                        }
                    }

                    // Every line, header first, is logged before the single fatal result is
                    // returned, so the log lists every missing interface and not just the first.
                    if (logErrorList.Count > 1)
                    {
                        foreach (string logString in logErrorList)
                        {
                            logger.Info(logString);
                        }

                        return new FatalErrorSyncJobResult { IsSuccessful = false, CustomFaultMessage = this.msgStandardError };
                    }
                }
                else
                {
                    logger.Error("Antwort auf Export-Schnittstellenabfrage war null");
                    return new FatalErrorSyncJobResult { IsSuccessful = false, CustomFaultMessage = this.msgStandardError };
                }
            }
            else
            {
                // The fault is passed on, so a communication failure is reported differently from
                // a missing interface.
                return new InterfaceErrorSyncJobResult { IsSuccessful = false, WSFault = fault };
            }


            // Reached only when every required export interface was found.
            UnifiedImportService unifiedImportService = new UnifiedImportService(this.settings);
            listUnifiedImportsResponseType allImportServicesBack = unifiedImportService.GetUnifiedImportList(this.userToken);

            fault = unifiedImportService.Fault;

            // A fresh list with the same header, so the Count > 1 test below counts only missing
            // import interfaces.
            logErrorList = new List<string>  { "Der Kommunikationsserver (unter " + this.settings.ServerAddress + ") kann folgende Schnittstellen nicht bedienen:" };

            if (fault == WSFault.NoFault)
            {
                if (allImportServicesBack != null)
                {
                    List<ServerInterfaceDefinition> importDefintionList = this.container.GetExportedValue<IPushServiceManager>().GetAllServerInterfaceDefinitions();

                    foreach (ServerInterfaceDefinition importDefintion in importDefintionList)
                        {
                            PropagateProgessInfo(b, this.msgCheckInterfacesWS, count++, importDefintionList.Count);

                            bool hasImportIdentifierTheSameVersion = false;
                            string lostInterfaceString = string.Format("     Benötigte Schnittstelle: [{0}, {1} ({2})] ", importDefintion.InterfaceIdentifier, importDefintion.Version, importDefintion.Description);
                            // Same matching rules as the export loop: identifiers compared without
                            // regard to case, versions compared exactly.
                            foreach (var availableImport in allImportServicesBack.availableImports.unifiedImportInfo.Where(unim => string.Equals(importDefintion.InterfaceIdentifier.ToLower(), unim.importIdentifier.ToLower())))
                            {
                                if (string.Equals(importDefintion.Version, availableImport.importVersion))
                                {
                                    hasImportIdentifierTheSameVersion = true;
                                    break;
                                }
                                else
                                {
                                    lostInterfaceString = lostInterfaceString + string.Format(" Vorhandene Schnittstelle: [{0}, {1} ({2})]", availableImport.importIdentifier, availableImport.importVersion, availableImport.description);
                                }
                            }

                            if (!hasImportIdentifierTheSameVersion)
                            {
                                logErrorList.Add(lostInterfaceString);
                            }
                        }

                        if (logErrorList.Count > 1)
                        {
                            foreach (string logString in logErrorList)
                            {
                                logger.Info(logString);
                            }

                            return new FatalErrorSyncJobResult { IsSuccessful = false, CustomFaultMessage = this.msgStandardError };
                        }
                }
                else
                {
                    logger.Error("Antwort auf Import-Schnittstellenabfrage war null");
                    return new FatalErrorSyncJobResult { IsSuccessful = false, CustomFaultMessage = this.msgStandardError };
                }
            }
            else
            {
                return new InterfaceErrorSyncJobResult { IsSuccessful = false, WSFault = fault };
            }

            // Reached only after both lists were fetched and every required export and import
            // interface was found with its exact version.
            return new WsSyncJobResult { IsSuccessful = true };
        }

        /// <summary>
        /// Prüft Vorbedingungen für Synchronisationsaufträge.
        /// </summary>
        /// <param name="configurationService">Lizenzdaten.</param>
        /// <param name="currentFachbereich">Aktuell eingestellte Fachbereich der App (Aufgrund von Weiche verwendet).</param>
        /// <returns>True wenn die Synchonrisationsaufträge gestattet sind.</returns>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Returns false whatever the licence data and Fachbereich are.
            return false;
        }

        public static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Lokilasierungstext

        private readonly string msgCheckInterfacesWS;
        private readonly string msgStandardError;
        #endregion

        private readonly IConfigurationService configurationService;
    }
}
