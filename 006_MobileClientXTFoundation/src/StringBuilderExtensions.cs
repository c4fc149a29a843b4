/*
 * Small string helpers: appending on a new line, stripping whitespace, and splitting without
 * keeping empty pieces.
 */
using System;
using System.Linq;
using System.Text;

namespace MobileClientXT.Foundation
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder AppendInNewLine(this StringBuilder stringBuilder, string value)
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException("stringBuilder");
            }

            // Only the first value goes in without a separator, so appending "a" and then "b"
            // gives "a", Environment.NewLine, "b".
            if (stringBuilder.Length == 0)
            {
                stringBuilder.Append(value);
            }
            else
            {
                stringBuilder.Append(Environment.NewLine + value);
            }

            return stringBuilder;
        }


        public static string RemoveWhitespaces(this string str)
        {
            // A null str throws at str.Length. Each char that Char.IsWhiteSpace accepts is
            // dropped.
            StringBuilder sb = new StringBuilder(str.Length);

            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                
                if (!System.Char.IsWhiteSpace(c))
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        public static string[] SplitNoEmptyResults(this string input, char splitchar)
        {
            var splitItems = input.Split(splitchar);
            // Splitting "a,,b," on ',' gives ["a","b"].
            return splitItems.Where(r => !string.IsNullOrEmpty(r)).ToArray();
        }
    }
}
