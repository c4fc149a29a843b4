/*
 * Checks that LocTextExtension finds a text given as assembly:dictionary plus key and places
 * FormatSegment1 into it.
 */
using WPFLocalizeExtension.Extensions;
using Xunit;

namespace UiStubs.Tests
{
    public class LocalizeTests
    {
        [Fact]
        public void LocTextExtensionFindsTextByAssemblyDictionaryAndKeyAndFillsSegment()
        {
            // As 003 calls it: new LocTextExtension("MobileClientXT.Applications:Loc.XxxRes", key) { FormatSegment1 = ... }.
            var text = new LocTextExtension("UiStubs.Tests:Loc.StubTexts", "Copyright") { FormatSegment1 = "2024" };

            Assert.Equal("© 2024 Test", text.ResolveValue());
        }
    }
}
