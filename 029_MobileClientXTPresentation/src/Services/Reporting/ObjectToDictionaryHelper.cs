namespace MobileClientXT.Presentation.Services.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    ///   Turns the public properties of an object (e.g. the result of a dynamic LINQ projection) into a dictionary.
    /// </summary>
    internal static class ObjectToDictionaryHelper
    {
        /// <summary>
        ///   Property name -> value of every readable public property of <paramref name="source" />.
        /// </summary>
        /// <param name="source">The object</param>
        /// <param name="convertValues">true: values of another type are converted to <typeparamref name="T" />
        ///   (null stays default); false: only values that already are a <typeparamref name="T" /> are taken</param>
        public static IDictionary<string, T> ToDictionary<T>(object source, bool convertValues)
        {
            var dictionary = new Dictionary<string, T>();
            if (source == null)
            {
                return dictionary;
            }

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(source))
            {
                var value = property.GetValue(source);
                if (value is T)
                {
                    dictionary.Add(property.Name, (T)value);
                }
                else if (convertValues)
                {
                    dictionary.Add(property.Name, value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T)));
                }
            }

            return dictionary;
        }
    }
}
