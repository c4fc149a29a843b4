/*
 * Imports catalog entries from external sync data into the catalog repository, inserting, updating
 * or deleting each entry by a key taken from the source. Repositories come from a MEF container at
 * construction. A map from external key to stored Id is loaded per catalog type by
 * InitializeCache, and ImportEntity<T> then reads and updates it, so the cache must be built with
 * typeof(T) before entries of that type are imported. The remaining private helpers look up
 * sampling places and control points by external id and build examination profiles.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Repositories.Ibatis;
using NLog;

namespace MobileClientXT.Applications.Services.ImportProcessors
{
    public class ImportProcessorCatalogs : AbstractImportProcessor 
    {
        #region Constructor

        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly ITextFormatConverterService textFormatConverterService;
        private readonly IChecklistDefinitionRepository checklistDefinitionRepository;

        public ImportProcessorCatalogs(CompositionContainer container) : base(container)
        {
            // GetExportedValue throws if the container holds no export, or more than one, for the
            // requested contract.
            this.catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();
            this.textFormatConverterService = container.GetExportedValue<ITextFormatConverterService>();
            this.checklistDefinitionRepository = container.GetExportedValue<IChecklistDefinitionRepository>();
        }

        /// <summary>
        /// Keys match those built in ImportEntity&lt;T&gt;, either the code or the sid as a string,
        /// and values are stored Ids; the map stays null until InitializeCache runs.
        /// </summary>
        private IDictionary<string, string> externalIdToRealIdMap;

        /// <summary>
        /// Replaces the whole cache, so switching catalog types means calling this again before
        /// importing the next type.
        /// </summary>
        public void InitializeCache(Type t)
        {
            externalIdToRealIdMap = GetExternalIdAndRealIdByType(t);
        }

        private IDictionary<string, string> GetExternalIdAndRealIdByType(Type t)
        {
            // Reflection lets the generic ListAllExternalIds be called with a type known only at
            // runtime; it takes no arguments.
            var genericMethod = typeof(ICatalogEntryRepository).GetMethod("ListAllExternalIds");
            var method = genericMethod.MakeGenericMethod(t);
            var result = (IDictionary<string, string>)method.Invoke(catalogEntryRepository, new object[] {});
            return result;
        }

        #endregion

        #region Catalog Processor implementation

        public override void PrepareProcessor()
        {
        }

        public override void FinalizeProcessor(SyncJobResult result)
        {
        }

        #endregion

        #region Import

        /// <summary>
        /// Stores one catalog entry as T; an entry already stored (found in the cache that
        /// InitializeCache(typeof(T)) built) is updated, an entry flagged deleted is removed. Catalogs with an address take it along.
        /// </summary>
        public void ImportEntity<T>(basisEintragType eintrag) where T : CommonCatalogEntry, new()
        {
            // For a type identified by code, the code "A1" gives the key "A1"; otherwise sid 42
            // gives the key "42".
            var key = catalogEntryRepository.GetFieldForExternalIdentification<T>() == FieldForExternalIdentificationType.efCode ? eintrag.code : eintrag.sid.ToString();
            string id;
            // A missing key leaves id null, so the entry is treated as new.
            externalIdToRealIdMap.TryGetValue(key, out id);
            // Auswahl is true unless the source sets it explicitly to false: an unspecified value
            // or true gives true.
            var entry = new T { Id = id, ExternalId = eintrag.sid, Name = eintrag.name, ShortName = eintrag.name_kurz, Code = eintrag.code, Position = eintrag.lfdnr, Auswahl = !eintrag.auswahlSpecified || eintrag.auswahl };
            var adresse = eintrag as mitAdresseEintragType;
            var entryWithAddress = entry as CatalogEntryWithAddress;
            // Address fields are copied only when both the source entry and the target type carry
            // an address.
            if (adresse != null && entryWithAddress != null)
            {
                entryWithAddress.Strasse = adresse.strasse;
                entryWithAddress.Hausnummer = adresse.hausnummer;
                entryWithAddress.Plz = adresse.plz;
                entryWithAddress.Ort = adresse.ort;
                entryWithAddress.Ortsteil = adresse.ortsteil;
                entryWithAddress.Land = adresse.land;
                entryWithAddress.Email = adresse.email;
            }
            if (!eintrag.deleted)
            {
                catalogEntryRepository.Store(entry);
                // Caching the Id after Store lets a later entry with the same key in this run
                // update it.
                externalIdToRealIdMap[key] = entry.Id;
            }
            else if (id != null)
            {
                // A deleted entry that was never stored is skipped; otherwise it is removed by its
                // cached Id, and its key is dropped from the cache.
                catalogEntryRepository.Delete(entry);
                externalIdToRealIdMap.Remove(key);
            }
        }

        #endregion

        #region Convert Catalogs

        private static UntersuchungsAuftragsProfil CreateExaminationProfile<T>(uProfil up) where T : CommonCatalogEntry, new()
        {
            // multiMethode becomes AllEntriesRequired, and the profile's text value becomes its
            // Name.
            return new UntersuchungsAuftragsProfil
            {
                AllEntriesRequired = up.multiMethode,
                Name = up.Value
            };
        }

        private EntnahmeplatzCatalogEntry FindSamplingPlace<T>(long sid) where T : CommonCatalogEntry, new()
        {
            // Returns null when no sampling place has this external id, which IsSamplingPlaceFound
            // checks.
            var sample = catalogEntryRepository.FindByExternalId<EntnahmeplatzCatalogEntry>(sid);
            return sample;
        }
        
        private static bool IsSamplingPlaceFound<T>(EntnahmeplatzCatalogEntry e) where T : CommonCatalogEntry, new()
        {
            return e != null;
        }

        private KontrollPunkteCatalogEntry FindControlPoint<T>(long sid) where T : CommonCatalogEntry, new()
        {
            // Returns null when no control point has this external id, which IsControlPointFound
            // checks.
            var sample = catalogEntryRepository.FindByExternalId<KontrollPunkteCatalogEntry>(sid);
            return sample;
        }

        private static bool IsControlPointFound<T>(KontrollPunkteCatalogEntry e) where T : CommonCatalogEntry, new()
        {
            return e != null;
        }
        #endregion
    }
}
