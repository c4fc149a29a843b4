// Small working replacement for iBATIS.NET's DomSqlMapBuilder, written for this project from its callers:
// reads sqlmap.config and the SQL maps it lists (iBATIS 1.x XML format) and builds the SqlMapper.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using IBatisNet.Common;
using IBatisNet.Common.Utilities;
using IBatisNet.DataMapper.MappedStatements;
using IBatisNet.DataMapper.TypeHandlers;
using IBatisNet.DataMapper.Utilities;

namespace IBatisNet.DataMapper.Configuration
{
    /// <summary>
    /// sqlmap.config: &lt;properties&gt; (property/add key+value children, or a resource/embedded file of them),
    /// &lt;settings&gt;&lt;setting useStatementNamespaces=".."/&gt;, &lt;database&gt;&lt;dataSource connectionString=".."/&gt;
    /// (provider ignored: always FirebirdClient), &lt;alias&gt;&lt;typeAlias alias type/&gt;, &lt;typeHandlers&gt;&lt;typeHandler type
    /// dbType callback/&gt;, &lt;sqlMaps&gt;&lt;sqlMap embedded="Name, Assembly" | resource="file"/&gt;. ${key} anywhere in
    /// the config and the maps is replaced by the property (Properties win over the file's own).
    /// </summary>
    public class DomSqlMapBuilder
    {
        private static readonly string[] StatementKinds = { "select", "insert", "update", "delete", "statement" };

        private static readonly string[] Tags =
        {
            "dynamic", "isNull", "isNotNull", "isEmpty", "isNotEmpty", "isEqual", "isNotEqual", "isGreaterThan", "isGreaterEqual",
            "isLessThan", "isLessEqual", "isPropertyAvailable", "isNotPropertyAvailable", "isParameterPresent", "isNotParameterPresent", "iterate"
        };

        private readonly TypeResolver types = new TypeResolver();
        private readonly TypeHandlerRegistry handlers = new TypeHandlerRegistry();
        private readonly Dictionary<Type, ITypeHandlerCallback> handlerInstances = new Dictionary<Type, ITypeHandlerCallback>();
        private readonly Dictionary<string, XmlElement> fragments = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, XmlElement> resultMapElements = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, ResultMap> resultMaps = new Dictionary<string, ResultMap>();
        private readonly Dictionary<string, XmlElement> statementElements = new Dictionary<string, XmlElement>();
        private NameValueCollection variables;

        /// <summary>Values for ${key} in sqlmap.config and the maps.</summary>
        public NameValueCollection Properties { get; set; }

