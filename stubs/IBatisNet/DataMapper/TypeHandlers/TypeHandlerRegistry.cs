// Part of the small working replacement for iBATIS.NET, written for this project:
// the <typeHandlers> of sqlmap.config, looked up by CLR type and optional dbType.
using System;
using System.Collections.Generic;

namespace IBatisNet.DataMapper.TypeHandlers
{
    internal class TypeHandlerRegistry
    {
        private readonly Dictionary<string, ITypeHandlerCallback> handlers = new Dictionary<string, ITypeHandlerCallback>(StringComparer.OrdinalIgnoreCase);

        public void Register(Type type, string dbType, ITypeHandlerCallback handler)
        {
            handlers[Key(type, dbType)] = handler;
        }

        /// <summary>The handler registered for the type and dbType; with no dbType, only one registered without dbType.</summary>
        public ITypeHandlerCallback Find(Type type, string dbType = null)
        {
            if (type == null)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            ITypeHandlerCallback handler;
            if (!string.IsNullOrEmpty(dbType) && handlers.TryGetValue(Key(type, dbType), out handler))
                return handler;
            return handlers.TryGetValue(Key(type, null), out handler) ? handler : null;
        }

        private static string Key(Type type, string dbType)
        {
            return type.FullName + "|" + (dbType ?? "");
        }
    }
}
