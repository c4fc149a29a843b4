using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using RefactorThis.GraphDiff;
using Dapper;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;
namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
/// <summary>
    /// Wir implementieren alle Methode, die das Persitenzobjekt behandeln können soll. Aber eben zunächst die Persistenz für das Liste(nobjekt) Inspektionhistorie
    /// </summary>
    [Export(typeof(ITaetigkeitHistorieRepository))]
    public class TaetigkeitHistorieRepositoryEntityFramework : RepositoryBase, ITaetigkeitHistorieRepository
    {

        private readonly IORMappingService orMappingService;

        private readonly IDataBaseProfileManager dataBaseProfileManager;
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly IAttachedDocumentRepository attachedDocumentRepository;
        private readonly IBetriebRepository betriebRepository;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="orMappingService">ORMapping Provider</param>
        /// <param name="dataBaseProfileManager">data base manager</param>
        /// <param name="domainTypeHelper">data base helper</param>
        /// <param name="configurationService">Konfiguration</param>
        /// <param name="betriebRepository">Repository-Services für Zugriff auf Betrieb-Daten</param>
        /// <param name="attachedFileRepository">Repository-Services für Zugriff auf mit der Taetigkeit verknuepfte Dateien</param>
        /// <param name="attachedDocumentRepository">Repository-Services für Zugriff auf mit der Taetigkeit verknuepfte Dokumente</param>
        [ImportingConstructor]
        public TaetigkeitHistorieRepositoryEntityFramework(IORMappingService orMappingService, IDataBaseProfileManager dataBaseProfileManager, DomainTypeHelper domainTypeHelper, IConfigurationService configurationService,
                                                           IBetriebRepository betriebRepository, IAttachedFileRepository attachedFileRepository, IAttachedDocumentRepository attachedDocumentRepository)
            : base(dataBaseProfileManager)
        {
            this.orMappingService = orMappingService;
            this.dataBaseProfileManager = dataBaseProfileManager;
            this.attachedFileRepository = attachedFileRepository;
            this.attachedDocumentRepository = attachedDocumentRepository;
            this.betriebRepository = betriebRepository;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// List-Mtehode für das alle Historieneinträge.
        /// </summary>
        /// <returns></returns>
        public IList<TaetigkeitHistorie> ListAll()
        {
            var setting=configurationService.GetUserSettings();
            if (!setting.IsTaetigkeitenHistorieFilterBetriebe)
                return InternalFind(null, new MemberLoadOptions<TaetigkeitHistorie>(false));
            // The query is deferred, so the business list is read once per evaluation of the
            // filter below; an empty list hides nothing.
            IEnumerable<string> betriebsListe=    betriebRepository.ListAll().Select(b=>b.ExternalId);
            // Entries whose BetriebExternalId matches a known business are hidden, so with the
            // filter on only entries for businesses absent from the local store remain.
            return InternalFind(i=>!betriebsListe.Contains(i.BetriebExternalId), new MemberLoadOptions<TaetigkeitHistorie>(false));
        }

        /// <summary>
        /// Suche Inspektionhistorie anhand ihrer ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="memberLoadOptions"></param>
        /// <returns></returns>
        public TaetigkeitHistorie FindById(string id, MemberLoadOptions<TaetigkeitHistorie> memberLoadOptions = null)
        {

            if (String.IsNullOrEmpty(id))
            {
                throw new NoNullAllowedException("Id is not defined!");

            }
            // The memberLoadOptions argument is not passed on, so this lookup always uses the
            // default options and loads the attached documents.
            return InternalFind(i => i.Id == id).FirstOrDefault();
        }


        /// <summary>
        ///     Intern gekappselte Methode, um InspektionsHistorie zurückzuliefern. Hat als Suchparameter den expression-Parameter
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <param name="memberLoadOptions"></param>
        /// <returns></returns>
        private List<TaetigkeitHistorie> InternalFind(System.Linq.Expressions.Expression<Func<TaetigkeitHistorie, bool>> filterExpression, MemberLoadOptions<TaetigkeitHistorie> memberLoadOptions = null)
        {
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<TaetigkeitHistorie>(true);
                }

                var query = unitOfWork.Repository<TaetigkeitHistorie>().Query();

                if (filterExpression != null)
                {
                    query = query.Filter(filterExpression); 
                }

                // Materialised before the unit of work is disposed, because the context closes at
                // the end of the using block.
                var result = query.Get().ToList();

                if (memberLoadOptions.LoadAnything)
                {
                  foreach (TaetigkeitHistorie hist in result)
                  {
                      // Documents are fetched per entry, one repository call for each result, and
                      // replace whatever the entity held.
                      hist.AttachedDocuments = attachedDocumentRepository.FindByOwner(hist.Id);
                          
                  }
                }
                return result;
            }
 
        }

        /// <summary>
        ///     Speichert die Objekte in die Datenbank. Neudatensätze werden angelegt, wenn Sie nicht vorhanden sind sonst werden sie upgedatet
        /// </summary>
        /// <param name="obj"></param>
        public void Store(TaetigkeitHistorie obj)
        {
            if (obj == null)
            {
                throw new NoNullAllowedException("Null Value for InspektionsHistorie is not allowed");
            }

            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext()))
            {
                DateTime now = DateTime.Now;
                // An empty id marks a new entry: only then are creation time and defaults set, an
                // existing entry keeps its CreatedOn.
                if (string.IsNullOrEmpty(obj.Id))
                {
                    obj.CreatedOn = now;
                    obj.UpdatedOn = now;

                    // Defaults initialisieren
                    obj.Initialize();
                }
                else
                {
                    obj.UpdatedOn = now;
                }
                ((System.Data.Entity.DbContext)unitOfWork.Repository<TaetigkeitHistorie>().GetLocalContext()).UpdateGraph(obj);

                unitOfWork.Save(false);
            }

            // Documents are stored after the save so that obj.Id is set for new entries; documents
            // are owned by the entry id.
            attachedDocumentRepository.StoreMany(obj.AttachedDocuments, obj.Id);
        }

        /// <summary>
        /// Erstellt einen Historieneintrag anhand einer als Parameter kommenden Taetigkeit und speichert diese. Die Taetigkeit wird nicht gespeichert. Falls in der übrgebenen Taetigkeit Dependencies
        /// vorhanden sind, so werden diese ausgelesen und auch im Historieneintrag ablgelegt. ACHTUNG: Der Rückgabewert ist nicht ID-gemappt mit der übergebenen Taetigkeit. Alle abhängigen
        /// Objekte werden aber entsprechend im Historieneintrag abgelegt.
        /// </summary>
        /// <param name="baseTaetigkeit">TaetigkeitBase, die in Historie versenden werden soll</param>
        /// <param name="taetigkeitType">Typ der Taetigkeit, ie. VMSTAETIGKEIT / INSPEKTION / VERWAHRUNG / BESCHLAGNAHME</param>
        /// <param name="info">Info für accISO</param>
        /// <param name="dependandTaetigkeiten">von Taetigkeit abhängige Objekte. Falls null wird in der Taetigkeit nach Dependencies gesucht</param>
        /// <returns>TaetigkeitHistorie - neuer Historieneintrag mit allen gespeicherten Taetigkeit-Attributen</returns>
        public TaetigkeitHistorie CreateByTaetigkeitAndStore(TaetigkeitBase baseTaetigkeit, TaetigkeitType taetigkeitType, string info = null, IEnumerable<TaetigkeitBase> dependandTaetigkeiten = null)
        {
            var newTaetigkeitHistorieEntry = new TaetigkeitHistorie {HistorieTaetigkeitType = taetigkeitType, Bezeichnung = baseTaetigkeit.Caption, IsEmailVersand = baseTaetigkeit.IsEmailVersand,Info=info};

            if (baseTaetigkeit.Betrieb != null)
            {
                // A business that came without an external id is reread from the repository, which
                // must then find it, or the ExternalId access throws.
                newTaetigkeitHistorieEntry.BetriebExternalId = baseTaetigkeit.Betrieb.ExternalId ?? betriebRepository.FindById(baseTaetigkeit.Betrieb.Id).ExternalId;
                // Joined with a single space, so a missing Zusatzbezeichnung leaves a trailing
                // space.
                newTaetigkeitHistorieEntry.BetriebBezeichnung = baseTaetigkeit.Betrieb.Bezeichnung + " " + baseTaetigkeit.Betrieb.Zusatzbezeichnung;
            }

            //Auf distinct TaetigkeitBase-IDs filtern, falls dependandTaetigkeiten übergeben wurden
            var listTaetigkeiten = dependandTaetigkeiten != null ? new List<TaetigkeitBase>(dependandTaetigkeiten.GroupBy(x => x.Id).Select(x => x.First())) : new List<TaetigkeitBase>();

            // The base activity is added after the distinct step, so if it also appears among the
            // dependencies its attachments are copied twice.
            listTaetigkeiten.Add(baseTaetigkeit);

            var attachedDocuments = new List<AttachedDocument>();
            var attachedFiles = new List<Tuple<AttachedFile,string>>();
            
            foreach (var tb in listTaetigkeiten)
            {
                //Dokumente reinkopieren
                foreach (var dSrc in attachedDocumentRepository.FindByOwner(tb.Id))
                {
                    // Clearing the id makes the document get stored as a new record under the
                    // history entry instead of moving the original.
                    dSrc.Id = null;
                    dSrc.Instances.ForEach(ati =>
                    {
                        // The new provider remembers the old instance id so content is still read
                        // from the source instance after the id is replaced.
                        ati.ContentProvider = new CopyContentAttachedDocumentProvider(ati.ContentProvider, ati.Id); 
                        // Order matters: the old id must be captured above before it is
                        // overwritten with a fresh GUID.
                        ati.Id = CommonUtils.GenerateGUID();                                                                                          
                    });
                    attachedDocuments.Add(dSrc);
                }

                //Attached-Files rausholen
                foreach (var af in attachedFileRepository.FindByOwner(tb.Id))
                {
                    var oldId = af.Id;      // original Fotoid                     
                    // The file becomes a new record, the old id is kept in the tuple to copy its
                    // content later.
                    af.Id = null;

                    attachedFiles.Add(new Tuple<AttachedFile, string>(af, oldId));  
                }
            }

            newTaetigkeitHistorieEntry.AttachedDocuments = attachedDocuments;
            // Files need the entry id as owner, so the entry must be stored before the loop below.
            Store(newTaetigkeitHistorieEntry);

            //File in vorher angelegte Historieneintrag ablegen
            foreach (var t in attachedFiles)
            {
                // The metadata is stored first so the file has an id before its content is written
                // to it.
                attachedFileRepository.Store(t.Item1, newTaetigkeitHistorieEntry.Id);

                // Content is read by the original file id, which is why the old id was kept.
                var content = attachedFileRepository.LoadContentOfAttachedFile(new AttachedFile {Id=t.Item2});
                attachedFileRepository.StoreContentOfAttachedFile(content, t.Item1);
            }

            return newTaetigkeitHistorieEntry;
        }


        /// <summary>
        /// Löscht unwideruflich die Inspektionshistorie
        /// </summary>
        /// <param name="obj">Historieneintrag, der gelöscht werden soll</param>
        public void Delete(TaetigkeitHistorie obj)
        {
            if (obj == null || string.IsNullOrEmpty(obj.Id))
            {
                throw new NoNullAllowedException("Null Value for InspektionsHistorie or its ID is not allowed");
            }
            // Attachments are removed by owner before the row itself, so no attachments are left
            // pointing at a deleted entry.
            attachedDocumentRepository.DeleteByOwner(obj.Id);
            attachedFileRepository.DeleteByOwner(obj.Id);

            using (FbConnection conn = dataBaseProfileManager.GetConnectionService().GetConnection())
            {
                conn.Execute("DELETE FROM TAETIGKEIT_HISTORIE WHERE ID=@Id",  new
                {
                    Id=obj.Id,
                });
            }
        }


        /// <summary>
        /// Löscht alle Taetigkeiten  
        /// </summary>
        public void DeleteAll()
        {
            // Goes through ListAll, so with the business filter switched on, entries for known
            // businesses are not deleted.
            foreach (var taetigkeitHistorie in ListAll())
            {
                Delete(taetigkeitHistorie);
            }
        }

        /// <summary>
        /// Löscht alle Taetigkeiten vor einem Datum
        /// </summary>
        /// <param name="date">Datum</param>
        /// <param name="removeAssociations">Action die als Parameter ein TaetigkeitBase nimmt, eine Möglichkeit für den Service alle anhängende Beziehungen zu der Taetigkeit zu löschen</param>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            // removeAssociations is never invoked here. CreatedOn is compared strictly, so entries
            // created exactly at date stay.
            List<TaetigkeitHistorie> taetigkeitHistorieList = ListAll().Where(i => i.CreatedOn < date).ToList();
            foreach (var taetigkeitHistorie in taetigkeitHistorieList)
            {
                Delete(taetigkeitHistorie);
            }
        }

    }
}
