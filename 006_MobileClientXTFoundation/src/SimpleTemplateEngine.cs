using System;
using System.Text.RegularExpressions;
using NLog;
using System.IO;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Processes a given template and replaces placeholders 
    /// The general placeholder format is {PROPERTY_NAME:format}
    /// </summary>
    public class SimpleTemplateEngine
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public string Opener { get; private set;}

        public string Closer { get; private set; }

        private string template;

        private readonly PlaceholderType placeholder;

        public SimpleTemplateEngine(string template)
        {
            this.template = template;
            placeholder = PlaceholderType.Standard;
            SetPlaceholder();
        }

        public SimpleTemplateEngine(string template, PlaceholderType placeholder)
        {
            this.template = template;
            this.placeholder = placeholder;
            SetPlaceholder();
        }

        /// <summary>
        /// Null delimiters fall back to braces.
        /// </summary>
        public SimpleTemplateEngine(string template, string opener, string closer)
        {
            this.template = template;
            placeholder = PlaceholderType.Standard;
            this.Opener = opener ?? "{";
            this.Closer = closer ?? "}";
        }
        
        private void SetPlaceholder()
        {
            switch (placeholder)
            {
                case PlaceholderType.FileName:
                    Opener = "<";
                    Closer = ">";

                    //Use the file name placeholder when no template is given
                    if (string.IsNullOrEmpty(template))
                        template = Opener + "Dateiname" + Closer;
                    break;
                case PlaceholderType.Mask:
                    Opener = "%%{";
                    Closer = "}%%";
                    break;

                default:
                    Opener = "{";
                    Closer = "}";
                    break;
            }
        }

        /// <summary>
        /// Replaces all existing placeholders with the string representation of the provided value/object
        /// </summary>
        /// <param name="baseObject">The base object to replace placeholders from (string or anonymous object)</param>
        /// <returns></returns>
        public string ProcessTemplate(object baseObject)
        {

            if (template == null)
                return null;
            
            string processedItem = template;

            // Opener and Closer go into the pattern as literal text. The lazy .*? takes the shortest
            // span, so "{A}{B}" gives two matches.
            MatchCollection matches = Regex.Matches(template, Regex.Escape(Opener) + ".*?" + Regex.Escape(Closer));

            foreach (Match match in matches)
            {
                string formatString = null;
                try
                {
                    // e.g. {PROPERTY_NAME:format}
                    string propName = match.Value.Split(new string[] { Opener, Closer }, StringSplitOptions.None)[1]; // PROPERTY_NAME:format

                    string[] placeholderParts = propName.Split(new char[] { ':' });
                    // The name is split only for exactly one colon. "{A:b:c}" keeps the whole text
                    // as the name and uses no format.
                    if (placeholderParts.Length == 2)
                    {
                        propName = placeholderParts[0];
                        formatString = placeholderParts[1];
                    }

                    // A null value replaces the placeholder with an empty string.
                    string resolvedValue = "";

                    object valueObj;

                    if (placeholder == PlaceholderType.FileName)
                    {
                        valueObj = GetDeclaredTemplateValues(baseObject as string, propName);
                    }
                    else
                    {
                        valueObj = CommonUtils.GetNestedPropertyValue(baseObject, propName, '.');
                    }

                    if (valueObj != null)
                        resolvedValue = !string.IsNullOrEmpty(formatString)
                            ? string.Format("{0:" + formatString + "}", valueObj)
                            : valueObj.ToString();

                    if (placeholder == PlaceholderType.Mask)
                    {
                        resolvedValue = CommonUtils.ConvertMaskCharacters(resolvedValue);
                    }
                        
                    // Replaces every occurrence of this placeholder text, so repeated placeholders
                    // resolve in one pass.
                    processedItem = processedItem.Replace(match.Value, resolvedValue);
                }
                catch (FormatException fe)
                {
                    logger.Error(@"Cannot format Property " + match.Value + " -> " + formatString + " (20180227105213)", fe);
                }
                catch(Exception ex)
                {
                    logger.Error(@"Cannot resolve Property " + match.Value + " (20180227105213)", ex);
                }
            }

            if (placeholder == PlaceholderType.FileName)
            {
                // A null baseObject throws here. Template "<Dateiname>_copy" with "scan.pdf" gives
                // "scan_copy.pdf".
                processedItem += Path.GetExtension(baseObject.ToString());
                processedItem = CommonUtils.EnsureSafeFileName(processedItem, false);   
            }

            return processedItem;
        }

        /// <summary>
        /// Returns a custom value of a set of declared placeholder values
        /// </summary>
        /// <param name="propName">The name of the declared placeholder value</param>
        /// <returns>A declared placeholder value, the base object when the property name is unknown or <code>null</code> when the base object is empty</returns>
        private object GetDeclaredTemplateValues(string baseObject, string propName)
        {
            // Empty input makes every placeholder resolve to an empty string.
            if (string.IsNullOrEmpty(baseObject))
                return null;

            switch (propName)
            {
                case "Datum":
                    return DateTime.Now;
                case "Dateiname":
                    return Path.GetFileNameWithoutExtension(baseObject);
                // Unknown names yield the whole input, extension included.
                default:
                    return baseObject;
            }
        }
    }
}
