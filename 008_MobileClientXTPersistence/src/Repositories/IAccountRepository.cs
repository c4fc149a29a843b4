/*
 * Account storage contract in which Store returns an Account and lookups go by hash or by id.
 */
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using NLog;
using System.ComponentModel.Composition;

namespace MobileClientXT.Persistence.Repositories
{
    public interface IAccountRepository
    {
        Account Store(Account account);

        Account FindByHash(string hash);

        Account FindById(string id);
    }
}
