// Part of the small working replacement for iBATIS.NET, written for this project:
// a statement of a SQL map and the result maps that turn its rows into objects, with the nested selects they name.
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
        /// <summary>select="statement": the property is what that statement returns for the map {key=COLUMN, ...} of
        /// column="{key=COLUMN, ...}" (Keys).</summary>
        public string Select;
        public List<KeyValuePair<string, string>> Keys;
    }

    /// <summary>A nested select of a mapped row, run once the reader is closed; the property gets its first row.</summary>
    internal class PendingSelect
    {
        public object Target;
        public ResultProperty Property;
        public object Parameter;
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
        public object MapRow(IDataReader reader, Type requested, Dictionary<string, int> columns, List<PendingSelect> selects)
        {
            if (ResultMap != null)
            {
                object result = Activator.CreateInstance(ResultMap.Class, true);
                foreach (ResultProperty property in ResultMap.Properties)
                {
                    if (property.Select != null)
                    {
                        AddSelect(reader, columns, result, property, selects);
                        continue;
                    }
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

        /// <summary>A key that is NULL in every column leaves the property null, and no select runs.</summary>
        private void AddSelect(IDataReader reader, Dictionary<string, int> columns, object result, ResultProperty property, List<PendingSelect> selects)
        {
            var keys = new Hashtable();
            bool hasKey = false;
            foreach (KeyValuePair<string, string> key in property.Keys)
            {
                object value = reader.GetValue(Ordinal(columns, key.Value));
                hasKey |= !(value is DBNull);
                keys[key.Key] = value is DBNull ? null : value;
            }
            if (hasKey)
                selects.Add(new PendingSelect { Target = result, Property = property, Parameter = keys });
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
