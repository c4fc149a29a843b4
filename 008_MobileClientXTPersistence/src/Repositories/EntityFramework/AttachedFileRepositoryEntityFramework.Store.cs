using System.Data;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public partial class AttachedFileRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the data of the file (not its content, see <see cref="StoreContentOfAttachedFile"/>) under
        /// the owner; a new file gets an id and its creation time.
        /// </summary>
        public void Store(AttachedFile attachedFile, string ownerId)
        {
            if (attachedFile == null)
                throw new NoNullAllowedException("Null Value for AttachedFile is not allowed");
            attachedFile.OwnerId = ownerId;
            SetupObjectForStore(attachedFile);

            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)uow.Repository<AttachedFile>().GetLocalContext()).UpdateGraph(attachedFile,
                    map => map.AssociatedEntity(f => f.DokumentArt));
                uow.Save(false);
            }
        }
    }
}
