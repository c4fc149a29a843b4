using MobileClientXT.Applications.Services;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The texts of Loc/*Res are found under the names the code looks them up with.
    /// </summary>
    public class LocalizationTests
    {
        [Fact]
        public void Texts_are_found_under_the_dictionary_names_the_code_uses()
        {
            Assert.Equal("Exportverzeichnis noch nicht angegeben", new I18N("MobileClientXT.Applications:Loc.SyncJobsRes").Loc("AbstractSync_NoExportDirectory"));
            Assert.Equal(Loc.BaseControllerRes.TAETIGKEIT_STORE_QUESTION, new I18N("MobileClientXT.Applications:Loc.BaseControllerRes").Loc("TAETIGKEIT_STORE_QUESTION"));
        }
    }
}
