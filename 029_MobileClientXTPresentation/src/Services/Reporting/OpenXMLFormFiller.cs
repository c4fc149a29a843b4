namespace MobileClientXT.Presentation.Services.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    ///   Fills the fields of a Word (docx) stationery with the report data and reads its page margins (Open XML SDK).
    /// </summary>
    internal static class OpenXMLFormFiller
    {
        /// <summary>
        ///   Returns a copy of the docx in which every content control (by tag or title) and every legacy form field
        ///   (by name) whose name is a key of the replacements shows the replacement text.
        /// </summary>
        /// <param name="docx">The docx template</param>
        /// <param name="data">Optional data object; its public properties are added to the replacements</param>
        /// <param name="replaceDictionary">Field name -> text</param>
        /// <returns>The filled docx</returns>
        public static byte[] GetWordReport(byte[] docx, object data, Dictionary<string, string> replaceDictionary)
        {
            var replacements = new Dictionary<string, string>(replaceDictionary ?? new Dictionary<string, string>());
            if (data != null)
            {
                foreach (var entry in ObjectToDictionaryHelper.ToDictionary<string>(data, true))
                {
                    if (!replacements.ContainsKey(entry.Key))
                    {
                        replacements.Add(entry.Key, entry.Value);
                    }
                }
            }

            using (var stream = new MemoryStream())
            {
                stream.Write(docx, 0, docx.Length);
                using (var document = WordprocessingDocument.Open(stream, true))
                {
                    var parts = new List<OpenXmlPartRootElement> { document.MainDocumentPart.Document };
                    parts.AddRange(document.MainDocumentPart.HeaderParts.Select(p => (OpenXmlPartRootElement)p.Header));
                    parts.AddRange(document.MainDocumentPart.FooterParts.Select(p => (OpenXmlPartRootElement)p.Footer));

                    foreach (var root in parts)
                    {
                        FillContentControls(root, replacements);
                        FillFormFields(root, replacements);
                        root.Save();
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        ///   Reads the page margins of the document's (last) section in twips:
        ///   header, footer, top, bottom, left, right (Item1 to Item6).
        /// </summary>
        public static Tuple<float?, float?, float?, float?, float?, float?> GetWordMargins(byte[] docx)
        {
            using (var stream = new MemoryStream(docx))
            using (var document = WordprocessingDocument.Open(stream, false))
            {
                var margin = document.MainDocumentPart.Document.Body.Descendants<SectionProperties>()
                    .Select(s => s.GetFirstChild<PageMargin>())
                    .LastOrDefault(m => m != null);
                if (margin == null)
                {
                    return Tuple.Create<float?, float?, float?, float?, float?, float?>(null, null, null, null, null, null);
                }

                return Tuple.Create(
                    ToFloat(margin.Header?.Value),
                    ToFloat(margin.Footer?.Value),
                    ToFloat(margin.Top?.Value),
                    ToFloat(margin.Bottom?.Value),
                    ToFloat(margin.Left?.Value),
                    ToFloat(margin.Right?.Value));
            }
        }

        private static float? ToFloat(long? twips)
        {
            return twips.HasValue ? (float?)twips.Value : null;
        }

        private static void FillContentControls(OpenXmlElement root, Dictionary<string, string> replacements)
        {
            foreach (var sdt in root.Descendants<SdtElement>().ToList())
            {
                var properties = sdt.SdtProperties;
                var name = properties?.GetFirstChild<Tag>()?.Val?.Value ?? properties?.GetFirstChild<SdtAlias>()?.Val?.Value;
                string value;
                if (name == null || !replacements.TryGetValue(name, out value))
                {
                    continue;
                }

                var texts = sdt.Descendants<Text>().ToList();
                if (texts.Count == 0)
                {
                    continue;
                }

                texts[0].Text = value ?? string.Empty;
                texts[0].Space = SpaceProcessingModeValues.Preserve;
                foreach (var text in texts.Skip(1))
                {
                    text.Text = string.Empty;
                }

                // the placeholder look goes with the placeholder text
                properties.RemoveAllChildren<ShowingPlaceholder>();
            }
        }

        private static void FillFormFields(OpenXmlElement root, Dictionary<string, string> replacements)
        {
            foreach (var fieldData in root.Descendants<FormFieldData>().ToList())
            {
                var name = fieldData.GetFirstChild<FormFieldName>()?.Val?.Value;
                string value;
                if (name == null || !replacements.TryGetValue(name, out value))
                {
                    continue;
                }

                // The field result lies in the runs between the "separate" and the "end" field character.
                var beginRun = fieldData.Ancestors<Run>().FirstOrDefault();
                if (beginRun == null)
                {
                    continue;
                }

                bool inResult = false;
                bool written = false;
                foreach (var run in beginRun.ElementsAfter().OfType<Run>().ToList())
                {
                    var fieldChar = run.GetFirstChild<FieldChar>();
                    if (fieldChar != null && fieldChar.FieldCharType?.Value == FieldCharValues.Separate)
                    {
                        inResult = true;
                        continue;
                    }

                    if (fieldChar != null && fieldChar.FieldCharType?.Value == FieldCharValues.End)
                    {
                        break;
                    }

                    if (!inResult)
                    {
                        continue;
                    }

                    foreach (var text in run.Elements<Text>())
                    {
                        text.Text = written ? string.Empty : (value ?? string.Empty);
                        text.Space = SpaceProcessingModeValues.Preserve;
                        written = true;
                    }
                }
            }
        }
    }
}
