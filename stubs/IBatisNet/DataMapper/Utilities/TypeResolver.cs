// Part of the small working replacement for iBATIS.NET, written for this project:
// resolves type names and aliases of the SQL maps (typeAlias, built-in aliases, "Namespace.Type, Assembly").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IBatisNet.DataMapper.Utilities
{
    internal class TypeResolver
    {
        private static readonly Dictionary<string, Type> BuiltIn = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "string", typeof(string) }, { "int", typeof(int) }, { "integer", typeof(int) }, { "int32", typeof(int) },
            { "long", typeof(long) }, { "int64", typeof(long) }, { "short", typeof(short) }, { "int16", typeof(short) },
            { "bool", typeof(bool) }, { "boolean", typeof(bool) }, { "byte", typeof(byte) }, { "char", typeof(char) },
            { "datetime", typeof(DateTime) }, { "date", typeof(DateTime) }, { "decimal", typeof(decimal) },
            { "double", typeof(double) }, { "float", typeof(float) }, { "single", typeof(float) }, { "guid", typeof(Guid) },
            { "object", typeof(object) }, { "hashtable", typeof(Hashtable) }, { "map", typeof(Hashtable) },
            { "hashmap", typeof(Hashtable) }, { "list", typeof(ArrayList) }, { "arraylist", typeof(ArrayList) },
            { "byte[]", typeof(byte[]) },
        };

        private readonly Dictionary<string, Type> aliases = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public void AddAlias(string alias, string typeName)
        {
            aliases[alias] = Resolve(typeName);
        }

        public Type Resolve(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            name = name.Trim();
            Type type;
            if (aliases.TryGetValue(name, out type) || BuiltIn.TryGetValue(name, out type))
                return type;
            type = Type.GetType(name, false) ?? Type.GetType("System." + name, false);
            if (type != null)
                return type;
            int comma = name.IndexOf(',');
            if (comma > 0)
            {
                string assemblyName = name.Substring(comma + 1).Trim();
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                                    ?? Assembly.Load(assemblyName);
                type = assembly.GetType(name.Substring(0, comma).Trim(), false);
            }
            else
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
            }
            if (type == null)
                throw new DataMapperException("Type '" + name + "' not found (neither an alias nor a loadable type).");
            return type;
        }
    }
}
