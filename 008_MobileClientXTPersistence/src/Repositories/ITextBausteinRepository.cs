/*
 * The TextBaustein repository with state handling, plus lookup by string external id.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface ITextBausteinRepository : IBasicRepository<TextBaustein>, IDomainTypeWithStateRepository<TextBaustein>
    {
        TextBaustein FindByExternalId(string id);
    }
}
