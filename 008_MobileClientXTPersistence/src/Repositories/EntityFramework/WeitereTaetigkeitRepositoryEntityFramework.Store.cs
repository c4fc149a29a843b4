namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    using MobileClientXT.Domain;
    using MobileClientXT.Persistence.EntityFramework;
    using RefactorThis.GraphDiff;
    using System.Data;
    using System.Data.Entity;

    public partial class WeitereTaetigkeitRepositoryEntityFramework
    {
        /// <summary>
        /// Stores the activity; Betrieb, catalog entries and staff are only linked (the lists through their
        /// join tables). The account is stored first, the attached documents afterwards under the activity's id.
        /// </summary>
        public void Store(WeitereTaetigkeit wt)
        {
            if (wt == null)
                throw new NoNullAllowedException("Null Value for WeitereTaetigkeit is not allowed");

            wt.Account = accountRepository.Store(wt.Account);
            SetupObjectForStore(wt);
            using (var uow = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                ((DbContext)uow.Repository<WeitereTaetigkeit>().GetLocalContext()).UpdateGraph(wt,
                    map => map.AssociatedEntity(e => e.Betrieb).AssociatedEntity(e => e.WeitereTaetigkeitArt)
                        .AssociatedEntity(e => e.Betriebsart).AssociatedEntity(e => e.Account)
                        .AssociatedEntity(e => e.Verantwortlicher).AssociatedEntity(e => e.Anwesender)
                        .AssociatedCollection(e => e.BehoerdenPersonalList).AssociatedCollection(e => e.Merkblaetter)
                        .AssociatedCollection(e => e.BetriebsPersonalList));
                uow.Save(false);
            }

            attachedDocumentRepository.StoreMany(wt.AttachedDocuments, wt.Id);
        }
    }
}
