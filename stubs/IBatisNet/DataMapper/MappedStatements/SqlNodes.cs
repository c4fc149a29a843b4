// Part of the small working replacement for iBATIS.NET, written for this project:
// the SQL text of a statement as a tree of text (with #param# values and $param$ text) and dynamic elements,
// rendered per call into SQL with numbered command parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using IBatisNet.DataMapper.TypeHandlers;
using IBatisNet.DataMapper.Utilities;

namespace IBatisNet.DataMapper.MappedStatements
{
    /// <summary>One #...# value: property path and the optional type, dbType, handler and nullValue.</summary>
    internal class InlineParameter
    {
        public string Property;
        public Type Type;
        public string DbType;
        public ITypeHandlerCallback Handler;
        public string NullValue;
    }

    /// <summary>A command parameter collected while rendering.</summary>
    internal class BoundParameter
    {
        public string Name;
        public object Value;
        public InlineParameter Spec;
    }

    internal class RenderContext
    {
        public object ParameterObject;
        public readonly List<BoundParameter> Parameters = new List<BoundParameter>();
        public readonly List<KeyValuePair<string, int>> Iterations = new List<KeyValuePair<string, int>>();

        /// <summary>Replaces "[]" of the enclosing iterate elements by the current index, e.g. searchItems[].Item1 -> searchItems[0].Item1.</summary>
        public string ResolvePath(string path)
        {
            for (int i = Iterations.Count - 1; i >= 0 && path.Contains("[]"); i--)
            {
                string property = Iterations[i].Key;
                string indexed = "[" + Iterations[i].Value + "]";
                if (path.StartsWith("[]", StringComparison.Ordinal))
                    path = property + indexed + path.Substring(2);
                else if (property.Length > 0 && path.StartsWith(property + "[]", StringComparison.Ordinal))
                    path = property + indexed + path.Substring(property.Length + 2);
            }
            if (path.Contains("[]"))
                throw new DataMapperException("'" + path + "' uses [] outside an iterate element over it.");
            return path;
        }

        public object GetValue(string path)
        {
            return ObjectProbe.GetValue(ParameterObject, ResolvePath(path));
        }
    }

    internal abstract class SqlNode
    {
        public abstract void Render(RenderContext context, StringBuilder sql);
    }

    /// <summary>Static text; #x# becomes a command parameter, $x$ the value's text; ## and $$ give # and $.</summary>
    internal class TextNode : SqlNode
    {
        private static readonly Regex Token = new Regex(@"##|\$\$|#(?<p>[A-Za-z_\[][\w.\[\]]*(?:[,:][^#\r\n]*)?)#|\$(?<s>[A-Za-z_\[][\w.\[\]]*)\$");

        private readonly List<object> parts = new List<object>();

        public TextNode(string text, Func<string, ITypeHandlerCallback> handlerLookup, TypeResolver types)
        {
            int position = 0;
            foreach (Match match in Token.Matches(text))
            {
                parts.Add(text.Substring(position, match.Index - position));
                if (match.Value == "##" || match.Value == "$$")
                    parts.Add(match.Value.Substring(1));
                else if (match.Groups["s"].Success)
                    parts.Add(new Substitution { Property = match.Groups["s"].Value });
                else
                    parts.Add(ParseInline(match.Groups["p"].Value, handlerLookup, types));
                position = match.Index + match.Length;
            }
            parts.Add(text.Substring(position));
        }

        private class Substitution
        {
            public string Property;
        }

        /// <summary>"name,type=..,dbType=..,handler=..,nullValue=.." or "name:dbType:nullValue".</summary>
        private static InlineParameter ParseInline(string text, Func<string, ITypeHandlerCallback> handlerLookup, TypeResolver types)
        {
            var parameter = new InlineParameter();
            if (text.Contains(","))
            {
                string[] items = text.Split(',');
                parameter.Property = items[0].Trim();
                for (int i = 1; i < items.Length; i++)
                {
                    string[] pair = items[i].Split(new[] { '=' }, 2);
                    string key = pair[0].Trim();
                    string value = pair.Length > 1 ? pair[1].Trim() : "";
                    // Only type, dbType, handler or typeHandler, and nullValue are read, and any
                    // other key such as direction is dropped without an error, whereas iBATIS.NET
                    // inline parameters also accept direction.
                    if (key.Equals("type", StringComparison.OrdinalIgnoreCase))
                        parameter.Type = types.Resolve(value);
                    else if (key.Equals("dbType", StringComparison.OrdinalIgnoreCase))
                        parameter.DbType = value;
                    else if (key.Equals("handler", StringComparison.OrdinalIgnoreCase) || key.Equals("typeHandler", StringComparison.OrdinalIgnoreCase))
                        parameter.Handler = handlerLookup(value);
                    else if (key.Equals("nullValue", StringComparison.OrdinalIgnoreCase))
                        parameter.NullValue = value;
                }
            }
            else
            {
                string[] items = text.Split(':');
                parameter.Property = items[0].Trim();
                if (items.Length > 1)
                    parameter.DbType = items[1].Trim();
                if (items.Length > 2)
                    parameter.NullValue = items[2].Trim();
            }
            return parameter;
        }

