/*
 * Persists accounts through the iBatis mapper, with the account hash acting as the deduplication
 * key. Store first looks the hash up with FindByHash and only inserts when nothing matches, so
 * repeated stores of the same hash yield the row saved first.
 */
using MobileClientXT.Domain;
using IBatisNet.DataMapper;
using MobileClientXT.Persistence.Services;
using System;
using NLog;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    [Export(typeof(IAccountRepository))]
    public class AccountRepositoryIBatis : IAccountRepository
    {
        private readonly DBMappingServiceIBatis iBatisMappingService;

        private readonly IGuidService guidService;

        [ImportingConstructor]
        public AccountRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
        }

        public Account Store(Account account)
        {
            if (account == null)
            {
                return account;
            }

            // A null Hash makes FindByHash return null without querying, so such an account always
            // falls through to a fresh insert.
            var existingAccount = FindByHash(account.Hash);
            if (existingAccount != null)
            {
                // The stored row is returned as is; values on the passed account are not written
                // back.
                return existingAccount;
            }

            // Id and both timestamps are set only on insert, and the same instance is handed back
            // so callers see the generated Id.
            account.Id = guidService.GenerateNormalizedGuid();
            account.CreatedOn = DateTime.Now;
            account.UpdatedOn = DateTime.Now;

            this.iBatisMappingService.Mapper.Insert("insertAccount", account);
            return account;
        }

        public Account FindByHash(String hash)
        {
            if (hash == null)
                return null;

            return this.iBatisMappingService.Mapper.QueryForObject<Account>("getAccountByHash", hash);
        }

        public Account FindById(String id)
        {
            if (id == null)
                return null;

            return this.iBatisMappingService.Mapper.QueryForObject<Account>("getAccountById", id);
        }
    }
}
