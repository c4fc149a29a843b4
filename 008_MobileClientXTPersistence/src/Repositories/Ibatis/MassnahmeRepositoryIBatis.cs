/*
 * Stores, loads and deletes Massnahme rows through iBatis statements and links each one to the
 * inspection points it covers. The link table is chosen by the type of the owning activity: LM, FM
 * or TAM. ListByKontrolle queries by activity id and type, then resolves linked point ids against
 * the points already loaded on the given kontrolle instead of reading points from the database.
 * Store picks insert or update with an existence query and then writes the point links. Delete
 * clears all three link tables before removing the row itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof (IMassnahmeRepository))]
    public class MassnahmeRepositoryIBatis : IMassnahmeRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly IAccountRepository accountRepository;
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly IGuidService guidService;

        private readonly CompositionContainer container;

        [ImportingConstructor]
        public MassnahmeRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,
            IGuidService guidService, IAccountRepository accountRepository,
            DomainTypeHelper domainTypeHelper, CompositionContainer container)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.accountRepository = accountRepository;
            this.domainTypeHelper = domainTypeHelper;
            this.container = container;
        }

        /// <summary>
        /// Returns null, not an empty list, when the Betrieb or its id is null.
        /// </summary>
        public IList<Massnahme> ListByBetrieb(Betrieb betrieb)
        {
            if (betrieb != null && betrieb.Id != null)
            {
                IDictionary<string, object> param = new Dictionary<string, object>();
                param.Add("betriebId", betrieb.Id);

                return iBatisMappingService.Mapper.QueryForList<Massnahme>("getAllMassnahmen", param);
            }
            return null;
        }


        /// <summary>
        /// Scans each Bereich for a point whose id matches by ordinal comparison and returns the
        /// first match, or null. Example: with id "p2" held in the second Bereich, the first
        /// Bereich is filtered out and "p2" comes from the second.
        /// </summary>
        public KontrollPunktBase FindKontrollPunkt(string id, KontrolleBase kontrolle)
        {
            return kontrolle.KontrollBereiche.Where(kontrollBereichBase => kontrollBereichBase.KontrollPunkte.FirstOrDefault(x => string.Equals(x.Id, id)) != null)
            .Select(kontrollBereichBase => kontrollBereichBase.KontrollPunkte.FirstOrDefault(x => string.Equals(x.Id, id))).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when the kontrolle or its id is null; otherwise it queries by activity id
        /// and type.
        /// </summary>
        public IList<Massnahme> ListByKontrolle(KontrolleBase kontrolle, TaetigkeitType taetigkeitType)
        {
            if (kontrolle != null && kontrolle.Id != null)
            {
                IDictionary<string, object> param = new Dictionary<string, object>();
                param.Add("taetigkeitId", kontrolle.Id);
                param.Add("taetigkeitType", taetigkeitType);

                IList<Massnahme> massnahmen = iBatisMappingService.Mapper.QueryForList<Massnahme>("getAllMassnahmen", param);

                foreach (var c in massnahmen)
                {
                    // Every loaded Massnahme is pointed back at the kontrolle passed in.
                    c.Taetigkeit = kontrolle;

                    // KontrollPunkte are replaced only for LM, FM and TAM kontrollen, and each
                    // uses its own link table and column names; other types keep the points as
                    // loaded.
                    if (kontrolle is LmKontrolle)
                    {
                        c.KontrollPunkte =
                         new List<KontrollPunktBase>(
                             this.domainTypeHelper.FindAllAssociationsForBaseDomainObject<KontrollPunktBase>(c,
                                 "LMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID", "LMK_KONTROLLPUNKTE_ID",
                                 id => this.FindKontrollPunkt(id, kontrolle)));
                    }
                    else if (kontrolle is FmKontrolle)
                    {
                         c.KontrollPunkte =
                         new List<KontrollPunktBase>(
                             this.domainTypeHelper.FindAllAssociationsForBaseDomainObject<KontrollPunktBase>(c,
                                 "FMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID", "FMK_KONTROLLPUNKTE_ID",
                                 id => this.FindKontrollPunkt(id, kontrolle)));
                    }
                    else if (kontrolle is TamKontrolle)
                    {
                         c.KontrollPunkte =
                         new List<KontrollPunktBase>(
                             this.domainTypeHelper.FindAllAssociationsForBaseDomainObject<KontrollPunktBase>(c,
                                 "TAMK_CHECKLISTENTRY_MASSNAHMEN", "MASSNAHMEN_ID", "TAMK_CHECKLISTENTRY_ID",
                                 id => this.FindKontrollPunkt(id, kontrolle)));
                    }
                }


                return massnahmen;
            }
            return null;
        }


        /// <summary>
        /// The helper finds MASSNAHMEN rows whose TAETIGKEIT_ID is the activity's id and hands each
        /// ID to Delete, so the link rows go too; the helper's count is returned.
        /// </summary>
        public int DeleteAllByTaetigkeit(TaetigkeitBase taetigkeitBase)
        {
            int count = domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(taetigkeitBase, "MASSNAHMEN", "TAETIGKEIT_ID", "ID",
                delegate(string i)
                {
                    // The stub Massnahme carries only an Id, with no Taetigkeit, which is why
                    // Delete clears all three link tables.
                    Delete(new Massnahme { Id = i });
                    return;

                });


            return count;
        }
        
        public Massnahme FindById(string id, MemberLoadOptions<Massnahme> memberLoadOptions = null)
        {
            throw new NotImplementedException();
        }

        public void Store(Massnahme massnahme)
        {
            // A null id makes Exists return false, so the insert path is taken.
            if (Exists(massnahme.Id))
            {
                // An update stamps UpdatedOn with local time before writing.
                massnahme.UpdatedOn = DateTime.Now;

                iBatisMappingService.Mapper.Update("updateMassnahme", new Dictionary<string, object>
                {
                    {"massnahme", massnahme},
                    {"taetigkeitType", IBatis.TypeHandlers.TaetigkeitTypeHandlerCallback.ConvertToTaetigkeitTypeId(massnahme.Taetigkeit)}
                });
            }
            else
            {

                // New ids and dates are generated only when Id is empty; a caller-set id that is
                // not yet stored is inserted as given.
                if (string.IsNullOrEmpty(massnahme.Id))
                {
                    domainTypeHelper.InitializeIdAndDates(massnahme);
                }

                iBatisMappingService.Mapper.Insert("insertMassnahme", new Dictionary<string, object>
                {
                    {"massnahme", massnahme},
                    {"taetigkeitType", IBatis.TypeHandlers.TaetigkeitTypeHandlerCallback.ConvertToTaetigkeitTypeId(massnahme.Taetigkeit)}
                });
            }

            // Point links are written only when both Taetigkeit and KontrollPunkte are set, in the
            // table that matches the activity type.
            if (massnahme.Taetigkeit != null && massnahme.KontrollPunkte != null)
            {
                if (massnahme.Taetigkeit is LmKontrolle)
                {
                    domainTypeHelper.CreateMultipleDomainObjectAssociations(massnahme, new List<DomainType>(massnahme.KontrollPunkte),
                        "LMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID", "LMK_KONTROLLPUNKTE_ID", true);
                }
                else if (massnahme.Taetigkeit is FmKontrolle)
                {
                    domainTypeHelper.CreateMultipleDomainObjectAssociations(massnahme, new List<DomainType>(massnahme.KontrollPunkte),
                        "FMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID", "FMK_KONTROLLPUNKTE_ID", true);
                }
                else if (massnahme.Taetigkeit is TamKontrolle)
                {
                    domainTypeHelper.CreateMultipleDomainObjectAssociations(massnahme, new List<DomainType>(massnahme.KontrollPunkte),
                        "TAMK_CHECKLISTENTRY_MASSNAHMEN", "MASSNAHMEN_ID", "TAMK_CHECKLISTENTRY_ID", true);
                }
            }
        }

        public void Delete(Massnahme massnahme)
        {
            // All three link tables are cleared, because the Massnahme may not say which kind of
            // kontrolle owns it.
            domainTypeHelper.DeleteAllAssociationsForDomainObject(massnahme, "LMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(massnahme, "FMK_KONTROLLPUNKTE_MASSNAHMEN", "MASSNAHMEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(massnahme, "TAMK_CHECKLISTENTRY_MASSNAHMEN", "MASSNAHMEN_ID");

            iBatisMappingService.Mapper.Delete("deleteMassnahme", massnahme);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null state deletes every Massnahme of the Betrieb; otherwise only those in exactly
        /// that state are deleted.
        /// </summary>
        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            IList<Massnahme> l = ListByBetrieb(betrieb);
            foreach (Massnahme massnahme in l)
            {
                if (state != null && massnahme.State != state)
                    continue;

                Delete(massnahme);
            }
        }

        public IList<Massnahme> ListAll()
        {
            throw new NotImplementedException();
        }

        public IList<Massnahme> ListByState(MutableState state)
        {
            throw new NotImplementedException();
        }

        public IList<Massnahme> ListByState(MutableState[] states)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// findMassnahme returns a row count; any count above zero means the id is stored.
        /// </summary>
        private bool Exists(string id)
        {
            if (id == null)
                return false;

            IDictionary<string, object> param = new Dictionary<string, object>();
            param.Add("massnahmeId", id);

            int count = iBatisMappingService.Mapper.QueryForObject<int>("findMassnahme", param);

            return count > 0;
        }

        public void SetState(Massnahme obj, MutableState state, string stateText = null)
        {
            // Writes the state to the MASSNAHMEN table; unlike LmKontrolle, no history entry is
            // made here.
            domainTypeHelper.SetTransferableState("MASSNAHMEN", obj, state, stateText);
        }

        public IList<Massnahme> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            // Keeps only Massnahmen whose state is in Transferable's valid set for Betrieb
            // details, sorted newest Datum first.
            return ListByBetrieb(betrieb).Where(m => Transferable.GetValidStatesForBetriebsDetails().Any(s => s == m.State))
                .OrderByDescending(m => m.Datum).Select(m => m).ToList();
        }
    }
}