        public override void Render(RenderContext context, StringBuilder sql)
        {
            foreach (object part in parts)
            {
                var inline = part as InlineParameter;
                var substitution = part as Substitution;
                if (inline != null)
                {
                    string name = "@p" + context.Parameters.Count;
                    context.Parameters.Add(new BoundParameter { Name = name, Value = context.GetValue(inline.Property), Spec = inline });
                    sql.Append(name);
                }
                else if (substitution != null)
                {
                    object value = context.GetValue(substitution.Property);
                    sql.Append(value == null ? "" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    sql.Append((string)part);
                }
            }
        }
    }

    /// <summary>An element with children: dynamic, the is* conditions and iterate. Renders nothing if its condition fails or its body is empty.</summary>
    internal class TagNode : SqlNode
    {
        public string Name;
        public string Prepend;
        public string Property;
        public string CompareValue;
        public string CompareProperty;
        public bool RemoveFirstPrepend;
        public string Open;
        public string Close;
        public string Conjunction;
        public readonly List<SqlNode> Children = new List<SqlNode>();

        public override void Render(RenderContext context, StringBuilder sql)
        {
            sql.Append(RenderBody(context));
        }

        /// <summary>The element's SQL without its prepend, or "" if the condition fails.</summary>
        public string RenderBody(RenderContext context)
        {
            if (Name == "iterate")
                return RenderIterate(context);
            if (!IsTrue(context))
                return "";
            return RenderChildren(context, Children, Name == "dynamic" || RemoveFirstPrepend);
        }

        /// <summary>
        /// Renders child nodes; a child element that renders text is preceded by its prepend, except the first such child
        /// with a prepend when removeFirstPrepend holds (always inside dynamic): the parent's prepend takes its place.
        /// </summary>
        public static string RenderChildren(RenderContext context, List<SqlNode> children, bool removeFirstPrepend)
        {
            var sql = new StringBuilder();
            foreach (SqlNode child in children)
            {
                var tag = child as TagNode;
                if (tag == null)
                {
                    child.Render(context, sql);
                    continue;
                }
                string body = tag.RenderBody(context);
                if (body.Trim().Length == 0)
                    continue;
                sql.Append(' ');
                if (!string.IsNullOrEmpty(tag.Prepend))
                {
                    if (removeFirstPrepend)
                        removeFirstPrepend = false;
                    else
                        sql.Append(tag.Prepend).Append(' ');
                }
                sql.Append(body).Append(' ');
            }
            return sql.ToString();
        }

        private string RenderIterate(RenderContext context)
        {
            object value = string.IsNullOrEmpty(Property) ? context.ParameterObject : context.GetValue(Property);
            var items = value as IEnumerable;
            if (value == null || value is string || items == null)
                return "";
            var sql = new StringBuilder();
            int index = 0;
            foreach (object item in items)
            {
                context.Iterations.Add(new KeyValuePair<string, int>(Property == null ? "" : context.ResolvePath(Property), index));
                string body = RenderChildren(context, Children, RemoveFirstPrepend);
                context.Iterations.RemoveAt(context.Iterations.Count - 1);
                if (index > 0 && !string.IsNullOrEmpty(Conjunction))
                    sql.Append(' ').Append(Conjunction).Append(' ');
                sql.Append(body);
                index++;
            }
            if (index == 0)
                return "";
            return (Open ?? "") + sql + (Close ?? "");
        }

        private bool IsTrue(RenderContext context)
        {
            switch (Name)
            {
                case "dynamic":
                    return true;
                case "isParameterPresent":
                    return context.ParameterObject != null;
                case "isNotParameterPresent":
                    return context.ParameterObject == null;
                case "isPropertyAvailable":
                    return ObjectProbe.IsAvailable(context.ParameterObject, context.ResolvePath(Property));
                case "isNotPropertyAvailable":
                    return !ObjectProbe.IsAvailable(context.ParameterObject, context.ResolvePath(Property));
                case "isNull":
                    return Value(context) == null;
                case "isNotNull":
                    return Value(context) != null;
                case "isEmpty":
                    return ValueConverter.IsEmpty(Value(context));
                case "isNotEmpty":
                    return !ValueConverter.IsEmpty(Value(context));
                case "isEqual":
                    return CompareWith(context) == 0;
                case "isNotEqual":
                    return CompareWith(context) != 0;
                case "isGreaterThan":
                    return CompareWith(context) > 0;
                case "isGreaterEqual":
                    return CompareWith(context) >= 0;
                case "isLessThan":
                    return CompareWith(context) < 0;
                case "isLessEqual":
                    return CompareWith(context) <= 0;
                default:
                    throw new DataMapperException("Unknown SQL map element <" + Name + ">.");
            }
        }

        private object Value(RenderContext context)
        {
            if (string.IsNullOrEmpty(Property))
                return context.ParameterObject;
            return ObjectProbe.IsAvailable(context.ParameterObject, context.ResolvePath(Property)) ? context.GetValue(Property) : null;
        }

        private int CompareWith(RenderContext context)
        {
            object other = CompareProperty != null ? context.GetValue(CompareProperty) : CompareValue;
            return ValueConverter.Compare(Value(context), other);
        }
    }
}
