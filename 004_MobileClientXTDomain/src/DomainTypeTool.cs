using System;
using System.Linq.Expressions;
using System.Reflection;
using MobileClientXT.Domain.Catalogs;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain
{
    public static class DomainTypeTool
    {
        public static void ForceSet<TDomain>(this TDomain target, Expression<Func<TDomain, object>> bindExpression, object value) where TDomain : DomainType
        {
            if (bindExpression == null)
                return;

            // The expression body must be a member access to a property, optionally wrapped in a
            // conversion; a field access makes these casts throw.
            UnaryExpression unaryExpression = bindExpression.Body as UnaryExpression;
            Expression body = unaryExpression != null && unaryExpression.NodeType == ExpressionType.Convert ? unaryExpression.Operand : bindExpression.Body;
            MemberExpression memberExpression = (MemberExpression)body;
            PropertyInfo propInfo = (PropertyInfo)memberExpression.Member;
            // Setting null first makes the value count as changed even when the same instance is
            // assigned again.
            propInfo.SetValue(target, null, null);
            propInfo.SetValue(target, value, null);
        }
    }
}
