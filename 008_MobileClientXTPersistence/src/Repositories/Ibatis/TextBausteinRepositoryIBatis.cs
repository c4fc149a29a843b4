/*
 * Stores text blocks through named mapper statements. Every read goes through the single statement
 * "getTextbausteine", and the lookups differ only in which parameter keys they pass: deleted and
 * sort order, state, id or external id. Store decides between insert and update by whether Id is
 * empty, and SetState delegates the state column to DomainTypeHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(ITextBausteinRepository))]
    public class TextBausteinRepositoryIBatis : ITextBausteinRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region dependency injection

        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;

        [ImportingConstructor]
        public TextBausteinRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, DomainTypeHelper domainTypeHelper, IGuidService guidService)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.guidService = guidService;
        }

        #endregion

        #region IBasicRepository<TextBaustein> implementation

        public IList<TextBaustein> ListAll()
        {
            // Lists only rows whose deleted flag is 0, ordered by NAME and then by POS.
            var parameter = new Dictionary<string, object>();
            parameter.Add("deleted", 0);
            parameter.Add("orderFields", new List<string>() {"NAME", "POS"});

            return iBatisMappingService.Mapper.QueryForList<TextBaustein>("getTextbausteine", parameter);
        }
        #endregion

        #region ITextBausteinRepository implementation

        public IList<TextBaustein> ListByState(MutableState state)
        {
            var parameter = new Dictionary<string, object> { { "state", state } };
            return iBatisMappingService.Mapper.QueryForList<TextBaustein>("getTextbausteine", parameter);
        }
        public IList<TextBaustein> ListByState(MutableState[] states)
        {
            // Runs one query per state and appends the results. An empty array yields an empty
            // list, and a state given twice returns its blocks twice.
            var result = new List<TextBaustein>();
            foreach (var mutableState in states)
            {
                result.AddRange(ListByState(mutableState));   
            }
            return result;
        }

        public TextBaustein FindById(string id, MemberLoadOptions<TextBaustein> memberLoadOptions = null)
        {
            // Only null short-circuits to null. An empty string is still sent to the query as the
            // "id" parameter.
            if (id != null)
            {
                var parameter = new Dictionary<string, object>();
                parameter.Add("id", id);
                return iBatisMappingService.Mapper.QueryForObject<TextBaustein>("getTextbausteine", parameter);
            }
            
            return null;
        }


        /// <summary>
        /// Looks a block up by the identifier it carries from outside, under the "externalId"
        /// parameter key instead of "id".
        /// </summary>
        public TextBaustein FindByExternalId(string id)
        {
            if (id != null)
            {
                var parameter = new Dictionary<string, object>();
                parameter.Add("externalId", id);
                return iBatisMappingService.Mapper.QueryForObject<TextBaustein>("getTextbausteine", parameter);
            }
            
            return null;
        }

        public void Store(TextBaustein textBaustein)
        {
            if (String.IsNullOrEmpty(textBaustein.Id))
            {
                // A new block reuses its ExternalId as its own Id when one is present, and gets a
                // generated GUID only otherwise. Storing an imported block therefore makes its Id
                // equal its ExternalId.
                textBaustein.Id = textBaustein.ExternalId ?? guidService.GenerateNormalizedGuid();
                textBaustein.CreatedOn = DateTime.Now;
                textBaustein.UpdatedOn = DateTime.Now;

                // Insert and update wrap the block under the key "textbaustein", whereas Delete
                // passes the block object itself as the parameter.
                iBatisMappingService.Mapper.Insert("insertTextbaustein", new Dictionary<string, object> { { "textbaustein", textBaustein } });
            }
            else
            {
                textBaustein.UpdatedOn = DateTime.Now;
                iBatisMappingService.Mapper.Update("updateTextbaustein", new Dictionary<string, object> { { "textbaustein", textBaustein } });
            }
        }

        public void Delete(TextBaustein textBaustein)
        {
            iBatisMappingService.Mapper.Delete("deleteTextbaustein", textBaustein);
        }

        public void DeleteAll()
        {
            // Passes no parameter at all, so whatever rows are removed depends solely on the
            // "deleteAllTextbausteine" statement.
            iBatisMappingService.Mapper.Delete("deleteAllTextbausteine", null);
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            throw new NotSupportedException();
        }

        public void SetState(TextBaustein obj, MutableState state, string stateText = null)
        {
            domainTypeHelper.SetTransferableState("TEXTBAUSTEINE", obj, state, stateText);
        }
        #endregion
    }
}