        public ISqlMapper Configure(XmlDocument document)
        {
            XmlElement config = (XmlElement)document.DocumentElement.CloneNode(true);
            variables = ReadProperties(Child(config, "properties"));
            Substitute(config);

            bool useNamespaces = Descendants(config, "setting").Any(s => s.GetAttribute("useStatementNamespaces").Equals("true", StringComparison.OrdinalIgnoreCase));

            XmlElement dataSourceElement = Descendants(config, "dataSource").FirstOrDefault();
            if (dataSourceElement == null)
                throw new DataMapperException("sqlmap.config has no <database><dataSource connectionString=\"...\"/>.");
            var dataSource = new DataSource { Name = dataSourceElement.GetAttribute("name"), ConnectionString = dataSourceElement.GetAttribute("connectionString") };

            foreach (XmlElement alias in Descendants(Child(config, "alias"), "typeAlias"))
                types.AddAlias(alias.GetAttribute("alias"), alias.GetAttribute("type"));
            foreach (XmlElement handler in Descendants(Child(config, "typeHandlers"), "typeHandler"))
                handlers.Register(types.Resolve(handler.GetAttribute("type")), Attribute(handler, "dbType"), Handler(handler.GetAttribute("callback")));

            var maps = new List<KeyValuePair<string, XmlElement>>();
            foreach (XmlElement sqlMap in Descendants(Child(config, "sqlMaps"), "sqlMap"))
            {
                XmlDocument mapDocument = Attribute(sqlMap, "embedded") != null
                    ? Resources.GetEmbeddedResourceAsXmlDocument(sqlMap.GetAttribute("embedded"))
                    : Resources.GetFileAsXmlDocument(Attribute(sqlMap, "resource") ?? sqlMap.GetAttribute("url"));
                XmlElement map = mapDocument.DocumentElement;
                Substitute(map);
                string ns = map.GetAttribute("namespace");
                maps.Add(new KeyValuePair<string, XmlElement>(ns, map));
                foreach (XmlElement alias in Descendants(Child(map, "alias"), "typeAlias"))
                    types.AddAlias(alias.GetAttribute("alias"), alias.GetAttribute("type"));
                foreach (XmlElement resultMap in Descendants(Child(map, "resultMaps"), "resultMap"))
                    Register(resultMapElements, ns, resultMap, "result map");
                foreach (XmlElement element in Elements(Child(map, "statements")))
                {
                    if (element.LocalName == "sql")
                        Register(fragments, ns, element, "sql fragment");
                    else
                        Register(statementElements, ns, element, "statement");
                }
            }

            var statements = new Dictionary<string, MappedStatement>();
            foreach (var map in maps)
            {
                foreach (XmlElement element in Elements(Child(map.Value, "statements")).Where(e => e.LocalName != "sql"))
                {
                    MappedStatement statement = BuildStatement(element, map.Key);
                    string key = useNamespaces ? map.Key + "." + statement.Id : statement.Id;
                    if (statements.ContainsKey(key))
                        throw new DataMapperException("Statement id '" + key + "' is defined twice.");
                    statements.Add(key, statement);
                }
            }
            foreach (ResultProperty nested in resultMaps.Values.SelectMany(m => m.Properties).Where(p => p.Select != null))
            {
                if (!statements.ContainsKey(nested.Select))
                    throw new DataMapperException("The statement '" + nested.Select + "' that a result map selects does not exist.");
            }
            return new SqlMapper(dataSource, statements);
        }

        private MappedStatement BuildStatement(XmlElement element, string ns)
        {
            // Only select, insert, update, delete and statement elements are accepted here, so a
            // procedure element throws, whereas iBATIS.NET maps procedure elements to stored
            // procedure calls.
            if (!StatementKinds.Contains(element.LocalName))
                throw new DataMapperException("<" + element.LocalName + "> is not supported by this SQL map reader (use <statement> for other SQL).");
            // A parameterMap attribute throws in this stub, whereas iBATIS.NET resolves it against
            // the parameter maps of the SQL map.
            if (Attribute(element, "parameterMap") != null)
                throw new DataMapperException("Statement '" + element.GetAttribute("id") + "': parameterMap is not supported; use inline #property# parameters.");
            // No cacheModel attribute is read, so statements built here never use the cache models
            // that iBATIS.NET supports.
            var statement = new MappedStatement
            {
                Id = element.GetAttribute("id"),
                Kind = element.LocalName,
                Handlers = handlers,
                ResultClass = types.Resolve(Attribute(element, "resultClass")),
            };
            if (Attribute(element, "resultMap") != null)
                statement.ResultMap = GetResultMap(element.GetAttribute("resultMap"), ns);
            if (Attribute(element, "extends") != null)
                statement.Nodes.AddRange(ParseNodes(Lookup(statementElements, element.GetAttribute("extends"), ns, "statement"), ns));
            statement.Nodes.AddRange(ParseNodes(element, ns));
            return statement;
        }

