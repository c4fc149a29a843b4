// Part of the small working replacement for iBATIS.NET, written for this project:
// reads and writes property paths such as "massnahme.Taetigkeit.Id" or "searchItems[2].Item1" on parameter and
// result objects (dictionary keys, public properties and fields, list indexes).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace IBatisNet.DataMapper.Utilities
{
    internal static class ObjectProbe
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Value at the path. A simple parameter (string, number, date, enum) is itself the value of every path.
        /// A missing dictionary key or a null on the way gives null; a missing property throws.
        /// </summary>
        public static object GetValue(object root, string path)
        {
            object value;
            TryGetValue(root, path, true, out value);
            return value;
        }

        /// <summary>isPropertyAvailable: the dictionary holds the key, or the object has the property.</summary>
        public static bool IsAvailable(object root, string path)
        {
            object value;
            return TryGetValue(root, path, false, out value);
        }

        private static bool TryGetValue(object root, string path, bool throwIfMissing, out object value)
        {
            value = root;
            if (root == null)
                return false;
            if (ValueConverter.IsSimple(root.GetType()))
                return true;
            foreach (string part in path.Split('.'))
            {
                string name;
                int[] indexes = SplitIndexes(part, out name);
                if (name.Length > 0)
                {
                    if (value == null)
                        return false;
                    var dictionary = value as IDictionary;
                    if (dictionary != null)
                    {
                        if (!dictionary.Contains(name))
                        {
                            value = null;
                            return false;
                        }
                        value = dictionary[name];
                    }
                    else
                    {
                        MemberInfo member = FindMember(value.GetType(), name);
                        if (member == null)
                        {
                            if (throwIfMissing)
                                throw new DataMapperException("Type " + value.GetType().FullName + " has no property '" + name + "' (path '" + path + "').");
                            value = null;
                            return false;
                        }
                        value = member is PropertyInfo ? ((PropertyInfo)member).GetValue(value, null) : ((FieldInfo)member).GetValue(value);
                    }
                }
                foreach (int index in indexes)
                {
                    if (value == null)
                        return false;
                    value = ElementAt(value, index);
                }
            }
            return true;
        }

        /// <summary>Sets the value at the path; creates null objects on the way, for a null value too (as iBATIS does).</summary>
        public static void SetValue(object root, string path, object value)
        {
            string[] parts = path.Split('.');
            object target = root;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                MemberInfo member = RequireMember(target.GetType(), parts[i], path);
                object next = GetMember(member, target);
                if (next == null)
                {
                    next = Activator.CreateInstance(MemberType(member));
                    SetMember(member, target, next);
                }
                target = next;
            }
            MemberInfo last = RequireMember(target.GetType(), parts[parts.Length - 1], path);
            Type type = MemberType(last);
            if (value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                return;
            SetMember(last, target, ValueConverter.ConvertTo(value, type));
        }

        /// <summary>Type of the member at the path, or null if the path does not exist.</summary>
        public static Type GetMemberType(Type type, string path)
        {
            foreach (string part in path.Split('.'))
            {
                MemberInfo member = FindMember(type, part);
                if (member == null)
                    return null;
                type = MemberType(member);
            }
            return type;
        }

        private static MemberInfo RequireMember(Type type, string name, string path)
        {
            MemberInfo member = FindMember(type, name);
            if (member == null)
                throw new DataMapperException("Type " + type.FullName + " has no property '" + name + "' (path '" + path + "').");
            return member;
        }

        private static readonly ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo> Members = new ConcurrentDictionary<KeyValuePair<Type, string>, MemberInfo>();

        private static MemberInfo FindMember(Type type, string name)
        {
            return Members.GetOrAdd(new KeyValuePair<Type, string>(type, name), key => LookupMember(key.Key, key.Value));
        }

        private static MemberInfo LookupMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
                FieldInfo field = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            PropertyInfo ignoreCase = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return ignoreCase != null && ignoreCase.GetIndexParameters().Length == 0 ? ignoreCase : null;
        }

        private static Type MemberType(MemberInfo member)
        {
            return member is PropertyInfo ? ((PropertyInfo)member).PropertyType : ((FieldInfo)member).FieldType;
        }

        private static object GetMember(MemberInfo member, object target)
        {
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        private static void SetMember(MemberInfo member, object target, object value)
        {
            var property = member as PropertyInfo;
            if (property == null)
            {
                ((FieldInfo)member).SetValue(target, value);
                return;
            }
            MethodInfo setter = property.GetSetMethod(true) ?? property.DeclaringType.GetProperty(property.Name, Flags).GetSetMethod(true);
            if (setter == null)
                throw new DataMapperException("Property " + property.DeclaringType.FullName + "." + property.Name + " has no setter.");
            setter.Invoke(target, new[] { value });
        }

        private static int[] SplitIndexes(string part, out string name)
        {
            int bracket = part.IndexOf('[');
            if (bracket < 0)
            {
                name = part;
                return new int[0];
            }
            name = part.Substring(0, bracket);
            string[] pieces = part.Substring(bracket + 1).TrimEnd(']').Split(new[] { "][" }, StringSplitOptions.None);
            return Array.ConvertAll(pieces, p => int.Parse(p));
        }

        private static object ElementAt(object value, int index)
        {
            var list = value as IList;
            if (list != null)
                return list[index];
            int i = 0;
            foreach (object item in (IEnumerable)value)
            {
                if (i++ == index)
                    return item;
            }
            throw new IndexOutOfRangeException("Index " + index + " is outside the collection.");
        }
    }
}
