// A small working Entity Framework 6 provider for FirebirdClient, written for this project:
// turns the command trees of Entity Framework into Firebird 3 SQL. Every relational node becomes a
// SELECT (merged into its input where the clauses allow it, otherwise a derived table); names are
// always quoted; values of insert/update/delete trees travel as parameters.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    internal abstract class Shape
    {
    }

    internal sealed class LeafShape : Shape
    {
        public string Sql;
        public TypeUsage Type;
    }

    internal sealed class RecordShape : Shape
    {
        public readonly List<KeyValuePair<string, Shape>> Members = new List<KeyValuePair<string, Shape>>();

        public Shape Get(string name)
        {
            foreach (var m in Members)
            {
                if (m.Key == name) return m.Value;
            }
            throw new NotSupportedException("Unknown member '" + name + "' in a Firebird query.");
        }
    }

    internal sealed class Statement
    {
        public string From;
        public string Where;
        public List<string> GroupBy;
        public string OrderBy;
        public string First;
        public string Skip;
        public bool Distinct;
        public bool HasSelect;
        public Shape Output;
        public string RawSql;
        public bool IsPureFrom;

        public bool IsPlain
        {
            get { return RawSql == null && !HasSelect && GroupBy == null && !Distinct && First == null && Skip == null; }
        }
    }

    internal sealed class SqlGenerator
    {
        private readonly Dictionary<string, Shape> scope = new Dictionary<string, Shape>();
        private readonly HashSet<string> aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly DbCommandTree tree;
        public readonly List<FbParameter> Parameters = new List<FbParameter>();
        private bool constantsAsParameters;

        public SqlGenerator(DbCommandTree tree)
        {
            this.tree = tree;
        }

        #region entry points

        public string GenerateQuery(DbQueryCommandTree query)
        {
            var statement = Build(query.Query, "Top");
            return Render(statement);
        }

        public string GenerateInsert(DbInsertCommandTree insert)
        {
            constantsAsParameters = true;
            var table = TableName(insert.Target);
            BindTarget(insert.Target);
            var sb = new StringBuilder("INSERT INTO ").Append(table);
            if (insert.SetClauses.Count == 0)
            {
                sb.Append(" DEFAULT VALUES");
            }
            else
            {
                var columns = new List<string>();
                var values = new List<string>();
                foreach (DbSetClause clause in insert.SetClauses)
                {
                    columns.Add(Q(((DbPropertyExpression)clause.Property).Property.Name));
                    values.Add(AsValue(clause.Value));
                }
                sb.Append(" (").Append(string.Join(", ", columns)).Append(") VALUES (").Append(string.Join(", ", values)).Append(")");
            }
            AppendReturning(sb, insert.Returning);
            return sb.ToString();
        }

        public string GenerateUpdate(DbUpdateCommandTree update)
        {
            constantsAsParameters = true;
            var table = TableName(update.Target);
            BindTarget(update.Target);
            var sb = new StringBuilder("UPDATE ").Append(table).Append(" SET ");
            var sets = new List<string>();
            foreach (DbSetClause clause in update.SetClauses)
            {
                sets.Add(Q(((DbPropertyExpression)clause.Property).Property.Name) + " = " + AsValue(clause.Value));
            }
            if (sets.Count == 0)
            {
                // Nothing to set (a row checked or re-read only): assign a key column to itself.
                var keyColumn = Q(update.Target.VariableType.EdmType is EntityType
                    ? ((EntityType)update.Target.VariableType.EdmType).KeyMembers[0].Name
                    : ((RowType)update.Target.VariableType.EdmType).Properties[0].Name);
                sets.Add(keyColumn + " = " + keyColumn);
            }
            sb.Append(string.Join(", ", sets));
            if (update.Predicate != null)
            {
                sb.Append(" WHERE ").Append(AsPredicate(update.Predicate));
            }
            AppendReturning(sb, update.Returning);
            return sb.ToString();
        }

        public string GenerateDelete(DbDeleteCommandTree delete)
        {
            constantsAsParameters = true;
            var table = TableName(delete.Target);
            BindTarget(delete.Target);
            var sb = new StringBuilder("DELETE FROM ").Append(table);
            if (delete.Predicate != null)
            {
                sb.Append(" WHERE ").Append(AsPredicate(delete.Predicate));
            }
            return sb.ToString();
        }

        private void AppendReturning(StringBuilder sb, DbExpression returning)
        {
            if (returning == null)
            {
                return;
            }
            var columns = Flatten(ShapeOf(returning)).Select(c => c.Item1);
            sb.Append(" RETURNING ").Append(string.Join(", ", columns));
        }

        private string TableName(DbExpressionBinding target)
        {
            return Q(TableName(((DbScanExpression)target.Expression).Target));
        }

        private void BindTarget(DbExpressionBinding target)
        {
            var record = new RecordShape();
            foreach (var p in Properties(target.VariableType))
            {
                record.Members.Add(new KeyValuePair<string, Shape>(p.Name, new LeafShape { Sql = Q(p.Name), Type = p.TypeUsage }));
            }
            scope[target.VariableName] = record;
        }

        #endregion

        #region relational expressions

        private Statement Build(DbExpression e, string aliasHint)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return BuildScan((DbScanExpression)e, aliasHint);
                case DbExpressionKind.Filter:
                    {
                        var f = (DbFilterExpression)e;
                        var s = Input(f.Input, x => x.IsPlain);
                        Bind(f.Input.VariableName, s.Output);
                        var predicate = AsPredicate(f.Predicate);
                        s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.Project:
                    {
                        var p = (DbProjectExpression)e;
                        var s = Input(p.Input, x => x.RawSql == null && !x.HasSelect && !x.Distinct && x.GroupBy == null);
                        Bind(p.Input.VariableName, s.Output);
                        s.Output = ShapeOf(p.Projection);
                        s.HasSelect = true;
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.Sort:
                    {
                        var o = (DbSortExpression)e;
                        var s = Input(o.Input, x => x.IsPlain && x.OrderBy == null);
                        Bind(o.Input.VariableName, s.Output);
                        s.OrderBy = OrderBy(o.SortOrder);
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.Skip:
                    {
                        var o = (DbSkipExpression)e;
                        var s = Input(o.Input, x => x.IsPlain && x.OrderBy == null);
                        Bind(o.Input.VariableName, s.Output);
                        s.OrderBy = OrderBy(o.SortOrder);
                        s.Skip = "(" + Sql(o.Count) + ")";
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.Limit:
                    {
                        var l = (DbLimitExpression)e;
                        var s = Build(l.Argument, "Limit");
                        if (s.RawSql != null || s.First != null)
                        {
                            s = Wrap(s, "Limit");
                        }
                        s.First = "(" + Sql(l.Limit) + ")";
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.Distinct:
                    {
                        var d = (DbDistinctExpression)e;
                        var s = Build(d.Argument, "Distinct");
                        if (!(s.RawSql == null && !s.Distinct && s.GroupBy == null && s.First == null && s.Skip == null && s.OrderBy == null))
                        {
                            s = Wrap(s, "Distinct");
                        }
                        s.HasSelect = true;
                        s.Distinct = true;
                        s.IsPureFrom = false;
                        return s;
                    }
                case DbExpressionKind.GroupBy:
                    return BuildGroupBy((DbGroupByExpression)e);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    return BuildJoin((DbJoinExpression)e);
                case DbExpressionKind.CrossJoin:
                    {
                        var c = (DbCrossJoinExpression)e;
                        var record = new RecordShape();
                        var from = new StringBuilder();
                        foreach (var input in c.Inputs)
                        {
                            var s = JoinInput(input, from.Length == 0);
                            if (from.Length > 0) from.Append(" CROSS JOIN ");
                            from.Append(s.From);
                            record.Members.Add(new KeyValuePair<string, Shape>(input.VariableName, s.Output));
                        }
                        return new Statement { From = from.ToString(), Output = record, IsPureFrom = true };
                    }
                case DbExpressionKind.UnionAll:
                    return BuildUnionAll((DbBinaryExpression)e);
                case DbExpressionKind.NewInstance:
                    {
                        // A constant collection, e.g. the single-row table Entity Framework selects from.
                        var n = (DbNewInstanceExpression)e;
                        Statement result = null;
                        foreach (var argument in n.Arguments)
                        {
                            var s = new Statement { From = "RDB$DATABASE", Output = ShapeOf(argument), HasSelect = true };
                            result = result == null ? s : Union(result, s);
                        }
                        if (result == null)
                        {
                            throw new NotSupportedException("An empty constant collection is not supported by the Firebird provider.");
                        }
                        return result;
                    }
                default:
                    throw new NotSupportedException("The Firebird provider does not support the query expression " + e.ExpressionKind + ".");
            }
        }

        private Statement BuildScan(DbScanExpression scan, string aliasHint)
        {
            var alias = Alias(aliasHint);
            var record = new RecordShape();
            foreach (var p in Properties(scan.Target.ElementType))
            {
                record.Members.Add(new KeyValuePair<string, Shape>(p.Name, new LeafShape { Sql = Q(alias) + "." + Q(p.Name), Type = p.TypeUsage }));
            }
            var definingQuery = DefiningQuery(scan.Target);
            var source = definingQuery != null ? "(" + definingQuery + ")" : Q(TableName(scan.Target));
            return new Statement { From = source + " " + Q(alias), Output = record, IsPureFrom = true };
        }

        private Statement BuildJoin(DbJoinExpression join)
        {
            var left = JoinInput(join.Left, true);
            var right = JoinInput(join.Right, false);
            Bind(join.Left.VariableName, left.Output);
            Bind(join.Right.VariableName, right.Output);
            string kind;
            switch (join.ExpressionKind)
            {
                case DbExpressionKind.InnerJoin: kind = " INNER JOIN "; break;
                case DbExpressionKind.LeftOuterJoin: kind = " LEFT OUTER JOIN "; break;
                default: kind = " FULL OUTER JOIN "; break;
            }
            var record = new RecordShape();
            record.Members.Add(new KeyValuePair<string, Shape>(join.Left.VariableName, left.Output));
            record.Members.Add(new KeyValuePair<string, Shape>(join.Right.VariableName, right.Output));
            return new Statement
            {
                From = left.From + kind + right.From + " ON " + AsPredicate(join.JoinCondition),
                Output = record,
                IsPureFrom = true
            };
        }

        /// <summary>A join operand: a table or (on the left) a join stays as it is, anything else becomes a derived table.</summary>
        private Statement JoinInput(DbExpressionBinding binding, bool isLeft)
        {
            var s = Build(binding.Expression, binding.VariableName);
            var isJoin = binding.Expression.ExpressionKind == DbExpressionKind.InnerJoin
                         || binding.Expression.ExpressionKind == DbExpressionKind.LeftOuterJoin
                         || binding.Expression.ExpressionKind == DbExpressionKind.FullOuterJoin
                         || binding.Expression.ExpressionKind == DbExpressionKind.CrossJoin;
            if (s.IsPureFrom && (!isJoin || isLeft))
            {
                return s;
            }
            return Wrap(s, binding.VariableName);
        }

        private Statement BuildGroupBy(DbGroupByExpression g)
        {
            var s = Build(g.Input.Expression, g.Input.VariableName);
            if (!s.IsPlain)
            {
                s = Wrap(s, g.Input.VariableName);
            }
            Bind(g.Input.VariableName, s.Output);
            Bind(g.Input.GroupVariableName, s.Output);
            var rowType = (RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType;
            var record = new RecordShape();
            var groupBy = new List<string>();
            var index = 0;
            foreach (var key in g.Keys)
            {
                var sql = AsValue(key);
                groupBy.Add(sql);
                record.Members.Add(new KeyValuePair<string, Shape>(rowType.Properties[index].Name, new LeafShape { Sql = sql, Type = key.ResultType }));
                index++;
            }
            foreach (var aggregate in g.Aggregates)
            {
                var function = aggregate as DbFunctionAggregate;
                if (function == null)
                {
                    throw new NotSupportedException("The Firebird provider supports function aggregates only.");
                }
                var name = function.Function.Name.ToUpperInvariant();
                if (name == "BIGCOUNT") name = "COUNT";
                if (name == "STDEV" || name == "VAR")
                {
                    throw new NotSupportedException("The Firebird provider does not support the aggregate " + function.Function.Name + ".");
                }
                var arguments = string.Join(", ", function.Arguments.Select(AsValue));
                var sql = name + "(" + (function.Distinct ? "DISTINCT " : "") + arguments + ")";
                record.Members.Add(new KeyValuePair<string, Shape>(rowType.Properties[index].Name, new LeafShape { Sql = sql, Type = aggregate.ResultType }));
                index++;
            }
            s.GroupBy = groupBy.Count > 0 ? groupBy : new List<string>();
            s.Output = record;
            s.HasSelect = true;
            s.IsPureFrom = false;
            return s;
        }

        private Statement BuildUnionAll(DbBinaryExpression union)
        {
            var left = Build(union.Left, "UnionAll");
            var right = Build(union.Right, "UnionAll");
            return Union(left, right);
        }

        private Statement Union(Statement left, Statement right)
        {
            var leftSql = RenderUnionPart(left);
            var rightSql = RenderUnionPart(right);
            return new Statement { RawSql = leftSql + " UNION ALL " + rightSql, Output = left.Output, HasSelect = true };
        }

        private string RenderUnionPart(Statement s)
        {
            if (s.RawSql == null && (s.OrderBy != null || s.First != null || s.Skip != null))
            {
                s = Wrap(s, "UnionPart");
            }
            return Render(s);
        }

        /// <summary>Builds a statement for a binding; wraps it into a derived table when the consumer cannot add its clause.</summary>
        private Statement Input(DbExpressionBinding binding, Func<Statement, bool> canMerge)
        {
            var s = Build(binding.Expression, binding.VariableName);
            if (!canMerge(s))
            {
                s = Wrap(s, binding.VariableName);
            }
            return s;
        }

        private Statement Wrap(Statement inner, string aliasHint)
        {
            var alias = Alias(aliasHint);
            var columns = Flatten(inner.Output);
            var names = ColumnNames(inner.Output, columns.Count);
            var sql = Render(inner, names);
            var index = 0;
            var output = Rebase(inner.Output, alias, names, ref index);
            return new Statement { From = "(" + sql + ") " + Q(alias), Output = output };
        }

        private static Shape Rebase(Shape shape, string alias, List<string> names, ref int index)
        {
            var leaf = shape as LeafShape;
            if (leaf != null)
            {
                return new LeafShape { Sql = Q(alias) + "." + Q(names[index++]), Type = leaf.Type };
            }
            var record = new RecordShape();
            foreach (var m in ((RecordShape)shape).Members)
            {
                record.Members.Add(new KeyValuePair<string, Shape>(m.Key, Rebase(m.Value, alias, names, ref index)));
            }
            return record;
        }

        private static List<Tuple<string, TypeUsage>> Flatten(Shape shape)
        {
            var result = new List<Tuple<string, TypeUsage>>();
            Flatten(shape, result);
            return result;
        }

        private static void Flatten(Shape shape, List<Tuple<string, TypeUsage>> result)
        {
            var leaf = shape as LeafShape;
            if (leaf != null)
            {
                result.Add(Tuple.Create(leaf.Sql, leaf.Type));
                return;
            }
            foreach (var m in ((RecordShape)shape).Members)
            {
                Flatten(m.Value, result);
            }
        }

        /// <summary>Column names of a flattened shape: the member names of a flat row, generated names otherwise.</summary>
        private static List<string> ColumnNames(Shape shape, int count)
        {
            var record = shape as RecordShape;
            if (record != null && record.Members.All(m => m.Value is LeafShape)
                && record.Members.All(m => m.Key.Length <= 31)
                && record.Members.Select(m => m.Key).Distinct(StringComparer.OrdinalIgnoreCase).Count() == record.Members.Count)
            {
                return record.Members.Select(m => m.Key).ToList();
            }
            if (shape is LeafShape)
            {
                return new List<string> { "X" };
            }
            return Enumerable.Range(1, count).Select(i => "X" + i.ToString(CultureInfo.InvariantCulture)).ToList();
        }

        private string Render(Statement s)
        {
            if (s.RawSql != null)
            {
                return s.RawSql;
            }
            return Render(s, ColumnNames(s.Output, Flatten(s.Output).Count));
        }

        private string Render(Statement s, List<string> names)
        {
            if (s.RawSql != null)
            {
                // A union already carries the column names of its first part.
                return s.RawSql;
            }
            var columns = Flatten(s.Output);
            var sb = new StringBuilder("SELECT ");
            if (s.First != null) sb.Append("FIRST ").Append(s.First).Append(' ');
            if (s.Skip != null) sb.Append("SKIP ").Append(s.Skip).Append(' ');
            if (s.Distinct) sb.Append("DISTINCT ");
            for (var i = 0; i < columns.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(columns[i].Item1).Append(" AS ").Append(Q(names[i]));
            }
            sb.Append(" FROM ").Append(s.From);
            if (s.Where != null) sb.Append(" WHERE ").Append(s.Where);
            if (s.GroupBy != null && s.GroupBy.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy != null) sb.Append(" ORDER BY ").Append(s.OrderBy);
            return sb.ToString();
        }

        private string OrderBy(IList<DbSortClause> clauses)
        {
            return string.Join(", ", clauses.Select(c => AsValue(c.Expression) + (c.Ascending ? "" : " DESC")));
        }

        private void Bind(string variable, Shape shape)
        {
            scope[variable] = shape;
        }

        private string Alias(string hint)
        {
            var alias = hint;
            var n = 1;
            while (!aliases.Add(alias))
            {
                alias = hint + "_" + (n++).ToString(CultureInfo.InvariantCulture);
            }
            return alias;
        }

        #endregion

        #region shapes of scalar and structured values

        private Shape ShapeOf(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                case DbExpressionKind.Property:
                    {
                        var resolved = Resolve(e);
                        if (resolved != null) return resolved;
                        break;
                    }
                case DbExpressionKind.NewInstance:
                    if (e.ResultType.EdmType is RowType || e.ResultType.EdmType is EntityType || e.ResultType.EdmType is ComplexType)
                    {
                        var n = (DbNewInstanceExpression)e;
                        var properties = Properties(e.ResultType).ToList();
                        var record = new RecordShape();
                        for (var i = 0; i < n.Arguments.Count; i++)
                        {
                            record.Members.Add(new KeyValuePair<string, Shape>(properties[i].Name, ShapeOf(n.Arguments[i])));
                        }
                        return record;
                    }
                    break;
            }
            return new LeafShape { Sql = TypedValue(e), Type = e.ResultType };
        }

        /// <summary>Resolves a variable or a member path to its shape; null if it is not a variable path.</summary>
        private Shape Resolve(DbExpression e)
        {
            var variable = e as DbVariableReferenceExpression;
            if (variable != null)
            {
                Shape shape;
                if (!scope.TryGetValue(variable.VariableName, out shape))
                {
                    throw new NotSupportedException("Unknown variable '" + variable.VariableName + "' in a Firebird query.");
                }
                return shape;
            }
            var property = e as DbPropertyExpression;
            if (property != null)
            {
                var instance = Resolve(property.Instance);
                var record = instance as RecordShape;
                if (record != null)
                {
                    return record.Get(property.Property.Name);
                }
            }
            return null;
        }

        #endregion

        #region scalar expressions

        private static bool IsPredicate(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Equals:
                case DbExpressionKind.NotEquals:
                case DbExpressionKind.LessThan:
                case DbExpressionKind.LessThanOrEquals:
                case DbExpressionKind.GreaterThan:
                case DbExpressionKind.GreaterThanOrEquals:
                case DbExpressionKind.And:
                case DbExpressionKind.Or:
                case DbExpressionKind.Not:
                case DbExpressionKind.IsNull:
                case DbExpressionKind.Like:
                case DbExpressionKind.In:
                case DbExpressionKind.IsEmpty:
                    return true;
                case DbExpressionKind.Function:
                    {
                        var f = ((DbFunctionExpression)e).Function;
                        return f.NamespaceName == "Edm" && (f.Name == "StartsWith" || f.Name == "EndsWith" || f.Name == "Contains");
                    }
                default:
                    return false;
            }
        }

        private string AsPredicate(DbExpression e)
        {
            if (IsPredicate(e))
            {
                return Sql(e);
            }
            return "(" + Sql(e) + " = 1)";
        }

        private string AsValue(DbExpression e)
        {
            if (IsPredicate(e))
            {
                var predicate = Sql(e);
                return "CASE WHEN " + predicate + " THEN 1 WHEN NOT (" + predicate + ") THEN 0 END";
            }
            return Sql(e);
        }

        /// <summary>A value whose type the server cannot infer by itself (a bare parameter) gets a cast.</summary>
        private string TypedValue(DbExpression e)
        {
            if (e.ExpressionKind == DbExpressionKind.ParameterReference)
            {
                return "CAST(" + Sql(e) + " AS " + SqlType(e.ResultType, true) + ")";
            }
            var constant = e as DbConstantExpression;
            if (constant != null && constant.Value is string && !constantsAsParameters)
            {
                // A string literal is a CHAR: as a result value (CASE, UNION) it would be padded to the longest one.
                return "CAST(" + Sql(e) + " AS VARCHAR(" + Math.Max(1, ((string)constant.Value).Length) + ") CHARACTER SET UTF8)";
            }
            return AsValue(e);
        }

        private static bool IsLoose(DbExpression e)
        {
            return e.ExpressionKind == DbExpressionKind.ParameterReference || e.ExpressionKind == DbExpressionKind.Constant || e.ExpressionKind == DbExpressionKind.Null;
        }

        private string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return Constant((DbConstantExpression)e);
                case DbExpressionKind.Null:
                    return constantsAsParameters ? "NULL" : "CAST(NULL AS " + SqlType(e.ResultType, false) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.VariableReference:
                case DbExpressionKind.Property:
                    {
                        var shape = Resolve(e);
                        var leaf = shape as LeafShape;
                        if (leaf != null) return leaf.Sql;
                        if (shape is RecordShape)
                        {
                            throw new NotSupportedException("A structured value cannot be used as a scalar in a Firebird query.");
                        }
                        throw new NotSupportedException("The member path " + e + " is not supported by the Firebird provider.");
                    }
                case DbExpressionKind.Equals:
                case DbExpressionKind.NotEquals:
                case DbExpressionKind.LessThan:
                case DbExpressionKind.LessThanOrEquals:
                case DbExpressionKind.GreaterThan:
                case DbExpressionKind.GreaterThanOrEquals:
                    {
                        var c = (DbComparisonExpression)e;
                        var bothLoose = IsLoose(c.Left) && IsLoose(c.Right);
                        var left = bothLoose ? TypedValue(c.Left) : AsValue(c.Left);
                        var right = bothLoose ? TypedValue(c.Right) : AsValue(c.Right);
                        return "(" + left + " " + ComparisonOperator(e.ExpressionKind) + " " + right + ")";
                    }
                case DbExpressionKind.And:
                    {
                        var b = (DbBinaryExpression)e;
                        return "(" + AsPredicate(b.Left) + " AND " + AsPredicate(b.Right) + ")";
                    }
                case DbExpressionKind.Or:
                    {
                        var b = (DbBinaryExpression)e;
                        return "(" + AsPredicate(b.Left) + " OR " + AsPredicate(b.Right) + ")";
                    }
                case DbExpressionKind.Not:
                    return "(NOT " + AsPredicate(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    {
                        var argument = ((DbIsNullExpression)e).Argument;
                        var shape = Resolve(argument) as RecordShape;
                        if (shape != null)
                        {
                            return "(" + Flatten(shape)[0].Item1 + " IS NULL)";
                        }
                        return "(" + TypedValue(argument) + " IS NULL)";
                    }
                case DbExpressionKind.Like:
                    {
                        var l = (DbLikeExpression)e;
                        var sb = new StringBuilder("(").Append(AsValue(l.Argument)).Append(" LIKE ").Append(AsValue(l.Pattern));
                        if (l.Escape.ExpressionKind != DbExpressionKind.Null)
                        {
                            sb.Append(" ESCAPE ").Append(AsValue(l.Escape));
                        }
                        return sb.Append(")").ToString();
                    }
                case DbExpressionKind.In:
                    {
                        var i = (DbInExpression)e;
                        if (i.List.Count == 0) return "(1 = 0)";
                        return "(" + AsValue(i.Item) + " IN (" + string.Join(", ", i.List.Select(AsValue)) + "))";
                    }
                case DbExpressionKind.IsEmpty:
                    {
                        var argument = ((DbIsEmptyExpression)e).Argument;
                        return "(NOT EXISTS (" + Render(Build(argument, "Exists")) + "))";
                    }
                case DbExpressionKind.Element:
                    return "(" + Render(Build(((DbElementExpression)e).Argument, "Element")) + ")";
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        var sb = new StringBuilder("CASE");
                        for (var i = 0; i < c.When.Count; i++)
                        {
                            sb.Append(" WHEN ").Append(AsPredicate(c.When[i])).Append(" THEN ").Append(TypedValue(c.Then[i]));
                        }
                        if (c.Else != null && c.Else.ExpressionKind != DbExpressionKind.Null)
                        {
                            sb.Append(" ELSE ").Append(TypedValue(c.Else));
                        }
                        return sb.Append(" END").ToString();
                    }
                case DbExpressionKind.Cast:
                    {
                        var c = (DbCastExpression)e;
                        return "CAST(" + AsValue(c.Argument) + " AS " + SqlType(e.ResultType, true) + ")";
                    }
                case DbExpressionKind.Plus:
                case DbExpressionKind.Minus:
                case DbExpressionKind.Multiply:
                case DbExpressionKind.Divide:
                    {
                        var a = (DbArithmeticExpression)e;
                        return "(" + TypedValue(a.Arguments[0]) + " " + ArithmeticOperator(e.ExpressionKind) + " " + TypedValue(a.Arguments[1]) + ")";
                    }
                case DbExpressionKind.Modulo:
                    {
                        var a = (DbArithmeticExpression)e;
                        return "MOD(" + TypedValue(a.Arguments[0]) + ", " + TypedValue(a.Arguments[1]) + ")";
                    }
                case DbExpressionKind.UnaryMinus:
                    return "(-" + TypedValue(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                default:
                    throw new NotSupportedException("The Firebird provider does not support the expression " + e.ExpressionKind + ".");
            }
        }

        private static string ComparisonOperator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return "=";
                case DbExpressionKind.NotEquals: return "<>";
                case DbExpressionKind.LessThan: return "<";
                case DbExpressionKind.LessThanOrEquals: return "<=";
                case DbExpressionKind.GreaterThan: return ">";
                default: return ">=";
            }
        }

        private static string ArithmeticOperator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Plus: return "+";
                case DbExpressionKind.Minus: return "-";
                case DbExpressionKind.Multiply: return "*";
                default: return "/";
            }
        }

        private string Function(DbFunctionExpression f)
        {
            var name = f.Function.Name;
            if (f.Function.NamespaceName != "Edm")
            {
                // A store function: called by its name.
                if (f.Function.NiladicFunctionAttribute)
                {
                    return name;
                }
                return name + "(" + string.Join(", ", f.Arguments.Select(TypedValue)) + ")";
            }
            var a = f.Arguments.Select(TypedValue).ToList();
            switch (name)
            {
                case "StartsWith": return "(" + a[0] + " STARTING WITH " + a[1] + ")";
                case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "Contains": return "(POSITION(" + a[1] + " IN " + a[0] + ") > 0)";
                case "IndexOf": return "POSITION(" + a[0] + " IN " + a[1] + ")";
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Length": return "CHAR_LENGTH(" + a[0] + ")";
                case "ToUpper": return "UPPER(" + a[0] + ")";
                case "ToLower": return "LOWER(" + a[0] + ")";
                case "Trim": return "TRIM(" + a[0] + ")";
                case "LTrim": return "TRIM(LEADING FROM " + a[0] + ")";
                case "RTrim": return "TRIM(TRAILING FROM " + a[0] + ")";
                case "Substring": return "SUBSTRING(" + a[0] + " FROM " + a[1] + " FOR " + a[2] + ")";
                case "Left": return "LEFT(" + a[0] + ", " + a[1] + ")";
                case "Right": return "RIGHT(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "REPLACE(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "REVERSE(" + a[0] + ")";
                case "Abs": return "ABS(" + a[0] + ")";
                case "Ceiling": return "CEILING(" + a[0] + ")";
                case "Floor": return "FLOOR(" + a[0] + ")";
                case "Round": return "ROUND(" + a[0] + ", " + (a.Count > 1 ? a[1] : "0") + ")";
                case "Truncate": return "TRUNC(" + a[0] + ", " + (a.Count > 1 ? a[1] : "0") + ")";
                case "Power": return "POWER(" + a[0] + ", " + a[1] + ")";
                case "Year":
                case "Month":
                case "Day":
                case "Hour":
                case "Minute":
                case "Millisecond":
                    return "EXTRACT(" + name.ToUpperInvariant() + " FROM " + a[0] + ")";
                case "Second": return "CAST(FLOOR(EXTRACT(SECOND FROM " + a[0] + ")) AS INTEGER)";
                case "DayOfYear": return "(EXTRACT(YEARDAY FROM " + a[0] + ") + 1)";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "TruncateTime": return "CAST(CAST(" + a[0] + " AS DATE) AS TIMESTAMP)";
                case "AddYears": return "DATEADD(" + a[1] + " YEAR TO " + a[0] + ")";
                case "AddMonths": return "DATEADD(" + a[1] + " MONTH TO " + a[0] + ")";
                case "AddDays": return "DATEADD(" + a[1] + " DAY TO " + a[0] + ")";
                case "AddHours": return "DATEADD(" + a[1] + " HOUR TO " + a[0] + ")";
                case "AddMinutes": return "DATEADD(" + a[1] + " MINUTE TO " + a[0] + ")";
                case "AddSeconds": return "DATEADD(" + a[1] + " SECOND TO " + a[0] + ")";
                case "DiffDays": return "DATEDIFF(DAY, " + a[0] + ", " + a[1] + ")";
                case "DiffHours": return "DATEDIFF(HOUR, " + a[0] + ", " + a[1] + ")";
                case "DiffMinutes": return "DATEDIFF(MINUTE, " + a[0] + ", " + a[1] + ")";
                case "DiffSeconds": return "DATEDIFF(SECOND, " + a[0] + ", " + a[1] + ")";
                case "NewGuid": return "GEN_UUID()";
                case "BitwiseAnd": return "BIN_AND(" + a[0] + ", " + a[1] + ")";
                case "BitwiseOr": return "BIN_OR(" + a[0] + ", " + a[1] + ")";
                case "BitwiseXor": return "BIN_XOR(" + a[0] + ", " + a[1] + ")";
                case "BitwiseNot": return "BIN_NOT(" + a[0] + ")";
                default:
                    throw new NotSupportedException("The Firebird provider does not support the function Edm." + name + ".");
            }
        }

        private string Constant(DbConstantExpression c)
        {
            var value = c.Value;
            if (constantsAsParameters)
            {
                var parameter = FbProviderServices.CreateParameter("p" + Parameters.Count.ToString(CultureInfo.InvariantCulture), c.ResultType, value);
                Parameters.Add(parameter);
                return "@" + parameter.ParameterName;
            }
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime) return "CAST('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffff", CultureInfo.InvariantCulture) + "' AS TIMESTAMP)";
            if (value is TimeSpan) return "CAST('" + ((TimeSpan)value).ToString("hh\\:mm\\:ss\\.ffff", CultureInfo.InvariantCulture) + "' AS TIME)";
            if (value is Guid) return "CHAR_TO_UUID('" + ((Guid)value).ToString() + "')";
            if (value is byte[]) return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
            if (value is double) return "CAST(" + ((double)value).ToString("R", CultureInfo.InvariantCulture) + " AS DOUBLE PRECISION)";
            if (value is float) return "CAST(" + ((float)value).ToString("R", CultureInfo.InvariantCulture) + " AS FLOAT)";
            if (value is decimal) return "CAST(" + ((decimal)value).ToString(CultureInfo.InvariantCulture) + " AS " + SqlType(c.ResultType, false) + ")";
            if (value is long) return "CAST(" + ((long)value).ToString(CultureInfo.InvariantCulture) + " AS BIGINT)";
            if (value is short) return "CAST(" + ((short)value).ToString(CultureInfo.InvariantCulture) + " AS SMALLINT)";
            if (value is IConvertible) return Convert.ToString(value, CultureInfo.InvariantCulture);
            throw new NotSupportedException("The Firebird provider cannot write a constant of type " + value.GetType() + ".");
        }

        #endregion

        #region names and types

        internal static string Q(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string TableName(EntitySetBase set)
        {
            MetadataProperty property;
            if (set.MetadataProperties.TryGetValue("Table", false, out property) && property.Value is string && !string.IsNullOrEmpty((string)property.Value))
            {
                return (string)property.Value;
            }
            return set.Name;
        }

        private static string DefiningQuery(EntitySetBase set)
        {
            MetadataProperty property;
            if (set.MetadataProperties.TryGetValue("DefiningQuery", false, out property) && property.Value is string && !string.IsNullOrEmpty((string)property.Value))
            {
                return (string)property.Value;
            }
            return null;
        }

        private static IEnumerable<EdmProperty> Properties(TypeUsage type)
        {
            return Properties(type.EdmType);
        }

        private static IEnumerable<EdmProperty> Properties(EdmType type)
        {
            var row = type as RowType;
            if (row != null) return row.Properties;
            var structural = type as StructuralType;
            if (structural != null) return structural.Members.OfType<EdmProperty>();
            throw new NotSupportedException("The type " + type.Name + " has no columns.");
        }

        /// <summary>The Firebird type for a cast; strings without a length get the longest VARCHAR (for parameters) or a text BLOB.</summary>
        internal static string SqlType(TypeUsage type, bool forValue)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
            {
                throw new NotSupportedException("The Firebird provider cannot cast to " + type.EdmType.Name + ".");
            }
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                    return "SMALLINT";
                case PrimitiveTypeKind.Int32: return "INTEGER";
                case PrimitiveTypeKind.Int64: return "BIGINT";
                case PrimitiveTypeKind.Single: return "FLOAT";
                case PrimitiveTypeKind.Double: return "DOUBLE PRECISION";
                case PrimitiveTypeKind.Decimal:
                    {
                        int precision, scale;
                        if (!FbProviderManifest.TryGetInt(type, "Precision", out precision)) precision = 18;
                        if (!FbProviderManifest.TryGetInt(type, "Scale", out scale)) scale = 4;
                        return "DECIMAL(" + Math.Min(precision, 18) + ", " + Math.Min(scale, 18) + ")";
                    }
                case PrimitiveTypeKind.String:
                    {
                        int max;
                        if (FbProviderManifest.TryGetInt(type, "MaxLength", out max) && max <= FbProviderManifest.MaxVarcharLength)
                        {
                            return "VARCHAR(" + max + ") CHARACTER SET UTF8";
                        }
                        return forValue ? "VARCHAR(8191) CHARACTER SET UTF8" : "BLOB SUB_TYPE TEXT CHARACTER SET UTF8";
                    }
                case PrimitiveTypeKind.Binary: return "BLOB SUB_TYPE BINARY";
                case PrimitiveTypeKind.DateTime: return "TIMESTAMP";
                case PrimitiveTypeKind.Time: return "TIME";
                case PrimitiveTypeKind.Guid: return "CHAR(16) CHARACTER SET OCTETS";
                default:
                    throw new NotSupportedException("The Firebird provider has no type for " + primitive.PrimitiveTypeKind + ".");
            }
        }

        #endregion
    }
}
