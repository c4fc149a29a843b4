// A small working replacement for the GraphDiff members this project calls, written for this project:
// UpdateGraph merges a detached entity (and the members named in its mapping) into a DbContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

namespace RefactorThis.GraphDiff
{
    /// <summary>
    /// Merges a detached object graph into a DbContext: UpdateGraph turns the mapping expression
    /// into a tree of GraphMember entries and GraphMerger walks the entity along it. Each entity is
    /// matched to a stored one with the key values read from the context's object-space metadata,
    /// and a null or empty-string key counts as not stored. An unmatched root goes through AddNew,
    /// which adds it with its owned members and turns every other newly added entry back to
    /// Unchanged. A matched one gets the given scalar values; each mapped navigation is loaded
    /// first. Owned children are then merged by key, added or deleted, while associated ones only
    /// have their links changed.
    /// </summary>
    public static class DbContextExtensions
    {
        /// <summary>
        /// Merges a detached entity into the context: an entity whose key is not in the database is added (entities
        /// it references outside owned members are attached as existing ones); otherwise the stored entity is loaded and
        /// gets the scalar values of the given one, and the members of the mapping are merged as owned or associated.
        /// Returns the entity the context tracks. SaveChanges writes the result.
        /// </summary>
        public static T UpdateGraph<T>(this DbContext context, T entity, Expression<Func<IUpdateConfiguration<T>, object>> mapping = null) where T : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            var merger = new GraphMerger(context);
            return (T)merger.Merge(entity, GraphMember.Parse(mapping));
        }
    }

    internal sealed class GraphMerger
    {
        private readonly DbContext context;
        private readonly ObjectContext objectContext;

        public GraphMerger(DbContext context)
        {
            this.context = context;
            objectContext = ((IObjectContextAdapter)context).ObjectContext;
        }

        public object Merge(object entity, List<GraphMember> members)
        {
            var existing = FindStored(entity);
            if (existing == null)
            {
                AddNew(entity, members);
                return entity;
            }
            if (!ReferenceEquals(existing, entity))
            {
                MergeInto(existing, entity, members);
            }
            return existing;
        }

        private void MergeInto(object existing, object updated, List<GraphMember> members)
        {
            context.Entry(existing).CurrentValues.SetValues(updated);
            foreach (var member in members)
            {
                var newValue = member.Property.GetValue(updated, null);
                switch (member.Kind)
                {
                    case MemberKind.AssociatedEntity:
                        context.Entry(existing).Reference(member.Property.Name).Load();
                        member.Property.SetValue(existing, newValue == null ? null : Associated(newValue), null);
                        break;
                    case MemberKind.AssociatedCollection:
                        {
                            context.Entry(existing).Collection(member.Property.Name).Load();
                            var stored = Collection(existing, member);
                            var wanted = Items(newValue).Select(Associated).ToList();
                            foreach (var item in Items(stored).Where(s => !wanted.Any(w => SameKey(s, w))).ToList())
                            {
                                Remove(stored, item);
                            }
                            foreach (var item in wanted.Where(w => !Items(stored).Any(s => SameKey(s, w))))
                            {
                                Add(stored, item);
                            }
                            break;
                        }
                    case MemberKind.OwnedEntity:
                        {
                            context.Entry(existing).Reference(member.Property.Name).Load();
                            var stored = member.Property.GetValue(existing, null);
                            if (stored != null && newValue != null && SameKey(stored, newValue))
                            {
                                LoadChildren(stored, member.Children);
                                MergeInto(stored, newValue, member.Children);
                                break;
                            }
                            if (stored != null)
                            {
                                context.Set(ObjectContext.GetObjectType(stored.GetType())).Remove(stored);
                            }
                            if (newValue != null)
                            {
                                AddNew(newValue, member.Children);
                            }
                            member.Property.SetValue(existing, newValue, null);
                            break;
                        }
                    case MemberKind.OwnedCollection:
                        {
                            context.Entry(existing).Collection(member.Property.Name).Load();
                            var stored = Collection(existing, member);
                            var newItems = Items(newValue).ToList();
                            foreach (var item in Items(stored).Where(s => !newItems.Any(n => SameKey(s, n))).ToList())
                            {
                                Remove(stored, item);
                                context.Set(ObjectContext.GetObjectType(item.GetType())).Remove(item);
                            }
                            foreach (var item in newItems)
                            {
                                var match = Items(stored).FirstOrDefault(s => SameKey(s, item));
                                if (match != null)
                                {
                                    LoadChildren(match, member.Children);
                                    MergeInto(match, item, member.Children);
                                }
                                else
                                {
                                    AddNew(item, member.Children);
                                    Add(stored, item);
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>Loads the mapped members of a stored child before it is merged.</summary>
        private void LoadChildren(object stored, List<GraphMember> members)
        {
            foreach (var member in members)
            {
                if (member.Kind == MemberKind.OwnedCollection || member.Kind == MemberKind.AssociatedCollection)
                {
                    context.Entry(stored).Collection(member.Property.Name).Load();
                }
                else
                {
                    context.Entry(stored).Reference(member.Property.Name).Load();
                }
            }
        }

        /// <summary>Adds a new entity with its owned members; everything else it references is taken as existing.</summary>
        private void AddNew(object entity, List<GraphMember> members)
        {
            var owned = new HashSet<object>(ReferenceComparer.Instance);
            PrepareNew(entity, members, owned);
            var before = new HashSet<object>(context.ChangeTracker.Entries().Select(e => e.Entity), ReferenceComparer.Instance);
            context.Set(ObjectContext.GetObjectType(entity.GetType())).Add(entity);
            foreach (var entry in context.ChangeTracker.Entries().ToList())
            {
                if (entry.State == EntityState.Added && !owned.Contains(entry.Entity) && !before.Contains(entry.Entity))
                {
                    entry.State = EntityState.Unchanged;
                }
            }
        }

        private void PrepareNew(object entity, List<GraphMember> members, HashSet<object> owned)
        {
            owned.Add(entity);
            foreach (var member in members)
            {
                var value = member.Property.GetValue(entity, null);
                if (value == null)
                {
                    continue;
                }
                switch (member.Kind)
                {
                    case MemberKind.AssociatedEntity:
                        member.Property.SetValue(entity, Associated(value), null);
                        break;
                    case MemberKind.AssociatedCollection:
                        {
                            var items = Items(value).Select(Associated).ToList();
                            var collection = Collection(entity, member);
                            foreach (var item in Items(collection).ToList())
                            {
                                Remove(collection, item);
                            }
                            foreach (var item in items)
                            {
                                Add(collection, item);
                            }
                            break;
                        }
                    case MemberKind.OwnedEntity:
                        PrepareNew(value, member.Children, owned);
                        break;
                    case MemberKind.OwnedCollection:
                        foreach (var item in Items(value))
                        {
                            PrepareNew(item, member.Children, owned);
                        }
                        break;
                }
            }
        }

        /// <summary>The tracked or stored entity with the key of the given one; the given one attached if there is none.</summary>
        private object Associated(object entity)
        {
            var stored = FindStored(entity);
            if (stored != null)
            {
                return stored;
            }
            context.Set(ObjectContext.GetObjectType(entity.GetType())).Attach(entity);
            return entity;
        }

        private object FindStored(object entity)
        {
            var type = ObjectContext.GetObjectType(entity.GetType());
            var set = context.Set(type);
            var keys = KeyValues(entity);
            if (keys.Any(k => k == null || (k is string && ((string)k).Length == 0)))
            {
                return null;
            }
            var found = set.Find(keys);
            return found != null && type.IsInstanceOfType(found) ? found : null;
        }

        private bool SameKey(object a, object b)
        {
            return ReferenceEquals(a, b) || KeyValues(a).SequenceEqual(KeyValues(b));
        }

        private object[] KeyValues(object entity)
        {
            var type = ObjectContext.GetObjectType(entity.GetType());
            // Builds the model (and the object metadata of the type) before it is read.
            var unused = context.Set(type).Local;
            var workspace = objectContext.MetadataWorkspace;
            workspace.LoadFromAssembly(type.Assembly);
            var items = (ObjectItemCollection)workspace.GetItemCollection(DataSpace.OSpace);
            var entityType = workspace.GetItems<EntityType>(DataSpace.OSpace).FirstOrDefault(e => items.GetClrType(e) == type);
            if (entityType == null)
            {
                throw new InvalidOperationException("The type " + type + " is not an entity of this context.");
            }
            return entityType.KeyMembers.Select(k => type.GetProperty(k.Name).GetValue(entity, null)).ToArray();
        }

        private static object Collection(object owner, GraphMember member)
        {
            var collection = member.Property.GetValue(owner, null);
            if (collection == null)
            {
                throw new InvalidOperationException("The collection " + member.Property.Name + " of " + owner.GetType().Name + " is null.");
            }
            return collection;
        }

        private static IEnumerable<object> Items(object collection)
        {
            return collection == null ? Enumerable.Empty<object>() : ((IEnumerable)collection).Cast<object>().ToList();
        }

        private static void Add(object collection, object item)
        {
            collection.GetType().GetMethod("Add").Invoke(collection, new[] { item });
        }

        private static void Remove(object collection, object item)
        {
            collection.GetType().GetMethod("Remove").Invoke(collection, new[] { item });
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
