using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.Applications.Services.ImportProcessors {
    /// <summary>
    /// Das ist die Klasse von der jede Implementierung eines Import-Verarbeiters erbt.
    /// </summary>   
    public abstract class AbstractImportProcessor {

        protected CompositionContainer container;

        public abstract void PrepareProcessor();
        public abstract void FinalizeProcessor(SyncJobResult result);

        public AbstractImportProcessor(CompositionContainer container) {
            this.container = container;
        }

        /// <summary>
        /// Passes numeric ids through unchanged, so callers can use one name for string and number
        /// ids.
        /// </summary>
        public long SafeStringToSidConvert(long ssid)
        {
            return ssid;
        }

        /// <summary>
        /// Returns -1 for null or text that is not a number.
        /// </summary>
        public long SafeStringToSidConvert(string ssid){
            const long error = -1;
            if (ssid != null) {
                try {
                    return Convert.ToInt64(ssid);
                } catch (Exception e) {
                   logger.Debug(e);
                }
            }
            return error;
        }

        /// <summary>
        /// An unknown unit or a null period leaves the defaults of a new DeadLine.
        /// </summary>
        protected DeadLine ZeitraumToDeadLine(zeitraumInXTType zeitraum) {
            var toCreate = new DeadLine();
            if (zeitraum != null) {
                toCreate.Value = zeitraum.zeitraumIn;
                switch (zeitraum.zeitraumInEinheit) {
                    case zeitraumInEinheitType.Jahre: {
                            toCreate.Unit = DeadLineUnit.dluYears;
                        }; break;
                    case zeitraumInEinheitType.Monate: {
                            toCreate.Unit = DeadLineUnit.dluMonths;
                        }; break;
                    case zeitraumInEinheitType.Wochen: {
                            toCreate.Unit = DeadLineUnit.dluWeeks;
                        }; break;
                    case zeitraumInEinheitType.Tage: {
                            toCreate.Unit = DeadLineUnit.dluDays;
                        }; break;
                }
            }
            return toCreate;
        }

        /// <summary>
        /// Searches the given catEntries and returns the Catalogentry of the given Type T and with the external id
        /// </summary>
        /// <typeparam name="T">Type/entity of the CatalogEntry</typeparam>
        /// <param name="catEntries">Catalog entries by external id</param>
        /// <param name="id">External id as catalog entry identifier</param>
        /// <returns>Found catalog entry</returns>
        protected T FindByExternalId<T>(Dictionary<long, T> catEntries, long id) where T : CommonCatalogEntry {
            T result;
            catEntries.TryGetValue(id, out result);
            return result;
        }

        /// <summary>
        /// Searches the given catEntries and returns the Catalogentry of the given Type T and with the code
        /// </summary>
        /// <typeparam name="T">Type/entity of the CatalogEntry</typeparam>
        /// <param name="catEntries">Catalog entries by code</param>
        /// <param name="code">Code as catalog entry identifier</param>
        /// <returns>Found catalog entry</returns>
        protected T FindByCode<T>(Dictionary<string, T> catEntries, string code) where T : CommonCatalogEntry {
            if (string.IsNullOrEmpty(code)) {
                return default(T);
            }
            T result;
            catEntries.TryGetValue(code, out result);
            return result;
        }

        /// <summary>
        /// Loads the catalog entries of the given type from the database and puts them in a map with the externalid as key
        /// </summary>
        /// <typeparam name="T">Type/entity of the catalog entries to transform</typeparam>
        /// <returns>The catalog entries of the given type by external id</returns>
        protected Dictionary<long, T> ToDictionary<T>(ICatalogEntryRepository repo) where T : CommonCatalogEntry {
            // A duplicate external id makes Add throw; the error is logged, and the entries added
            // so far are returned, so the map can be incomplete.
            Dictionary<long, T> result = new Dictionary<long, T>();
            try {
                IEnumerable<T> entries = repo.ListAll<T>(CatalogOrder.coName);
                foreach (T t in entries) {
                    result.Add(t.ExternalId, t);
                }
            } catch (Exception e) {
                logger.Info("20150701142531");
                logger.Error(e);
            }
            return result;
        }

        protected static Logger logger = LogManager.GetCurrentClassLogger();
    }

}
