// Part of the small working replacement for iBATIS.NET, written for this project:
// a statement of a SQL map and the result maps that turn its rows into objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IBatisNet.DataMapper.TypeHandlers;
using IBatisNet.DataMapper.Utilities;

namespace IBatisNet.DataMapper.MappedStatements
{
    internal class ResultProperty
    {
        public string Property;
        public Type PropertyType;
        public string Column;
        public int ColumnIndex = -1;
        public string NullValue;
        public ITypeHandlerCallback Handler;
    }

    internal class ResultMap
    {
        public string Id;
        public Type Class;
        public readonly List<ResultProperty> Properties = new List<ResultProperty>();
    }

    internal class MappedStatement
    {
        public string Id;
        public string Kind;
        public Type ResultClass;
        public ResultMap ResultMap;
        public readonly List<SqlNode> Nodes = new List<SqlNode>();
        public TypeHandlerRegistry Handlers;

        /// <summary>The SQL for the parameter object, with its command parameters.</summary>
        public string Render(RenderContext context)
        {
            return TagNode.RenderChildren(context, Nodes, false).Trim();
        }

        /// <summary>
        /// Maps the current row. With a resultMap: its result elements. With a simple resultClass (string, int, DateTime...):
        /// the first column. With a dictionary class (Hashtable): all columns by name. Otherwise every column whose name
        /// (or quoted alias such as "Betrieb.Id") matches a property, ignoring case.
        /// </summary>
        public object MapRow(IDataReader reader, Type requested, Dictionary<string, int> columns)
        {
            if (ResultMap != null)
            {
                object result = Activator.CreateInstance(ResultMap.Class, true);
                foreach (ResultProperty property in ResultMap.Properties)
                {
                    int ordinal = property.ColumnIndex >= 0 ? property.ColumnIndex : Ordinal(columns, property.Column);
                    ObjectProbe.SetValue(result, property.Property, ReadValue(reader, ordinal, property.PropertyType, property.Handler, property.NullValue));
                }
                return result;
            }
            Type type = ResultClass ?? requested;
            if (ValueConverter.IsSimple(type))
                return ReadValue(reader, 0, type, Handlers.Find(type), null);
            object target = Activator.CreateInstance(type, true);
            var dictionary = target as IDictionary;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string column = reader.GetName(i);
                if (dictionary != null)
                {
                    dictionary[column] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    continue;
                }
                Type propertyType = ObjectProbe.GetMemberType(type, column);
                if (propertyType != null)
                    ObjectProbe.SetValue(target, column, ReadValue(reader, i, propertyType, Handlers.Find(propertyType), null));
            }
            return target;
        }

        private object ReadValue(IDataReader reader, int ordinal, Type propertyType, ITypeHandlerCallback handler, string nullValue)
        {
            if (reader.IsDBNull(ordinal))
            {
                if (nullValue != null)
                    return handler != null ? handler.ValueOf(nullValue) : ValueConverter.ConvertTo(nullValue, propertyType);
                return handler != null ? handler.NullValue : null;
            }
            if (handler != null)
                return handler.GetResult(new ResultGetter(reader, ordinal));
            return reader.GetValue(ordinal);
        }

        /// <summary>Column name to ordinal, ignoring case; the first of equal names wins.</summary>
        public static Dictionary<string, int> Columns(IDataReader reader)
        {
            var columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = reader.FieldCount - 1; i >= 0; i--)
                columns[reader.GetName(i)] = i;
            return columns;
        }

        private int Ordinal(Dictionary<string, int> columns, string column)
        {
            int ordinal;
            if (columns.TryGetValue(column, out ordinal))
                return ordinal;
            throw new DataMapperException("Statement '" + Id + "': result map '" + ResultMap.Id + "' needs column " + column + ", which the query does not return.");
        }
    }
}
