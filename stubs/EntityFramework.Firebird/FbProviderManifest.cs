// A small working Entity Framework 6 provider for FirebirdClient, written for this project:
// the provider manifest (store types of Firebird 3 and their EDM counterparts).
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Text;
using System.Xml;

namespace EntityFramework.Firebird
{
    public class FbProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const int MaxVarcharLength = 8191;

        public FbProviderManifest()
            : base(GetManifest())
        {
        }

        private static XmlReader GetManifest()
        {
            var stream = typeof(FbProviderManifest).Assembly.GetManifestResourceStream("EntityFramework.Firebird.ProviderManifest.xml");
            return XmlReader.Create(stream);
        }

        /// <summary>
        /// Here every request for store schema information throws, so no store schema definition or
        /// mapping can be read from this manifest; the EntityFramework.Firebird package instead
        /// answers such requests with its own store schema XML.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new ProviderIncompatibleException("The Firebird provider has no store schema information (" + informationType + ").");
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            var sb = new StringBuilder(argument.Length);
            foreach (var c in argument)
            {
                if (c == '~' || c == '%' || c == '_')
                {
                    sb.Append('~');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public override bool SupportsInExpression()
        {
            return true;
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "varchar":
                case "char":
                    {
                        int max;
                        var fixedLength = name == "char";
                        return TryGetInt(storeType, "MaxLength", out max)
                            ? TypeUsage.CreateStringTypeUsage(edm, true, fixedLength, max)
                            : TypeUsage.CreateStringTypeUsage(edm, true, fixedLength);
                    }
                case "text":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "blob":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                case "numeric":
                    {
                        int precision, scale;
                        if (TryGetInt(storeType, "Precision", out precision) && TryGetInt(storeType, "Scale", out scale))
                        {
                            return TypeUsage.CreateDecimalTypeUsage(edm, (byte)precision, (byte)scale);
                        }
                        return TypeUsage.CreateDecimalTypeUsage(edm);
                    }
                case "timestamp":
                case "date":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, 4);
                case "time":
                    return TypeUsage.CreateTimeTypeUsage(edm, 4);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitive = edmType.EdmType as PrimitiveType;
            if (primitive == null)
            {
                throw new ArgumentException("The Firebird provider maps primitive types only, not " + edmType.EdmType.Name + ".");
            }
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                    return Store("smallint_bool");
                case PrimitiveTypeKind.Int16:
                    return Store("smallint");
                case PrimitiveTypeKind.Int32:
                    return Store("int");
                case PrimitiveTypeKind.Int64:
                    return Store("bigint");
                case PrimitiveTypeKind.Single:
                    return Store("float");
                case PrimitiveTypeKind.Double:
                    return Store("double");
                case PrimitiveTypeKind.Decimal:
                    {
                        int precision, scale;
                        if (!TryGetInt(edmType, "Precision", out precision)) precision = 18;
                        if (!TryGetInt(edmType, "Scale", out scale)) scale = 4;
                        return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType["decimal"], (byte)Math.Min(precision, 18), (byte)Math.Min(scale, 18));
                    }
                case PrimitiveTypeKind.String:
                    {
                        int max;
                        var isFixed = TryGetBool(edmType, "FixedLength");
                        if (TryGetInt(edmType, "MaxLength", out max) && max <= MaxVarcharLength)
                        {
                            return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[isFixed ? "char" : "varchar"], true, isFixed, max);
                        }
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["text"], true, false);
                    }
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["blob"], false);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(StoreTypeNameToStorePrimitiveType["timestamp"], 4);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(StoreTypeNameToStorePrimitiveType["time"], 4);
                case PrimitiveTypeKind.Guid:
                    return Store("guid");
                default:
                    throw new NotSupportedException("The Firebird provider has no store type for " + primitive.PrimitiveTypeKind + ".");
            }
        }

        private TypeUsage Store(string name)
        {
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[name]);
        }

        internal static bool TryGetInt(TypeUsage type, string facetName, out int value)
        {
            Facet facet;
            value = 0;
            if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded && facet.Value is IConvertible)
            {
                value = Convert.ToInt32(facet.Value);
                return true;
            }
            return false;
        }

        private static bool TryGetBool(TypeUsage type, string facetName)
        {
            Facet facet;
            return type.Facets.TryGetValue(facetName, false, out facet) && facet.Value is bool && (bool)facet.Value;
        }
    }
}
