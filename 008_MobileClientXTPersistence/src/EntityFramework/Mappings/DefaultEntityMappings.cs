/*
 * Extension methods that hold column rules shared by many entity mappings: base domain fields,
 * catalog entries, hierarchical catalog entries and transferable records. Each one is called from
 * a mapping's constructor on that mapping's own configuration. IgnoreAllBut works the other way
 * round: it turns a list of property selectors into Ignore calls, made through reflection, for
 * every other public property. The methods keep no state, and each call only adds settings to the
 * configuration it is given.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings
{
    public static class DefaultEntityMappings
    {
        /// <summary>
        /// Id is capped at 32 characters and PersistenceState is never stored. Pass ignoreDeleted
        /// false only for tables that actually have a Deleted column. isExternalCatalog, updateMetaFields and
        /// cascadeDelete describe the table for the callers; they change nothing in the model.
        /// </summary>
        public static void AddDefaultDomainTypeMappings<TEntity>(this EntityTypeConfiguration<TEntity> etc, bool ignoreDeleted = true, bool isExternalCatalog = false, bool updateMetaFields = false, bool cascadeDelete = false) where TEntity : DomainType
        {
            etc.Property(eb => eb.Id).HasMaxLength(32);
            // Ignore keeps PersistenceState out of the model entirely, so it gets no column and is
            // never loaded or saved.
            etc.Ignore(c => c.PersistenceState);
            if (ignoreDeleted)
            {
                etc.Ignore(c => c.Deleted);
            }
            else
            {
                // Property with no further settings keeps Deleted mapped with its default column
                // name.
                etc.Property(c => c.Deleted);
            }
        }

        /// <summary>
        /// Position, ShortName and ExternalId get explicit column names, so the other properties
        /// keep the default naming. Auswahl is stored only when ignoreAuswahl is false. isExternalCatalog and
        /// useUserAccessLevelValidation describe the catalog for the callers; they change nothing in the model.
        /// </summary>
        public static void AddDefaultCatalogEntryMappings<TCatalogEntity>(this EntityTypeConfiguration<TCatalogEntity> etc, bool ignoreAuswahl = true, bool isExternalCatalog = false, bool useUserAccessLevelValidation = true) where TCatalogEntity : CommonCatalogEntry
        {
            etc.Property(p => p.Position).HasColumnName("POS");
            etc.Property(p => p.Name).HasMaxLength(255);
            etc.Property(p => p.ShortName).HasColumnName("SHORTNAME").HasMaxLength(128);
            etc.Property(p => p.Code).HasMaxLength(128);
            etc.Property(p => p.ExternalId).HasColumnName("EXTERNALID");
            if (ignoreAuswahl)
            {
                etc.Ignore(p => p.Auswahl);
            }
            else
            {
                etc.Property(p => p.Auswahl);
            }
        }

        /// <summary>
        /// ParentExternalId gets the same 32-character limit as Id, while IsRoot and RealParentId
        /// are left out of the model and get no columns.
        /// </summary>
        public static void AddDefaultHierarchicalCatalogEntryMappings<TCatalogEntity>(this EntityTypeConfiguration<TCatalogEntity> etc) where TCatalogEntity : HierarchicalCatalogEntry
        {
            etc.Property(p => p.ParentExternalId).HasMaxLength(32);
            etc.Ignore(p => p.IsRoot);
            etc.Ignore(p => p.RealParentId);
        }
        
        public static void AddDefaultTransferableMappings<TTransferableEntity>(this EntityTypeConfiguration<TTransferableEntity> etc, bool useOldStateTextFieldName = true) where TTransferableEntity : Transferable
        {
            // ExternalId is capped at 32, the same limit AddDefaultDomainTypeMappings puts on Id.
            etc.Property(p => p.ExternalId).HasMaxLength(32);
            etc.Property(p => p.AdditionalStateText).HasMaxLength(128);

            // Stammdaten wie Mandant, Benutzer, Kundenrelatin -> haben noch den alten Spaltennamen
            if (useOldStateTextFieldName)
            {
                // Both calls change the same property configuration, so the length set above still
                // holds. With the flag false, the column keeps the default name for
                // AdditionalStateText.
                etc.Property(p => p.AdditionalStateText).HasColumnName("STATE_TEXT");
            }
        }

        /// <summary>
        /// Every public property whose name is not among the selectors is ignored. For example,
        /// selectors p =&gt; p.Id and p =&gt; p.Name on a type with Id, Name and Code lead to a
        /// single Ignore call, for Code.
        /// </summary>
        public static void IgnoreAllBut<TStructuralType>(this StructuralTypeConfiguration<TStructuralType> configuration, params Expression<Func<TStructuralType, object>>[] includes) where TStructuralType : class
        {
            // Only member names are compared in the loop below.
            List<MemberInfo> includeMembers = ConvertExpressionsToMembers(includes);
            Type type = typeof(TStructuralType);
            PropertyInfo[] properties = type.GetProperties();
            ParameterExpression parameterExpression = Expression.Parameter(type);
            Type configurationType = configuration.GetType();
            // Ignore is generic over the property type, so the open method is looked up once and
            // then closed for each property with MakeGenericMethod.
            MethodInfo ignoreMethodInfo = configurationType.GetMethod("Ignore");
            foreach (PropertyInfo property in properties)
            {
                if (!includeMembers.Any(member => member.Name == property.Name))
                {
                    MemberExpression memberExpression = Expression.Property(parameterExpression, property);
                    // This builds the typed lambda x => x.Property that Ignore expects, because
                    // the property type is known only at run time.
                    LambdaExpression lambdaExpression = Expression.Lambda(memberExpression, parameterExpression);
                    MethodInfo genericIgnoreMethodInfo = ignoreMethodInfo.MakeGenericMethod(property.PropertyType);
                    object[] methodParameters = new object[] { lambdaExpression };
                    genericIgnoreMethodInfo.Invoke(configuration, methodParameters);
                }
            }
        }

        private static List<MemberInfo> ConvertExpressionsToMembers<TStructuralType>(Expression<Func<TStructuralType, object>>[] expressions)
        {
            var result = new List<MemberInfo>();

            foreach (Expression<Func<TStructuralType, object>> expression in expressions)
            {
                Expression body = expression.Body;
                // A selector on a reference-type property has the member access itself as its
                // body.
                var m = body as MemberExpression;

                if (m == null)
                {
                    // For a value-type property such as an int, the conversion to object wraps the
                    // access in a Convert node, so the member is taken from its operand: p =>
                    // p.Count has the body Convert(p.Count).
                    var u = body as UnaryExpression;
                    m = u.Operand as MemberExpression;
                }
                result.Add(m.Member);
            }

            return result;
        }
    }
}
