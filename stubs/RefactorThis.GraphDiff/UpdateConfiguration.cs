// A small working replacement for the GraphDiff members this project calls, written for this project:
// the mapping configuration of UpdateGraph (which navigation members are merged, and how).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace RefactorThis.GraphDiff
{
    /// <summary>Describes, inside the mapping expression of UpdateGraph, which members of T are part of the graph.</summary>
    public interface IUpdateConfiguration<T>
    {
    }

    public static class UpdateConfigurationExtensions
    {
        /// <summary>A referenced entity that belongs to the parent: inserted, updated or deleted with it.</summary>
        public static IUpdateConfiguration<T> OwnedEntity<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, T2>> expression)
        {
            return config;
        }

        public static IUpdateConfiguration<T> OwnedEntity<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, T2>> expression, Expression<Func<IUpdateConfiguration<T2>, object>> mapping)
        {
            return config;
        }

        /// <summary>Child entities that belong to the parent: added, updated, and deleted when missing from the new graph.</summary>
        public static IUpdateConfiguration<T> OwnedCollection<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, ICollection<T2>>> expression)
        {
            return config;
        }

        public static IUpdateConfiguration<T> OwnedCollection<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, ICollection<T2>>> expression, Expression<Func<IUpdateConfiguration<T2>, object>> mapping)
        {
            return config;
        }

        /// <summary>A referenced entity that exists on its own: only the reference is set, the entity itself is not changed.</summary>
        public static IUpdateConfiguration<T> AssociatedEntity<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, T2>> expression)
        {
            return config;
        }

        /// <summary>Entities that exist on their own: only the links (e.g. rows of a join table) are added and removed.</summary>
        public static IUpdateConfiguration<T> AssociatedCollection<T, T2>(this IUpdateConfiguration<T> config, Expression<Func<T, ICollection<T2>>> expression)
        {
            return config;
        }
    }

    internal enum MemberKind
    {
        OwnedEntity,
        OwnedCollection,
        AssociatedEntity,
        AssociatedCollection
    }

    /// <summary>One mapped navigation member, read from the mapping expression.</summary>
    internal sealed class GraphMember
    {
        public PropertyInfo Property;
        public MemberKind Kind;
        public List<GraphMember> Children = new List<GraphMember>();

        public static List<GraphMember> Parse(LambdaExpression mapping)
        {
            var result = new List<GraphMember>();
            if (mapping != null)
            {
                Collect(mapping.Body, result);
            }
            return result;
        }

        private static void Collect(Expression expression, List<GraphMember> result)
        {
            while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            var call = expression as MethodCallExpression;
            if (call == null || call.Method.DeclaringType != typeof(UpdateConfigurationExtensions))
            {
                return;
            }
            Collect(call.Arguments[0], result);
            var member = new GraphMember
            {
                Kind = (MemberKind)Enum.Parse(typeof(MemberKind), call.Method.Name),
                Property = MemberOf(Lambda(call.Arguments[1]))
            };
            if (call.Arguments.Count > 2)
            {
                Collect(Lambda(call.Arguments[2]).Body, member.Children);
            }
            result.Add(member);
        }

        private static LambdaExpression Lambda(Expression expression)
        {
            while (expression.NodeType == ExpressionType.Quote)
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            return (LambdaExpression)expression;
        }

        private static PropertyInfo MemberOf(LambdaExpression selector)
        {
            var body = selector.Body;
            while (body.NodeType == ExpressionType.Convert)
            {
                body = ((UnaryExpression)body).Operand;
            }
            var property = (body as MemberExpression)?.Member as PropertyInfo;
            if (property == null)
            {
                throw new NotSupportedException("An UpdateGraph mapping must select a property of the entity: " + selector);
            }
            return property;
        }
    }
}
