/*
 * Extends the basic ChecklistDefinition repository with lookup by numeric external id and with
 * removal of a Kontrollpunkt from checklists, which returns an int.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain.Checklists;

    public interface IChecklistDefinitionRepository: IBasicRepository<ChecklistDefinition>
    {
        ChecklistDefinition FindByExternalId(long externalId);

        int RemoveKontrollpunktFromChecklists(string kontrollpunktId);
    }
}
