/*
 * Generic key/value struct with public setters on both properties, unlike the framework's
 * read-only KeyValuePair, so serializers can fill it. It is marked Serializable and nested in a
 * holder class.
 */
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain.Serializables
{
    public class SerializableKeyValuePair
    {
        [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        [System.Serializable]
        public struct KeyValuePair<TK, TV>
        {
            /// <summary>
            /// Schlüssel
            /// </summary>
            public TK Key { get; set; }

            /// <summary>
            /// Wert
            /// </summary>
            public TV Value { get; set; }
        }
    }
}
