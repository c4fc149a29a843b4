/*
 * Reads and changes attached-file records in the ATTACHED_FILES table through two data paths.
 * Queries that return entities open a new UnitOfWork on a fresh OR-mapping data context and
 * eager-load DokumentArt with each file. Content, size, deletion, temporary-state and ownership
 * changes run as parameterized SQL through Dapper on a Firebird connection from the database
 * profile manager. Each method opens and disposes its own context or connection, so calls share no
 * state beyond the three injected services. The binary CONTENT column is read, written and
 * measured by file ID through its own methods.
 */
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Services;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    /// <summary>
    /// Repository für <c>AttachedFile</c>
    /// </summary>
    [Export(typeof(IAttachedFileRepository))]
    public partial class AttachedFileRepositoryEntityFramework : RepositoryBase, IAttachedFileRepository, IDomainTypeWithStateRepository<AttachedFile>
    {
        /// <summary>
        /// Supplies a new data context for every entity query; each context is wrapped in a
        /// UnitOfWork and disposed when the method returns.
        /// </summary>
        private readonly IORMappingService orMappingService;
        /// <summary>
        /// Supplies the Firebird connections for the raw SQL methods and is also handed to the base
        /// class.
        /// </summary>
        private readonly IDataBaseProfileManager dataBaseProfileManager;
        /// <summary>
        /// Handles setting the transferable state for SetState, which passes it the table name
        /// ATTACHED_FILES.
        /// </summary>
        private readonly DomainTypeHelper domainTypeHelper;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// MEF calls this constructor and injects the three services; the class is exported as
        /// IAttachedFileRepository.
        /// </summary>
        [ImportingConstructor]
        public AttachedFileRepositoryEntityFramework(IORMappingService orMappingService,
            IDataBaseProfileManager dataBaseProfileManager, DomainTypeHelper domainTypeHelper)
            : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.dataBaseProfileManager = dataBaseProfileManager;
            this.domainTypeHelper = domainTypeHelper;
        }

        /// <summary>
        /// Speichert eine Liste von <c>AttachedFile</c> zu einem Eigentümer
        /// </summary>
        /// <param name="attachedFiles">die Liste oder null. Ist die Liste leer, werden alle Referenzen zum Eigentümer gelöscht</param>
        /// <param name="ownerId">die ID des Eigentümers</param>
        public void StoreMany(List<AttachedFile> attachedFiles, string ownerId)
        {
            // A null list does nothing at all, so the owner's existing files are kept. An empty
            // list with an owner ID removes all of that owner's files and stores none.
            if (attachedFiles != null)
            {
                // Deleting first makes the stored list replace the owner's previous files. Without
                // an owner ID nothing is deleted and each file is still passed to Store.
                if (!string.IsNullOrEmpty(ownerId))
                    DeleteByOwner(ownerId);
                // Each file is passed to Store together with the same owner ID, in list order.
                attachedFiles.ForEach(a => Store(a, ownerId));
            }
        }

        /// <summary>
        /// Sucht nach einem <c>AttachedFile</c> anhand seiner ID
        /// </summary>
        /// <param name="id">die ID</param>
        /// <returns>das <c>AttachedFile</c> oder null, wenn nicht gefunden</returns>
        public AttachedFile FindById(string id)
        {

            // A null or empty ID returns null straight away, without opening a data context.
            if (!string.IsNullOrEmpty(id))
            {
                // FirstOrDefault runs inside the using block, while the unit of work is still
                // open; with no match the result is null.
                using (UnitOfWork repo = new UnitOfWork(orMappingService.GetNewDataContext()))
                {
                    return repo.Repository<AttachedFile>()
                        .Query().Include(att => att.DokumentArt)
                        .Filter(f => string.Equals(f.Id, id)).Get().FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// Sucht nach einzelnen <c>AttachedFile</c> anhand seines Datei-Typs
        /// </summary>
        /// <param name="attachedFileType">der Datei-Typ</param>
        /// <returns>Liste von <c>AttachedFile</c> entsprechend des Datei-Typs</returns>
        public List<AttachedFile> FindByType(AttachedFileType attachedFileType)
        {
            // No filter other than FileType is applied, so files in every temporary state are
            // returned.
            using (UnitOfWork repo = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                return repo.Repository<AttachedFile>()
                        .Query().Include(att => att.DokumentArt)
                        .Filter(f => f.FileType == attachedFileType).Get().ToList();
            }
        }

        /// <summary>
        /// Sucht nach ausgewählter <c>AttachedFile</c> anhand seines Eigentümers
        /// </summary>
        /// <param name="ownerId">die Eigentümer-ID</param>
        /// <returns>die Liste der <c>AttachedFile</c> oder eine leere Liste, wenn nicht gefunden</returns>
        public List<AttachedFile> FindByOwner(string ownerId)
        {
            // A null or empty ownerId is not rejected and goes into the filter as is.
            using (UnitOfWork repo = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                // Files whose TemporaryState is afDeletion are left out, so files marked for
                // deletion stay hidden until they are actually removed.
                return repo.Repository<AttachedFile>()
                        .Query().Include(att => att.DokumentArt)
                        .Filter(f => string.Equals(f.OwnerId, ownerId) && (f.TemporaryState != AttachedFileTemporaryState.afDeletion))
                        .Get().ToList();
            }
        }

        /// <summary>
        /// Zählt die Anzahl der Bilder (nur Bilder, keine PDFs) für eine Kontrolle
        /// </summary>
        public int CountImageFilesByKontrolle(string kontrollId)
        {
            // The current subject area picks the table set: LM, FM and TAM each have their own
            // control, area and checkpoint tables. Any other area returns 0 without a query.
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
            {
                return CountImagesByKontrolle("LM_KONTROLLEN", "LMK_KONTROLLBEREICHE", "LMK_KONTROLLPUNKTE", "LMK_KONTROLLBEREICHE_ID", kontrollId);
            }
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
            {
                return CountImagesByKontrolle("FM_KONTROLLEN", "FMK_KONTROLLBEREICHE", "FMK_KONTROLLPUNKTE", "FMK_KONTROLLBEREICHE_ID", kontrollId);
            }
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.TAM)
            {
                return CountImagesByKontrolle("TAM_KONTROLLEN", "TAMK_KONTROLLBEREICHE", "TAMK_KONTROLLPUNKTE", "TAMK_KONTROLLBEREICHE_ID", kontrollId);
            }
            return 0;
        }

        /// <summary>
        /// Zählt die Anzahl der Bilder (nur Images, keine PDFs) für eine Kontrolle
        /// </summary>
        /// <returns>Anzahl der Bilder</returns>
        private int CountImagesByKontrolle(string tabKontrolle, string tabKontrollBereiche, string tabKontrollPunkte, string fieldKontrollBereicheId, string kontrollId)
        {
            // Counts the files attached directly to the control itself, where the control ID is
            // the owner.
            var queryKontrolle = "SELECT COUNT(*) FROM ATTACHED_FILES af WHERE af.OWNER_ID=@ID AND af.TEMPORARY_STATE <> 2 AND af.FILE_TYPE = 0 ";
            // Counts the files attached to the control's checkpoints, found by joining control to
            // area to checkpoint by ID. Table and column names come only from the fixed strings
            // passed in by CountImageFilesByKontrolle.
            var queryBereich = $"SELECT COUNT(kp.ID) FROM {tabKontrolle} k JOIN {tabKontrollBereiche} kb ON k.ID = kb.KONTROLLEN_ID JOIN {tabKontrollPunkte} kp ON kb.ID = kp.{fieldKontrollBereicheId} JOIN ATTACHED_FILES af ON af.OWNER_ID = kp.ID WHERE k.ID = @ID AND af.TEMPORARY_STATE <> 2 AND af.FILE_TYPE = 0 ";

            // Both counts run on the same connection, one after the other.
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                IEnumerable<int> countKontrolle = conn.Query<int>(queryKontrolle, new { Id = kontrollId });
                IEnumerable<int> countBereich = conn.Query<int>(queryBereich, new { Id = kontrollId });
                // The sum covers both levels. For example, 2 files on the control and 5 on its
                // checkpoints return 7.
                return countKontrolle.FirstOrDefault() + countBereich.FirstOrDefault();
            }
        }

        /// <summary>
        /// Lädt den Inhalt eines AttachedFiles anhand seiner ID
        /// </summary>
        /// <param name="attachedFile">das AttachedFile</param>
        /// <returns>der Inhalt oder null</returns>
        public byte[] LoadContentOfAttachedFile(AttachedFile attachedFile)
        {
            // A missing file or an empty ID throws NoNullAllowedException instead of returning
            // null.
            if (attachedFile == null || String.IsNullOrEmpty(attachedFile.Id))
                throw new NoNullAllowedException("Null Value for AttachedFile or its ID is not allowed");
            byte[] content = null;
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // When no row has this ID, FirstOrDefault returns null.
                var attFiles = conn.Query<byte[]>("SELECT CONTENT FROM ATTACHED_FILES WHERE ID=@Id", new { Id = attachedFile.Id });
                content = attFiles.FirstOrDefault();
            }

            return content;
        }

        /// <summary>
        /// Speichert den Inhalt eines AttachedFiles
        /// </summary>
        /// <param name="attachedFile">das AttachedFile</param>
        /// <param name="content">der Inhalt, evtl. null</param>
        public void StoreContentOfAttachedFile(byte[] content, AttachedFile attachedFile)
        {
            // The same null or empty ID check as LoadContentOfAttachedFile applies here, and it
            // throws before any connection is opened.
            if (attachedFile == null || String.IsNullOrEmpty(attachedFile.Id))
                throw new NoNullAllowedException("Null Value for AttachedFile or its ID is not allowed");
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // A null content writes NULL into CONTENT. When no row has this ID, the update
                // changes nothing and no error is raised.
                conn.Execute("UPDATE ATTACHED_FILES SET CONTENT=@Content WHERE ID=@Id",
                    new { Id = attachedFile.Id, Content = content });
            }
        }

        /// <summary>
        /// Lädt die Dateigröße
        /// </summary>
        public long GetContentSize(AttachedFile attachedFile)
        {
            if (attachedFile == null || String.IsNullOrEmpty(attachedFile.Id))
                throw new NoNullAllowedException("Null Value for AttachedFile or its ID is not allowed");
            // Stays 0 when no row matches or when the query fails.
            long count = 0;
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                try
                {
                    // octet_length returns the size of the stored content in bytes, so the file is
                    // not loaded into memory.
                    var result = conn.Query<long>("SELECT octet_length(CONTENT) FROM ATTACHED_FILES WHERE ID=@Id", new {Id = attachedFile.Id});
                    count = result.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // The error is logged and swallowed, so callers receive 0 instead of an
                    // exception.
                    logger.Error("Die Dateigroesse konnte nicht bestimmt werden.", ex);
                }
            }

            return count;
        }

        /// <summary>
        /// Löscht anhand seiner ID
        /// </summary>
        /// <param name="id">die Id des zu löschenden Datensatzes</param>
        public void DeleteById(string id)
        {
            // A null or empty ID is ignored, and no connection is opened.
            if (!String.IsNullOrEmpty(id))
            {
                using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
                {
                    conn.Execute("DELETE FROM ATTACHED_FILES WHERE ID=@Id",
                        new {Id = id});
                }
            }
        }

        /// <summary>
        /// Löscht anhand seiner OwnerID
        /// </summary>
        /// <param name="ownerId">die OwnerId der zu löschenden Datensätze</param>
        public void DeleteByOwner(string ownerId)
        {
            // The empty check matters for StoreMany as well, which only calls this with a
            // non-empty owner ID.
            if (!String.IsNullOrEmpty(ownerId))
            {
                using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
                {
                    // All rows of the owner are deleted, whatever their temporary state.
                    conn.Execute("DELETE FROM ATTACHED_FILES WHERE OWNER_ID=@Id",
                        new { Id = ownerId });
                }
            }
        }

        /// <summary>
        /// State and the requested value are compared as ints, so the match goes by the numeric
        /// enum value.
        /// </summary>
        public IList<AttachedFile> ListByState(MutableState state)
        {
            using (UnitOfWork repo = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                return repo.Repository<AttachedFile>().Query().Include(att => att.DokumentArt)
                    .Filter(f => (int)f.State == (int)state).Get().ToList();
            }
        }

        /// <summary>
        /// A null array throws. An empty array matches no row, so the result is an empty list.
        /// </summary>
        public IList<AttachedFile> ListByState(MutableState[] states)
        {
            if (states == null)
                throw new NoNullAllowedException("States have to be defined");

            using (UnitOfWork repo = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                return repo.Repository<AttachedFile>().Query().Include(att => att.DokumentArt)
                    .Filter(f => states.Any(s => (int)f.State == (int)s)).Get().ToList();
            }
        }

        public void SetState(AttachedFile obj, MutableState state, string stateText = null)
        {
            // Passes the table name so the helper can update the state column of this file's row.
            this.domainTypeHelper.SetTransferableState("ATTACHED_FILES", obj, state, stateText);
        }

        /// <summary>
        /// Sucht nach allen dateien durch TempState
        /// </summary>
        /// <returns>Liste mit temporären dateien durch TempState</returns>
        public List<AttachedFile> ListByTemporaryState(AttachedFileTemporaryState[] states)
        {
            // Works like ListByState with an array, but on TemporaryState. An empty array returns
            // an empty list.
            using (UnitOfWork repo = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
                return repo.Repository<AttachedFile>().Query().Include(att => att.DokumentArt)
                    .Filter(f => states.Any(s => (int)f.TemporaryState == (int)s)).Get().ToList();
            }
        }

        /// <summary>
        /// Ändert den temporären Status
        /// </summary>
        public void SetTemporaryState(string id, AttachedFileTemporaryState state)
        {
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // Changes only the temporary state column; the loaded entities are not updated.
                conn.Execute($"UPDATE ATTACHED_FILES SET TEMPORARY_STATE=@TempState WHERE ID=@Id",
                (new { Id = id, TempState = state }));
            }
        }

        /// <summary>
        /// Löschen von dateien nach TempState
        /// </summary>
        public void DeleteByTemporaryState(AttachedFileTemporaryState state)
        {
            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // Removes every file in the given temporary state, for all owners at once.
                conn.Execute($"DELETE FROM ATTACHED_FILES WHERE TEMPORARY_STATE=@TempState",
                (new { TempState = state }));
            }
        }
        
        public void TransferOwnership(string ownerId, string newOwnerId)
        {
            // Empty IDs, or identical old and new IDs, return without touching the database.
            if (string.IsNullOrEmpty(ownerId) || string.IsNullOrEmpty(newOwnerId) || string.Equals(ownerId, newOwnerId))
                return;

            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // Moves every file of the old owner to the new owner in a single update, including
                // files in any temporary state.
                conn.Execute($"UPDATE ATTACHED_FILES SET OWNER_ID=@NewId WHERE OWNER_ID=@OldId",
                    new { OldId = ownerId, NewId = newOwnerId});
            }

        }
    }
}