        private List<SqlNode> ParseNodes(XmlElement parent, string ns)
        {
            var nodes = new List<SqlNode>();
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child is XmlText || child is XmlCDataSection || child is XmlWhitespace || child is XmlSignificantWhitespace)
                {
                    nodes.Add(new TextNode(child.Value, Handler, types));
                    continue;
                }
                var element = child as XmlElement;
                if (element == null)
                    continue;
                if (element.LocalName == "include")
                {
                    nodes.AddRange(ParseNodes(Lookup(fragments, element.GetAttribute("refid"), ns, "sql fragment"), ns));
                    continue;
                }
                // Any child element other than include and the dynamic tags, such as selectKey
                // inside an insert, throws here, whereas iBATIS.NET handles selectKey.
                if (!Tags.Contains(element.LocalName))
                    throw new DataMapperException("<" + element.LocalName + "> in statement '" + parent.GetAttribute("id") + "' is not supported by this SQL map reader.");
                var tag = new TagNode
                {
                    Name = element.LocalName,
                    Prepend = Attribute(element, "prepend"),
                    Property = Attribute(element, "property"),
                    CompareValue = Attribute(element, "compareValue"),
                    CompareProperty = Attribute(element, "compareProperty"),
                    RemoveFirstPrepend = element.GetAttribute("removeFirstPrepend").Equals("true", StringComparison.OrdinalIgnoreCase),
                    Open = Attribute(element, "open"),
                    Close = Attribute(element, "close"),
                    Conjunction = Attribute(element, "conjunction"),
                };
                tag.Children.AddRange(ParseNodes(element, ns));
                nodes.Add(tag);
            }
            return nodes;
        }

        private ResultMap GetResultMap(string id, string ns)
        {
            XmlElement element = Lookup(resultMapElements, id, ns, "result map");
            string key = ((XmlElement)element.ParentNode.ParentNode).GetAttribute("namespace") + "." + element.GetAttribute("id");
            ResultMap resultMap;
            if (resultMaps.TryGetValue(key, out resultMap))
                return resultMap;
            resultMap = new ResultMap { Id = key, Class = types.Resolve(element.GetAttribute("class")) };
            if (Attribute(element, "extends") != null)
                resultMap.Properties.AddRange(GetResultMap(element.GetAttribute("extends"), ns).Properties);
            foreach (XmlElement child in Elements(element))
            {
                // Only result children are accepted, so constructor or discriminator elements
                // throw here, whereas iBATIS.NET result maps can contain them.
                if (child.LocalName != "result")
                    throw new DataMapperException("<" + child.LocalName + "> in result map '" + key + "' is not supported by this SQL map reader.");
                // A resultMapping attribute throws in this stub, whereas iBATIS.NET fills the
                // property from the named nested result map.
                if (Attribute(child, "resultMapping") != null)
                    throw new DataMapperException("Result map '" + key + "': resultMapping is not supported; use property paths such as Betrieb.Id or select.");
                string property = child.GetAttribute("property");
                Type propertyType = ObjectProbe.GetMemberType(resultMap.Class, property);
                if (propertyType == null)
                    throw new DataMapperException("Result map '" + key + "': " + resultMap.Class.FullName + " has no property path '" + property + "'.");
                resultMap.Properties.RemoveAll(p => p.Property == property);
                string column = Attribute(child, "column") ?? property;
                List<KeyValuePair<string, string>> keys = null;
                if (Attribute(child, "select") != null)
                    keys = column.Trim('{', '}').Split(',').Select(k => k.Split('='))
                        .Select(k => new KeyValuePair<string, string>(k[0].Trim(), k[k.Length - 1].Trim())).ToList();
                resultMap.Properties.Add(new ResultProperty
                {
                    Select = Attribute(child, "select"),
                    Keys = keys,
                    Property = property,
                    PropertyType = propertyType,
                    Column = column,
                    ColumnIndex = Attribute(child, "columnIndex") != null ? int.Parse(child.GetAttribute("columnIndex")) : -1,
                    NullValue = Attribute(child, "nullValue"),
                    Handler = Attribute(child, "typeHandler") != null
                        ? Handler(child.GetAttribute("typeHandler"))
                        : handlers.Find(Attribute(child, "type") != null ? types.Resolve(child.GetAttribute("type")) : propertyType, Attribute(child, "dbType")),
                });
            }
            resultMaps[key] = resultMap;
            return resultMap;
        }

        /// <summary>A type handler callback by alias or type name; one instance per type.</summary>
        private ITypeHandlerCallback Handler(string name)
        {
            Type type = types.Resolve(name);
            ITypeHandlerCallback handler;
            if (!handlerInstances.TryGetValue(type, out handler))
            {
                handler = Activator.CreateInstance(type) as ITypeHandlerCallback;
                if (handler == null)
                    throw new DataMapperException(type.FullName + " is not an ITypeHandlerCallback.");
                handlerInstances[type] = handler;
            }
            return handler;
        }

        /// <summary>Registers under "namespace.id" and, for lookups from the same map or unqualified ones, under "id".</summary>
        private static void Register(Dictionary<string, XmlElement> registry, string ns, XmlElement element, string what)
        {
            string id = element.GetAttribute("id");
            if (string.IsNullOrEmpty(id))
                throw new DataMapperException("A " + what + " without id in SQL map '" + ns + "'.");
            if (registry.ContainsKey(ns + "." + id))
                throw new DataMapperException("The " + what + " '" + ns + "." + id + "' is defined twice.");
            registry[ns + "." + id] = element;
            if (!registry.ContainsKey(id))
                registry[id] = element;
        }

        /// <summary>Finds "id" in the current map first, then as given ("namespace.id" or an id of another map).</summary>
        private static XmlElement Lookup(Dictionary<string, XmlElement> registry, string id, string ns, string what)
        {
            XmlElement element;
            if (registry.TryGetValue(ns + "." + id, out element) || registry.TryGetValue(id, out element))
                return element;
            throw new DataMapperException("The " + what + " '" + id + "' referenced in SQL map '" + ns + "' does not exist.");
        }

        private NameValueCollection ReadProperties(XmlElement element)
        {
            var result = new NameValueCollection();
            if (element != null)
            {
                XmlElement source = element;
                if (Attribute(element, "embedded") != null)
                    source = Resources.GetEmbeddedResourceAsXmlDocument(element.GetAttribute("embedded")).DocumentElement;
                else if (Attribute(element, "resource") != null)
                    source = Resources.GetFileAsXmlDocument(element.GetAttribute("resource")).DocumentElement;
                foreach (XmlElement property in Descendants(source, "property").Concat(Descendants(source, "add")))
                    result[property.GetAttribute("key")] = property.GetAttribute("value");
            }
            if (Properties != null)
            {
                foreach (string key in Properties.AllKeys)
                    result[key] = Properties[key];
            }
            return result;
        }

        private void Substitute(XmlNode node)
        {
            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                    attribute.Value = Replace(attribute.Value);
            }
            if (node is XmlText || node is XmlCDataSection)
                node.Value = Replace(node.Value);
            foreach (XmlNode child in node.ChildNodes)
                Substitute(child);
        }

        private string Replace(string text)
        {
            return Regex.Replace(text, @"\$\{([^}]+)\}", m => variables[m.Groups[1].Value] ?? m.Value);
        }

        private static string Attribute(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }

        private static IEnumerable<XmlElement> Elements(XmlElement parent)
        {
            return parent == null ? Enumerable.Empty<XmlElement>() : parent.ChildNodes.OfType<XmlElement>();
        }

        private static XmlElement Child(XmlElement parent, string localName)
        {
            return Elements(parent).FirstOrDefault(e => e.LocalName == localName);
        }

        private static IEnumerable<XmlElement> Descendants(XmlElement parent, string localName)
        {
            return parent == null
                ? Enumerable.Empty<XmlElement>()
                : parent.GetElementsByTagName("*").OfType<XmlElement>().Where(e => e.LocalName == localName).ToList();
        }
    }
}
