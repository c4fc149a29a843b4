/*
 * Reads, searches and deletes legal-norm text records and their violation and reference link rows,
 * and is exported through MEF as the text repository. It uses two access paths. Entity queries go
 * through a UnitOfWork over a fresh data context from the OR mapping service. Deletes, counts and
 * hand-written SQL run through Dapper on a connection obtained from the database profile manager.
 * Each method opens and disposes its own unit of work or connection, so calls share no state
 * beyond the injected services and the global Dapper mapping flag set during search. Keys form a
 * slash-separated hierarchy: child lookups match "key/" prefixes, and ancestor lookups pick the
 * match with the most slashes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.EntityFramework {
    [Export(typeof(IRechtsnormTextRepository))]
    public partial class RechtsnormTextRepositoryEf : RepositoryBase, IRechtsnormTextRepository, IBasicRepository<RechtsnormText>, IExternalAssoicatedDomainTypeRepository<RechtsnormText> {

        private readonly IORMappingService orMappingService;
        private readonly DomainTypeHelper domainTypeHelper;
        /// <summary>
        /// Delete, DeleteAll and the two link deletes use this field, while HasChildren and the
        /// search and lookup methods use the DataBaseProfileManager property instead.
        /// </summary>
        private readonly IDataBaseProfileManager dataBaseProfileManager;

        [ImportingConstructor]
        public RechtsnormTextRepositoryEf(IORMappingService orMappingService, DomainTypeHelper domainTypeHelper, IDataBaseProfileManager dataBaseProfileManager)
            : base(dataBaseProfileManager) {
            this.orMappingService = orMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.dataBaseProfileManager = dataBaseProfileManager;
            // Same table name that the raw SQL statements in this class write out literally.
            BaseTableName = "RECHTSNORM_TEXTE";
        }

        #region IBasicRepository implementation

        /// <summary>
        /// The Rechtsnorm navigation is included and the result is materialised with ToList inside
        /// the using block, so callers get populated objects after the unit of work is disposed.
        /// </summary>
        public IList<RechtsnormText> ListAll() {
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormText>().Query()
                    .Include(rechtsnormText => rechtsnormText.Rechtsnorm).Get().ToList();
            }
        }
        /// <summary>
        /// Throws on a null or empty id and returns null when no row matches. Unlike ListAll, it
        /// does not include Rechtsnorm.
        /// </summary>
        public RechtsnormText FindById(string id, MemberLoadOptions<RechtsnormText> memberLoadOptions = null) {
            if (string.IsNullOrEmpty(id)) throw new NoNullAllowedException("Null ID is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormText>().Query().Filter(f => f.Id == id).Get().FirstOrDefault();
            }
        }
        /// <summary>
        /// Deletes by primary key with a direct SQL statement, bypassing the unit of work; only
        /// rnt.Id is read.
        /// </summary>
        public void Delete(RechtsnormText rnt) {
            if (rnt == null || string.IsNullOrEmpty(rnt.Id)) throw new NoNullAllowedException("Null Value for Rechtsnorm is not allowed");

            using (var connection = dataBaseProfileManager.GetConnectionService().GetConnection()) {
                connection.Execute("DELETE FROM RECHTSNORM_TEXTE WHERE ID=@Id", new { rnt.Id });
            }
        }
        /// <summary>
        /// Removes every row of the table with no filter.
        /// </summary>
        public void DeleteAll() {
            using (var connection = dataBaseProfileManager.GetConnectionService().GetConnection()) {
                connection.Execute("DELETE FROM RECHTSNORM_TEXTE");
            }
        }
        /// <summary>
        /// Callers of this interface member always get NotSupportedException for this type.
        /// </summary>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null) {
            throw new NotSupportedException();
        }
        #endregion

        #region IExternalAssoicatedDomainTypeRepository
        /// <summary>
        /// Both cache switches do nothing, so every FindByExternalId call queries the database.
        /// </summary>
        public void EnableExternalIdCache() {
        }
        public void DisableExternalIdCache() {
        }
        /// <summary>
        /// Same shape as FindById but matched on ExternalId; returns the first hit or null.
        /// </summary>
        public RechtsnormText FindByExternalId(string id, bool loadIdsOnly = false) {
            if (string.IsNullOrEmpty(id)) throw new NoNullAllowedException("Null ID is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormText>().Query().Filter(f => f.ExternalId == id).Get().FirstOrDefault();
            }
        }
        #endregion


        /// <summary>
        /// Matches texts that belong to rn by Id and whose ParentKey equals the norm's own key,
        /// i.e. only its direct children, not deeper descendants.
        /// </summary>
        public List<RechtsnormText> FindByRechtsnorm(Rechtsnorm rn) {
            if (rn == null || string.IsNullOrEmpty(rn.Id)) throw new NoNullAllowedException("Null Rechtsnorm or ID is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormText>().Query().Include(rechtsnormText => rechtsnormText.Rechtsnorm)
                    .Filter(f => f.Rechtsnorm.Id == rn.Id && f.ParentKey == rn.Key).Get().ToList();
            }
        }
        /// <summary>
        /// Returns only the direct children of rnt, those whose ParentKey equals rnt.Key. Each
        /// child's Parent is set to the passed instance, so callers can walk upward without
        /// reloading.
        /// </summary>
        public List<RechtsnormText> FindChildren(RechtsnormText rnt) {

            if (rnt == null || string.IsNullOrEmpty(rnt.Key)) throw new NoNullAllowedException("Null Rechtsnorm Text or Key is not allowed");

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                var list = new List<RechtsnormText>();
                var childrenList = uow.Repository<RechtsnormText>().Query()
                    .Include(rechtsnormText => rechtsnormText.Rechtsnorm)
                    .Filter(f => f.ParentKey == rnt.Key)
                    .Get();
                foreach (var c in childrenList) {
                    c.Parent = rnt;
                    list.Add(c);
                }
                return list;
            }
        }

        /// <summary>
        /// Runs a COUNT instead of loading children. COUNT always yields exactly one row, so
        /// First() has a value even when nothing matches.
        /// </summary>
        public bool HasChildren(RechtsnormText rnt)
        {
            if(rnt == null || string.IsNullOrEmpty(rnt.Key))throw new NoNullAllowedException("Null Rechtsnorm Text or Key is not allowed");
            using(var connection = DataBaseProfileManager.GetConnectionService().GetConnection()){
                var countIds = connection.Query<int>("SELECT COUNT(t.ID) FROM RECHTSNORM_TEXTE t WHERE t.PARENT_KEY=@Key", new { rnt.Key });
                return countIds.First() > 0;
            }
            
        }

        public List<RechtsnormText> FindBySearchCriteria(RechtsnormTextSearchCriteria criteria) {
            // Sets a process-wide Dapper flag so columns like TEXT_CONTENT map to TextContent
            // properties; every later Dapper mapping in the process is affected too. It runs
            // before the null check.
            Dapper.DefaultTypeMap.MatchNamesWithUnderscores = true;
            if (criteria == null) throw new NoNullAllowedException("RechtsnormTextSearchCriteria is null");

            var list = new List<RechtsnormText>();

            // A checkpoint catalog id overrides all other criteria. Only KEY, NAME and ID are
            // selected, so other properties of the returned texts stay at their defaults.
            if (!string.IsNullOrEmpty(criteria.KontrollPunktCatalogId)) {
                using (var connection = DataBaseProfileManager.GetConnectionService().GetConnection()) {
                    var rnList = connection.Query<RechtsnormText>(@"select rt.KEY, rt.NAME, rt.ID 
                          from RECHTSNORM_VERSTOESSE rv
                          join RECHTSNORM_TEXTE rt ON rv.CAT_KONTROLLPUNKTE_ID=@KpId and rv.RECHTSNORM_TEXT_ID=rt.ID", new { KpId = criteria.KontrollPunktCatalogId });
                    if (rnList.Any()) {
                        list.AddRange(rnList);
                    }
                }
                return list;
            }

            
            var sql = "SELECT rt.* FROM RECHTSNORM_TEXTE rt ";
            var parameters = new DynamicParameters();
            // Joining the violation and checkpoint tables lets the search words match checkpoint
            // text instead of the norm text.
            if (criteria.SearchVerstoesse) {
                sql += @"JOIN RECHTSNORM_VERSTOESSE rv ON rv.RECHTSNORM_TEXT_ID = rt.ID 
                                               JOIN CAT_KONTROLLPUNKTE ckp ON rv.CAT_KONTROLLPUNKTE_ID=ckp.ID";
            }
            // With no search text, no favourites and no violation search, no WHERE is appended and
            // every text row is returned.
            if (!string.IsNullOrEmpty(criteria.SearchText) || criteria.SearchFavoriten || criteria.SearchVerstoesse ) {



                // The favourites flag wins; SearchText is ignored when it is set.
                if (criteria.SearchFavoriten) {
                    sql += " WHERE IS_FAVORIT = 1 ";
                } else {
                    // Each word becomes its own LIKE parameter and all are joined with AND, so
                    // every word must occur. For "Lärm Nacht", @w0="%lärm%" and @w1="%nacht%" give
                    // "(LOWER(rt.TEXT_CONTENT) like @w0) AND (LOWER(rt.TEXT_CONTENT) like @w1)".
                    // If splitting yields no words, no WHERE is written.
                    var splits = criteria.SearchText.SplitNoEmptyResults(' ');
                    if(splits.Length > 0)sql += " WHERE  ";
                    if (criteria.SearchVerstoesse) {
                        // In violation mode, each word may match either the checkpoint's violation
                        // text or its name, and the words are ANDed together.
                        var searchLabel = string.Join(" AND ", splits.Select((w, i) => {
                            parameters.Add("w" + i, "%" + w.ToLower() + "%");
                            return $"(LOWER(ckp.VERSTOSS_TXT) like @w{i} OR LOWER(ckp.NAME) like @w{i})";
                        }));
                        sql += searchLabel;
                    } else {
                        var searchLabel = string.Join(" AND ", splits.Select((w, i) => {
                            parameters.Add("w" + i, "%" + w.ToLower() + "%");
                            return $"(LOWER(rt.TEXT_CONTENT) like @w{i})";
                        }));
                        sql += searchLabel;
                    }
                }


            }

            using (var connection = DataBaseProfileManager.GetConnectionService().GetConnection()) {
                var rnList = connection.Query<RechtsnormText>(sql, parameters);
                if (rnList.Any()) {
                    list.AddRange(rnList);
                }
            }

            return list;
        }
        /// <summary>
        /// Deletes a violation link row by Id with direct SQL.
        /// </summary>
        public void DeleteRechtsnormTextVerstoss(RechtsnormTextVerstoss rntv) {
            if (rntv == null || string.IsNullOrEmpty(rntv.Id)) throw new NoNullAllowedException("Null Value for RechtsnormTextVerstoss is not allowed");

            using (var connection = dataBaseProfileManager.GetConnectionService().GetConnection()) {
                connection.Execute("DELETE FROM RECHTSNORM_VERSTOESSE WHERE ID=@Id", new { rntv.Id });
            }
        }
        /// <summary>
        /// Looks up a violation link by ExternalId; returns the first hit or null.
        /// </summary>
        public RechtsnormTextVerstoss FindRechtsnormTextVerstossByExternalId(string id) {
            if (string.IsNullOrEmpty(id)) throw new NoNullAllowedException("Null ID is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormTextVerstoss>().Query().Filter(f => f.ExternalId == id).Get().FirstOrDefault();

            }
        }
        /// <summary>
        /// The key alone matches exactly. With includeChilds, key "A/1" matches "A/1", "A/1/2" and
        /// "A/1/2/3", but not "A/10", because "/" is appended before the prefix test.
        /// </summary>
        public List<RechtsnormTextVerstoss> FindRechtsnormTextVerstossByKey(string key,bool includeChilds) {
            if (string.IsNullOrEmpty(key)) throw new NoNullAllowedException("Null Key is not allowed");

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                var query = uow.Repository<RechtsnormTextVerstoss>().Query().Include(i=>i.KontrollPunkt);
                if (!includeChilds) {
                    query = query.Filter(f => f.Key != null && f.Key == key);
                } else {
                    query = query.Filter(f => (f.Key != null && f.Key.StartsWith(key + "/") || f.Key == key));
                }

                return query.Get().ToList();
            }
        }
        /// <summary>
        /// Returns every violation link whose KontrollPunkt has the given catalog entry Id, with
        /// KontrollPunkt loaded.
        /// </summary>
        public List<RechtsnormTextVerstoss> FindRechtsnormTextVerstossByVerstosses(KontrollPunkteCatalogEntry catEntry) {
            if (catEntry == null || string.IsNullOrEmpty(catEntry.Id)) throw new NoNullAllowedException("Null Key is not allowed");

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormTextVerstoss>().Query().Include(i => i.KontrollPunkt)
                    .Filter(f =>f.KontrollPunkt.Id == catEntry.Id)
                              .Get().ToList();
            }
        }

        /// <summary>
        /// Deletes a reference link row by Id with direct SQL.
        /// </summary>
        public void DeleteRechtsnormTextVerweis(RechtsnormTextVerweis rntv) {
            if (rntv == null || string.IsNullOrEmpty(rntv.Id)) throw new NoNullAllowedException("Null Value for RechtsnormTextVerweis is not allowed");

            using (var connection = dataBaseProfileManager.GetConnectionService().GetConnection()) {
                connection.Execute("DELETE FROM RECHTSNORM_VERWEISE WHERE ID=@Id", new { rntv.Id });
            }
        }

        /// <summary>
        /// Looks up a reference link by ExternalId; returns the first hit or null.
        /// </summary>
        public RechtsnormTextVerweis FindRechtsnormTextVerweisByExternalId(string id) {
            if (string.IsNullOrEmpty(id)) throw new NoNullAllowedException("Null ID is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                return uow.Repository<RechtsnormTextVerweis>().Query().Filter(f => f.ExternalId == id).Get().FirstOrDefault();
            }

        }
        /// <summary>
        /// Filters references by source or destination key, keeps one reference per opposite-end
        /// key, and resolves that end to a text by exact key or deepest ancestor. It fills display
        /// fields from the resolved text and sorts the results; references that cannot be resolved
        /// go to missingLinks.
        /// </summary>
        public List<RechtsnormTextVerweis> FindRechtsnormTextVerweisByKey(string key, bool includeChilds, out List<string> missingLinks, VerweisKeyField keyField) {
            var list = new List<RechtsnormTextVerweis>();
            missingLinks = new List<string>();
            if (string.IsNullOrEmpty(key)) throw new NoNullAllowedException("Null key is not allowed");
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
                var query = uow.Repository<RechtsnormTextVerweis>().Query().Include(i => i.Rechtsnorm);
                // A keyField other than vkSource or vkDest applies no key filter at all.
                if (keyField == VerweisKeyField.vkSource) {
                    if (!includeChilds) {
                        query = query.Filter(f => f.SourceKey == key);
                    } else {
                        query = query.Filter(f => f.SourceKey.StartsWith(key + "/") || f.SourceKey == key);
                    }
                }
                if (keyField == VerweisKeyField.vkDest) {
                    if (!includeChilds) {
                        query = query.Filter(f => f.DestKey == key);
                    } else {
                        query = query.Filter(f => f.DestKey.StartsWith(key + "/") || f.DestKey == key);
                    }
                }

                var tempList = new List<RechtsnormTextVerweis>();
                // Grouping by the opposite end keeps only the first reference per target key. A
                // text referenced several times from the same key range therefore appears once.
                tempList.AddRange((keyField == VerweisKeyField.vkSource)
                    ? (from tr in query.Get() group tr by tr.DestKey
                        into @group select @group.First()).ToList()
                    : (from tr in query.Get() group tr by tr.SourceKey
                        into @group select @group.First()).ToList());

                using (var connection = DataBaseProfileManager.GetConnectionService().GetConnection()) {
                    foreach (var rntv in tempList) {
                        var rk = (keyField == VerweisKeyField.vkSource)
                                    ? rntv.DestKey
                                    : rntv.SourceKey;
                        // Dapper's multi-mapping splits the row at the second ID column. It fills
                        // the text from the columns before it and the Rechtsnorm from the columns
                        // after; the SHORTNAME and ISSANKTION aliases line up with property names.
                        var rt = connection
                            .Query<RechtsnormText, Rechtsnorm, RechtsnormText>("SELECT rt.ID, rt.NAME, rt.SHORT_NAME as SHORTNAME, rt.IS_SANKTION as ISSANKTION, rt.KEY, r.ID, r.SHORT_NAME as SHORTNAME FROM RECHTSNORM_TEXTE rt JOIN RECHTSNORMEN r ON r.ID=rt.RECHTSNORMEN_ID WHERE rt.KEY=@Key",
                            (rtn, r) => {
                                rtn.Rechtsnorm = r;
                                return rtn;
                            }, new { Key = rk }).FirstOrDefault();

                        // Without an exact key, this finds texts whose key is a "/"-terminated
                        // prefix of rk. For rk "A/1/2/3" with texts "A/1" and "A/1/2", both match
                        // and GetBestMatch picks "A/1/2".
                        if (rt == null) {
                            var best =
                                GetBestMatch(
                                    connection.Query<RechtsnormText, Rechtsnorm, RechtsnormText>(@"SELECT rt.ID, rt.NAME, rt.SHORT_NAME as SHORTNAME, rt.IS_SANKTION as ISSANKTION, rt.KEY, r.ID, r.SHORT_NAME as SHORTNAME FROM RECHTSNORM_TEXTE rt JOIN RECHTSNORMEN r ON r.ID=rt.RECHTSNORMEN_ID WHERE @Key like rt.KEY || '/%'  ",
                                        (rtn, r) => {
                                            rtn.Rechtsnorm = r;
                                            return rtn;
                                        }, new { Key = rk }),rk);
                            if (best != null) {
                                rt = best;
                            }
                        }
                        if (rt != null) {
                            rntv.IsOwi = rt.IsSanktion;
                            // The short name is preferred for display, falling back to the full
                            // name.
                            rntv.Name = string.IsNullOrEmpty(rt.ShortName) ? rt.Name : rt.ShortName;
                            rntv.Rechtsnorm = rt.Rechtsnorm;
                            // KeyInfo is the part of the referenced key beyond the resolved text's
                            // key. In the example above it is "/3"; after an exact match it is
                            // empty.
                            rntv.KeyInfo = ((keyField==VerweisKeyField.vkSource)?rntv.DestKey:rntv.SourceKey).Replace(rt.Key, "");
                            list.Add(rntv);
                        } else {
                            // References with neither an exact nor an ancestor match are reported
                            // here and left out of the result.
                            missingLinks.Add(rntv.DestKey);
                        }
                    }
                }

                // Sorts by the norm's short name first, then by the display name set above.
                list = list.OrderBy(rt => rt.Rechtsnorm.ShortName).ThenBy(rt => rt.Name).ToList();

            }
            return list;
        }
        /// <summary>
        /// Picks the candidate whose key has the most slashes, which is the deepest ancestor.
        /// OrderByDescending is stable, so ties keep the first in query order. A null or empty
        /// input gives null.
        /// </summary>
        private RechtsnormText GetBestMatch(IEnumerable<RechtsnormText> baseList, string key) {
            if (baseList != null && baseList.Any()) {
                var rntTmp = baseList
                    .Select(rt => new { RText = rt, Count = rt.Key.Count(c => c == '/') })
                    .OrderByDescending(i => i.Count).FirstOrDefault();
                if (rntTmp != null) {
                    return rntTmp.RText;
                }
            }
            return null;
        }


        /// <summary>
        /// Accepts an exact key or any ancestor key. POS is the slash count computed in SQL, so the
        /// deepest match wins. For "A/1/2" with rows "A/1" (POS 1) and "A/1/2" (POS 2), the Id of
        /// "A/1/2" is returned. If nothing matches, it returns null.
        /// </summary>
        public string GetRechtsnormTextIdByKey(string rechtsnormTextKey) {
            using (var connection = DataBaseProfileManager.GetConnectionService().GetConnection()) {
                var idList = connection.Query<RechtsnormText>(@"SELECT 
                        rt.ID, 
                        rt.KEY, 
                        CHAR_LENGTH(rt.KEY) - CHAR_LENGTH(REPLACE(rt.KEY, '/', '')) as POS 
                        FROM RECHTSNORM_TEXTE rt  
                        where @Key like rt.key || '/%' or rt.key = @Key",
                    new { Key = rechtsnormTextKey }).ToList();

                var match = idList.OrderByDescending(rt => rt.Pos).FirstOrDefault();
                if (match != null) {
                    return match.Id;
                }
            }
            return null;
        }
    }
}
