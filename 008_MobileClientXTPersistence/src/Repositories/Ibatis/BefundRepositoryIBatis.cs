/*
 * Stores, lists and deletes Befund records through iBATIS.NET mapped statements; the class is
 * exported to MEF as IBefundRepository. Befunde are looked up by a Taetigkeit id together with a
 * TaetigkeitType. DeleteByTaetigkeit lists them with these keys and deletes each one through
 * Delete. Store only inserts Befunde that have no Id yet.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.IBatis.TypeHandlers;
using MobileClientXT.Persistence.Services;
using IBatisNet.DataMapper;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
	[Export(typeof(IBefundRepository))]
    public class BefundRepositoryIBatis : IBefundRepository
	{
		private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly DomainTypeHelper domainTypeHelper;

		[ImportingConstructor]
        public BefundRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, DomainTypeHelper domainTypeHelper)
		{
			this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
		}
        public IList<Befund> ListByTaetigkeit(TaetigkeitBase taetigkeitBase, TaetigkeitType tt)
        {
            // Without a Taetigkeit or its Id, no query runs and null is returned rather than an
            // empty list; DeleteByTaetigkeit checks for this null.
            if (taetigkeitBase != null && taetigkeitBase.Id != null)
            {
                var dict = new Dictionary<string, object>();
                dict.Add("taetigkeitId", taetigkeitBase.Id);
                dict.Add("taetigkeitType", tt);
                return iBatisMappingService.Mapper.QueryForList<Befund>("ListBefunde", dict);
            }

            return null;
        }

        public void DeleteByTaetigkeit(TaetigkeitBase taetigkeitBase, TaetigkeitType tt)
        {
            var befundList = ListByTaetigkeit(taetigkeitBase, tt);
            if (befundList == null)
            {
                return;
            }
            foreach (var befund in befundList)
            {
               Delete(befund);
            }
        }

        public void Store(Befund befund)
        {
            // An empty Id means the Befund is new. DomainTypeHelper prepares it before the insert
            // runs.
            if (string.IsNullOrEmpty(befund.Id))
            {
                domainTypeHelper.InitializeIdAndDates(befund);
                // InsertBefund receives the Befund and a type id that
                // TaetigkeitTypeHandlerCallback derives from the Befund's Taetigkeit.
                var dict = new Dictionary<string, object>()
                {
                    {"befund", befund},
					{"taetigkeitType", TaetigkeitTypeHandlerCallback.ConvertToTaetigkeitTypeId(befund.Taetigkeit) }
                };
                iBatisMappingService.Mapper.Insert("InsertBefund", dict);
            }
            else
            {
                throw new System.NotImplementedException();
            }
        }

        public void Delete(Befund befund)
        {
            // A null Befund, or one with no Id, is ignored without an error.
            if (befund != null && !string.IsNullOrEmpty(befund.Id))
            {
                iBatisMappingService.Mapper.Delete("DeleteBefund", befund);
            }
        }
	}
}
