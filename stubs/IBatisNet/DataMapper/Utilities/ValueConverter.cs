// Part of the small working replacement for iBATIS.NET, written for this project:
// converts database and parameter values between the types of the reader, the properties and the parameters.
using System;
using System.Collections;
using System.Globalization;

namespace IBatisNet.DataMapper.Utilities
{
    internal static class ValueConverter
    {
        /// <summary>Value types, strings, dates and enums: a parameter of such a type is itself the value of any #name#.</summary>
        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal)
                   || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }

        /// <summary>Converts a value to the target type; null and DBNull give null.</summary>
        public static object ConvertTo(object value, Type target)
        {
            if (value == null || value is DBNull)
                return null;
            if (target == null || target == typeof(object) || target.IsInstanceOfType(value))
                return value;
            target = Nullable.GetUnderlyingType(target) ?? target;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
            {
                var text = value as string;
                if (text != null)
                {
                    long number;
                    return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                        ? Enum.ToObject(target, number)
                        : Enum.Parse(target, text, true);
                }
                return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool) && value is string)
            {
                var text = ((string)value).Trim();
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (target == typeof(Guid))
                return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            if (target == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>Value for a command parameter: enums as their number, null as DBNull.</summary>
        public static object ToParameterValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>isEmpty: null, "", or a collection without items.</summary>
        public static bool IsEmpty(object value)
        {
            if (value == null)
                return true;
            var text = value as string;
            if (text != null)
                return text.Length == 0;
            var collection = value as ICollection;
            if (collection != null)
                return collection.Count == 0;
            var enumerable = value as IEnumerable;
            return enumerable != null && !enumerable.GetEnumerator().MoveNext();
        }

        /// <summary>Compares a property value with a compareValue text or another property value; null sorts first.</summary>
        public static int Compare(object value, object other)
        {
            if (value == null || other == null)
                return value == null ? (other == null ? 0 : -1) : 1;
            if (other is string && !(value is string))
                other = ConvertTo(other, value.GetType());
            if (value is Enum || value is bool || IsNumber(value) || IsNumber(other))
                return Convert.ToDecimal(ToNumber(value), CultureInfo.InvariantCulture)
                    .CompareTo(Convert.ToDecimal(ToNumber(other), CultureInfo.InvariantCulture));
            var comparable = value as IComparable;
            if (comparable != null && value.GetType() == other.GetType())
                return comparable.CompareTo(other);
            return string.CompareOrdinal(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(other, CultureInfo.InvariantCulture));
        }

        private static bool IsNumber(object value)
        {
            return value is byte || value is short || value is int || value is long || value is decimal || value is double || value is float
                   || value is sbyte || value is ushort || value is uint || value is ulong;
        }

        private static object ToNumber(object value)
        {
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? 1 : 0;
            return value;
        }
    }
}
