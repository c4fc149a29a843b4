using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Persistence.Repositories;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// Text templates from the server, imported into a new migrated database: a template is matched
    /// by its external id, so a second import updates it, and a template flagged deleted is removed.
    /// </summary>
    public class ImportProcessorTextbausteineTests
    {
        [Fact]
        public void Imported_template_is_updated_by_external_id_and_removed_when_deleted()
        {
            using (var services = new ServicesFixture(true))
            {
                var processor = new ImportProcessorTextbausteine(services.Container);
                var repository = services.Get<ITextBausteinRepository>();

                var first = processor.ImportEntity(new textbausteinXTType { id = "TB-7", name = "Gruss", content = "Guten Tag", position = 1 });
                processor.ImportEntity(new textbausteinXTType { id = "TB-7", name = "Gruss", content = "Sehr geehrte Damen und Herren", position = 1 });

                var stored = repository.FindByExternalId("TB-7");
                Assert.Equal(first.Id, stored.Id);
                Assert.Equal("Sehr geehrte Damen und Herren", stored.Content);

                processor.ImportEntity(new textbausteinXTType { id = "TB-7", deleted = true });
                Assert.Null(repository.FindByExternalId("TB-7"));
            }
        }
    }
}
