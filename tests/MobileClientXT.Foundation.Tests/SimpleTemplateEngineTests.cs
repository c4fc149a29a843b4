/*
 * Checks SimpleTemplateEngine in three placeholder modes. FileName fills a template from a given
 * file name. The standard mode reads properties of an object. Mask escapes the inserted value.
 */
using System;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    public class SimpleTemplateEngineTests
    {
        [Fact]
        public void FileNameTemplateFillsDatumAndDateinameAndKeepsTheExtension()
        {
            // So benennt 003 SelectFilesController eine hinzugefügte Datei nach FilenameTemplate um.
            var engine = new SimpleTemplateEngine("<Datum:yyyyMMdd>_<Dateiname>", PlaceholderType.FileName);

            // In <Datum:yyyyMMdd> the text after the colon is the date format, here giving eight
            // digits for today.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd") + "_scan.pdf", engine.ProcessTemplate("scan.pdf"));
            // Ohne Vorlage bleibt der Dateiname erhalten.
            Assert.Equal("scan.pdf", new SimpleTemplateEngine(null, PlaceholderType.FileName).ProcessTemplate("scan.pdf"));
        }

        [Fact]
        public void StandardTemplateResolvesNestedPropertiesFormatsAndEmptiesUnknownOnes()
        {
            var betrieb = new { Name = "Meier", Adresse = new { Ort = "Kiel" }, Datum = new DateTime(2020, 2, 1) };
            // {Fehlt} names no property, so it becomes empty text. A dotted name walks into the
            // nested object, and the text after ':' formats the date.
            var engine = new SimpleTemplateEngine("{Name} - {Adresse.Ort} ({Datum:dd.MM.yyyy}){Fehlt}");

            Assert.Equal("Meier - Kiel (01.02.2020)", engine.ProcessTemplate(betrieb));
        }

        [Fact]
        public void MaskTemplateEscapesMaskCharactersOfTheValue()
        {
            var engine = new SimpleTemplateEngine("%%{Nummer}%%-0000", PlaceholderType.Mask);

            // Of the value, L, A and '.' get a backslash, while the digit 1 does not. The
            // template's own -0000 stays as it is, and the %% markers around the placeholder don't
            // appear in the output.
            Assert.Equal(@"\L\A\.1-0000", engine.ProcessTemplate(new { Nummer = "LA.1" }));
        }
    }
}
