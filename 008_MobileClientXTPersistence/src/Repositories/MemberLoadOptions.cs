/*
 * Describes which members of a domain object graph to load: a flag for the whole graph, plus
 * optional lists of member expressions to ignore or to include exclusively. The Add methods return
 * the same instance, so calls can be chained. Both lists stay null until their first Add, and
 * LoadAnything and Contains treat a null list as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MobileClientXT.Foundation;
// VisibleForIntegrationTest

namespace MobileClientXT.Persistence.Repositories
{
    public class MemberLoadOptions<TDomainType>
    {
        public bool LoadMembers { get; private set; } // If true, complete graph of TDomainType will be loaded
        public List<Expression<Func<TDomainType, object>>> IgnoreMembers { get; private set; } // List of Expressions of members to ignore
        public List<Expression<Func<TDomainType, object>>> ExclusiveMembers { get; private set; } // List of Expressions of members to exclusively include

        public MemberLoadOptions(bool loadAllMembers)
        {
            this.LoadMembers = loadAllMembers;
        }

        public MemberLoadOptions() 
        {
            this.LoadMembers = false;
        }

        public MemberLoadOptions<TDomainType> AddIgnoreMember(Expression<Func<TDomainType, Object>> ignoreMember)
        {
            // The list is created lazily, so a fresh instance has null lists. Duplicate
            // expressions are appended without any check.
            if (this.IgnoreMembers == null) this.IgnoreMembers = new List<Expression<Func<TDomainType, object>>>();
            this.IgnoreMembers.Add(ignoreMember);
            return this;
        }

        public MemberLoadOptions<TDomainType> AddExclusiveMember(Expression<Func<TDomainType, Object>> exclusiveMembers)
        {
            if (this.ExclusiveMembers == null) this.ExclusiveMembers = new List<Expression<Func<TDomainType, object>>>();
            this.ExclusiveMembers.Add(exclusiveMembers);
            return this;
        }

        public bool LoadAnything
        {
            get
            {
                // True as soon as any option is set; for example, new
                // MemberLoadOptions<T>().AddIgnoreMember(x => x.A) gives true although LoadMembers
                // is false.
                return this.LoadMembers || (this.IgnoreMembers != null && this.IgnoreMembers.Count > 0) || (this.ExclusiveMembers != null && this.ExclusiveMembers.Count > 0);
            }
        }

        [VisibleForIntegrationTest]
        public bool Contains(Expression<Func<TDomainType, object>> element, List<Expression<Func<TDomainType, object>>> members)
        {
            // A null or empty list matches nothing; otherwise each stored expression is compared
            // with the given one through LambdaEquals.
            if (members == null || members.Count == 0) return false;

            // ... wenn vorhanden, dann suche und gib das Ergebnis zurueck
            return members.Any(expression => expression.LambdaEquals(element));
        }
    }
}
