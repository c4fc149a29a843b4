// A small working Entity Framework 6 provider for FirebirdClient, written for this project:
// the provider services (manifest, command definitions from command trees, parameter values).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    public class FbProviderServices : DbProviderServices
    {
        /// <summary>The invariant name of FirebirdClient, under which Entity Framework finds this provider.</summary>
        public const string ProviderInvariantName = "FirebirdSql.Data.FirebirdClient";

        /// <summary>The instance Entity Framework uses (also read when the provider is named in a config file).</summary>
        public static FbProviderServices Instance { get; } = new FbProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = new SqlGenerator(commandTree);
            string sql;
            Type[] columnTypes = null;
            var parameters = new List<FbParameter>();
            switch (commandTree.CommandTreeKind)
            {
                case DbCommandTreeKind.Query:
                    {
                        var query = (DbQueryCommandTree)commandTree;
                        sql = generator.GenerateQuery(query);
                        columnTypes = ColumnTypes(((CollectionType)query.Query.ResultType.EdmType).TypeUsage);
                        foreach (var p in commandTree.Parameters)
                        {
                            parameters.Add(CreateParameter(p.Key, p.Value, null));
                        }
                        break;
                    }
                case DbCommandTreeKind.Insert:
                    {
                        var insert = (DbInsertCommandTree)commandTree;
                        sql = generator.GenerateInsert(insert);
                        columnTypes = insert.Returning != null ? ColumnTypes(insert.Returning.ResultType) : null;
                        break;
                    }
                case DbCommandTreeKind.Update:
                    {
                        var update = (DbUpdateCommandTree)commandTree;
                        sql = generator.GenerateUpdate(update);
                        columnTypes = update.Returning != null ? ColumnTypes(update.Returning.ResultType) : null;
                        break;
                    }
                case DbCommandTreeKind.Delete:
                    sql = generator.GenerateDelete((DbDeleteCommandTree)commandTree);
                    break;
                default:
                    throw new NotSupportedException("The Firebird provider does not support " + commandTree.CommandTreeKind + " command trees.");
            }
            parameters.AddRange(generator.Parameters);
            return new FbCommandDefinition(sql, parameters, columnTypes);
        }

        /// <summary>
        /// The token is always "3", and the connection is neither opened nor read; the
        /// EntityFramework.Firebird package instead builds the token from the server version it
        /// reads through the connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "3";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new FbProviderManifest();
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = StoreValue(value);
        }

        internal static FbParameter CreateParameter(string name, TypeUsage type, object value)
        {
            var parameter = new FbParameter { ParameterName = name, Direction = ParameterDirection.Input };
            var primitive = type.EdmType as PrimitiveType;
            if (primitive != null)
            {
                parameter.FbDbType = DbType(primitive.PrimitiveTypeKind);
            }
            parameter.Value = StoreValue(value);
            return parameter;
        }

        /// <summary>Booleans are stored as SMALLINT 0/1.</summary>
        private static object StoreValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is bool)
            {
                return (short)((bool)value ? 1 : 0);
            }
            return value;
        }

        private static FbDbType DbType(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                    return FbDbType.SmallInt;
                case PrimitiveTypeKind.Int32: return FbDbType.Integer;
                case PrimitiveTypeKind.Int64: return FbDbType.BigInt;
                case PrimitiveTypeKind.Single: return FbDbType.Float;
                case PrimitiveTypeKind.Double: return FbDbType.Double;
                case PrimitiveTypeKind.Decimal: return FbDbType.Decimal;
                case PrimitiveTypeKind.Binary: return FbDbType.Binary;
                case PrimitiveTypeKind.DateTime: return FbDbType.TimeStamp;
                case PrimitiveTypeKind.Time: return FbDbType.Time;
                case PrimitiveTypeKind.Guid: return FbDbType.Guid;
                default: return FbDbType.VarChar;
            }
        }

        /// <summary>The CLR types Entity Framework reads from the columns of a result row, in order.</summary>
        private static Type[] ColumnTypes(TypeUsage element)
        {
            var row = element.EdmType as RowType;
            IEnumerable<TypeUsage> types = row != null ? row.Properties.Select(p => p.TypeUsage) : new[] { element };
            return types.Select(t => t.EdmType is PrimitiveType ? ((PrimitiveType)t.EdmType).ClrEquivalentType : null).ToArray();
        }
    }
}
