using System.Collections.Generic;
using MobileClientXT.Domain;
using System;

namespace MobileClientXT.Persistence.Repositories
{
    public interface IAttachedFileRepository : IDomainTypeWithStateRepository<AttachedFile>
    {
        void Store(AttachedFile attachedFile, string ownerId);

        void StoreMany(List<AttachedFile> attachedFiles, string ownerId);

        AttachedFile FindById(string id);

        List<AttachedFile> FindByType(AttachedFileType attachedFileType);

        List<AttachedFile> FindByOwner(string ownerId);

        /// <summary>
        /// Lädt die Binärdaten einer bereits eingelesenen Anhangsdatei. Die Daten
        /// der AttachedFile Instanz selbst werden dabei nicht gestreamt!
        /// </summary>
        /// <param name="attachedFile"></param>
        /// <returns></returns>
        byte[] LoadContentOfAttachedFile(AttachedFile attachedFile);

        /// <summary>
        /// Weist einer AttachedFile Instanz die in den Blob gestreamten
        /// Nutzdaten zu. Im Kontext Outlook, soll diese Methode vor der Ausführung
        /// von ((Domain)BasicRepo).Save() aufgerufen werden. Die juengste Implementation
        /// des GraphDiff Library verursacht einen Stackoverflow wenn man Domain Object mit
        /// ByteArrays als Attribute mappte. Leider weiss man nicht wann der SO ausgeloest
        /// wird. Wenn es zu fruehzeitig passiert, ist die gesamte Transaktion
        /// unwiederruflich verloren! Das sollte aber gemaess unserem derzeitigen
        /// Datenbankdesign nich passieren! Also wird automatisch in der StoreContentOfAttachedFileMethode
        /// das Savechange nach Streaming der binary Daten durchgefuehrt.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="attachedFile"></param>
        void StoreContentOfAttachedFile(byte[] content, AttachedFile attachedFile);

        /// <summary>
        /// Lets callers check the content size without loading the bytes.
        /// </summary>
        long GetContentSize(AttachedFile attachedFile);

        void DeleteById(string id);

        void DeleteByOwner(string ownerId);

        /// <summary>
        /// Returns files whose temporary state is any of the given states.
        /// </summary>
        List<AttachedFile> ListByTemporaryState(AttachedFileTemporaryState[] states);

        void SetTemporaryState(string id, AttachedFileTemporaryState state);

        void DeleteByTemporaryState(AttachedFileTemporaryState state);

        /// <summary>
        /// Moves every file from ownerId to newOwnerId without copying the content.
        /// </summary>
        void TransferOwnership(string ownerId, string newOwnerId);
        int CountImageFilesByKontrolle(string kontrollId);
    }
}
