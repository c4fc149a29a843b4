using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Conventions;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Added for this project: the migrations were written for a FluentMigrator that created a
    /// column as nullable unless it said <c>.NotNullable()</c>; newer versions make it NOT NULL.
    /// The runner finds this convention set in the migrations' assembly and uses it instead of
    /// the default one, so columns without a nullability stay nullable (primary keys excepted).
    /// </summary>
    public class NullableColumnsConventionSet : DefaultConventionSet
    {
        public NullableColumnsConventionSet()
        {
            ColumnsConventions.Add(new NullableColumnsConvention());
        }

        private class NullableColumnsConvention : IColumnsConvention
        {
            public IColumnsExpression Apply(IColumnsExpression expression)
            {
                foreach (var column in expression.Columns)
                {
                    if (column.IsNullable == null && !column.IsPrimaryKey)
                    {
                        column.IsNullable = true;
                    }
                }

                return expression;
            }
        }
    }
}
