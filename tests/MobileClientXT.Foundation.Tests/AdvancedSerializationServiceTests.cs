/*
 * Checks the file round trip of AdvancedSerializationService and how it reports errors, using a
 * small public class. Each test writes to a fresh temporary file and deletes it in finally. The
 * first test passes a callback that receives the XmlWriter and writes a processing instruction;
 * the file text shows it lands directly before the root element. The second writes a document that
 * is unclosed and has non-numeric text in an int field. It expects the bool overload to return
 * false, leave the object null and hand out the exception.
 */
using System;
using System.IO;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    public class AdvancedSerializationServiceTests
    {
        public class FilterSettings
        {
            public string Suchtext { get; set; }
            public int Anzahl { get; set; }
        }

        [Fact]
        public void SavedFileLoadsBackWithTheInstructionWrittenBeforeTheRoot()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // Wie die Exportjobs in 003: Verarbeitungsanweisung vor dem Wurzelelement.
                AdvancedSerializationService<FilterSettings>.SaveToFile(file, new FilterSettings { Suchtext = "Bäckerei Müller", Anzahl = 3 },
                    writer => writer.WriteProcessingInstruction("unifiedImportRequest", "x=1"));

                FilterSettings loaded;
                Exception ex;
                // The bool overload reports success, and on success the exception stays null.
                Assert.True(AdvancedSerializationService<FilterSettings>.LoadFromFile(file, out loaded, out ex));
                Assert.Null(ex);
                Assert.Equal("Bäckerei Müller", loaded.Suchtext);
                Assert.Equal(3, loaded.Anzahl);
                Assert.Contains("<?unifiedImportRequest x=1?><FilterSettings", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void BrokenFileGivesFalseWithTheExceptionInsteadOfThrowing()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                File.WriteAllText(file, "<FilterSettings><Anzahl>drei</Anzahl>");

                FilterSettings loaded;
                Exception ex;
                Assert.False(AdvancedSerializationService<FilterSettings>.LoadFromFile(file, out loaded, out ex));
                Assert.Null(loaded);
                // The reported error is expected to be an InvalidOperationException, not any other
                // exception type.
                Assert.IsType<InvalidOperationException>(ex);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
