using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Persistence.DBProfile;

namespace MobileClientXT.Persistence.Repositories
{
    /// <summary>
    /// The repository base class.
    /// </summary>
    public class RepositoryBase
    {
        /// <summary>
        /// Gets or sets the DataBase profile manager.
        /// </summary>
        /// <value>
        /// The DataBase profile manager.
        /// </value>
        protected IDataBaseProfileManager DataBaseProfileManager;

        /// <summary>
        /// Gets or sets the name of the base table.
        /// </summary>
        /// <value>
        /// The name of the base table.
        /// </value>
        protected string BaseTableName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryBase"/> class.
        /// </summary>
        /// <param name="dataBaseProfileManager">The data base profile manager.</param>
        public RepositoryBase(IDataBaseProfileManager dataBaseProfileManager)
        {
            DataBaseProfileManager = dataBaseProfileManager;
        }

        /// <summary>
        /// Loads the and assign member.
        /// </summary>
        /// <typeparam name="TDomainType">The type of the domain type.</typeparam>
        /// <typeparam name="TReturnType">The type of the return type.</typeparam>
        /// <param name="baseObject">The base object.</param>
        /// <param name="currentMember">The current member.</param>
        /// <param name="memberLoadOptions">The member load options.</param>
        /// <param name="loadFunc">The load function.</param>
        protected void LoadAndAssignMember<TDomainType, TReturnType>(TDomainType baseObject,
            Expression<Func<TDomainType, TReturnType>> currentMember, MemberLoadOptions<TDomainType> memberLoadOptions,
            Func<TReturnType> loadFunc)
        {
            if (loadFunc == null)
            {
                return;
            }

            // The member expression must be a direct property access such as x => x.Address; a
            // method call or a field access fails the cast or the PropertyInfo lookup and throws
            // instead of loading.
            if (CanLoadMember(currentMember, memberLoadOptions))
            {
                (((MemberExpression)currentMember.Body).Member as PropertyInfo).SetValue(baseObject, loadFunc(), null);
            }
        }

        /// <summary>
        /// Determines whether this instance [can load member] the specified current member.
        /// </summary>
        /// <typeparam name="TDomainType">The type of the domain type.</typeparam>
        /// <typeparam name="TReturnType">The type of the return type.</typeparam>
        /// <param name="currentMember">The current member.</param>
        /// <param name="memberLoadOptions">The member load options.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can load member] the specified current member; otherwise, <c>false</c>.
        /// </returns>
        protected bool CanLoadMember<TDomainType, TReturnType>(Expression<Func<TDomainType, TReturnType>> currentMember,
            MemberLoadOptions<TDomainType> memberLoadOptions)
        {
            //when load options is null, abort
            if (memberLoadOptions == null)
            {
                return false;
            }

            //when load options indicates to load, continue
            if (memberLoadOptions.LoadMembers)
            {
                // LoadMembers overrides both lists, so every member is loaded regardless of
                // ExclusiveMembers or IgnoreMembers.
                return true;
            }

            //when load options is exclusive and contains member, continue
            if (memberLoadOptions.ExclusiveMembers != null &&
                memberLoadOptions.ExclusiveMembers.Any(m => ((MemberExpression)m.Body).Member.Name == ((MemberExpression)currentMember.Body).Member.Name))
            {
                // Members are matched by name only, so properties with the same name on different
                // types are treated as the same member.
                return true;
            }

            //when load options is not empty and do not contain member, continue
            if (memberLoadOptions.IgnoreMembers != null &&
                memberLoadOptions.IgnoreMembers.All(m => ((MemberExpression)m.Body).Member.Name != ((MemberExpression)currentMember.Body).Member.Name))
            {
                // An IgnoreMembers list that is present but empty lets every member load, because
                // All over an empty list is true. When both lists are null and LoadMembers is
                // false, nothing loads.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts the given tuples into the dict.
        /// </summary>
        /// <param name="queryParameter">The query parameter.</param>
        /// <param name="paramDict">The param dict.</param>
        protected void AddTuplesToDict(Tuple<string, object>[] queryParameter, IDictionary<string, object> paramDict)
        {
            if (queryParameter == null || paramDict == null)
            {
                return;
            }
            foreach (var param in queryParameter)
            {
                // Add throws on a duplicate key, so a parameter name that is already in the
                // dictionary, or repeated in the array, aborts the remaining additions part way
                // through.
                paramDict.Add(param.Item1, param.Item2);
            }
        }

        /// <summary>
        /// Sets up a DomainType object time stamp properties
        /// before inserting or updating in DB.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target.</typeparam>
        /// <param name="domainType">Type of the domain.</param>
        public void SetupObjectForStore<TTarget>(TTarget domainType) where TTarget : DomainType
        {
            // An empty Id marks a record that has never been stored. It gets both timestamps and
            // is initialized; a stored record only has UpdatedOn refreshed, so CreatedOn is kept.
            if (string.IsNullOrEmpty(domainType.Id))
            {
                // DateTime.Now is read twice, so CreatedOn and UpdatedOn can differ by a few ticks
                // on a new record.
                domainType.CreatedOn = DateTime.Now;
                domainType.UpdatedOn = DateTime.Now;
                domainType.Initialize();
            }
            else
            {
                domainType.UpdatedOn = DateTime.Now;
            }
        }

        /// <summary>
        /// Used to set up objects before inserting or updating in DB.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target.</typeparam>
        /// <param name="objects">The objects to set up.</param>
        /// <param name="customEntryAction">An action for custom object set up.</param>
        public void SetupObjectsForStore<TTarget>(IEnumerable<TTarget> objects, Action<TTarget> customEntryAction = null)
            where TTarget : DomainType
        {
            foreach (var obj in objects)
            {
                SetupObjectForStore(obj);
                if (customEntryAction != null)
                {
                    // The custom action runs after the timestamps are set, so it sees the stamped
                    // object and can overwrite those values.
                    customEntryAction(obj);
                }
            }
        }

        /// <summary>
        /// Gets the taetigkeit info for the given id in the given tablename
        /// </summary>
        /// <param name="id">The id of the taetigkeit.</param>
        /// <param name="tablename">The tablename the taetigkeit resides in.</param>
        /// <returns>The betrieb ids and the state of the taetigkeit.</returns>
        public TaetigkeitInfo GetTaetigkeitInfoByTable(string id, string tablename)
        {
            // The table name is concatenated into the SQL text because it cannot be a parameter,
            // so it must be a plain identifier: a letter or underscore, then letters, digits,
            // underscores or dollar signs. Null, empty or quoted names are rejected before any
            // connection is opened.
            if (tablename == null || !Regex.IsMatch(tablename, "^[A-Za-z_][A-Za-z0-9_$]*$"))
            {
                throw new ArgumentException("Invalid table name.", "tablename");
            }

            TaetigkeitInfo taetigkeitId;
            using (FbConnection localDbConnection = DataBaseProfileManager.GetConnectionService().GetConnection())
            {
                IEnumerable<TaetigkeitInfo> query =
                    localDbConnection.Query<TaetigkeitInfo>("SELECT b.ID as BetriebId, b.EXTERNALID as BetriebExternalId, t.STATE FROM " + tablename + " t JOIN BETRIEBE b ON t.BETRIEBE_ID=b.ID WHERE t.ID=@Id", new {Id = id});

                // Only the first row is returned. The result is null when the id matches no row or
                // the joined BETRIEBE row is absent, since the inner join drops the activity.
                taetigkeitId = query.FirstOrDefault();
            }
            return taetigkeitId;
        }

        /// <summary>
        /// Determines whether [the given object's external identifier] [exists].
        /// </summary>
        /// <param name="externalId">The external identifier.</param>
        /// <returns>
        ///   <c>true</c> if the given object's external identifier [exists]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.NotSupportedException">BaseTable Name must not be empty!</exception>
        public bool ExistsExternalId(string externalId)
        {
            // Derived repositories must set BaseTableName before calling this method; without it
            // there is no table to query.
            if (string.IsNullOrEmpty(BaseTableName))
            {
                throw new NotSupportedException("BaseTable Name must not be empty!");
            }

            bool isCountGreaterZero;

            using (FbConnection dbConnection = DataBaseProfileManager.GetConnectionService().GetConnection())
            {
                IEnumerable<int> query =
                    dbConnection.Query<int>("SELECT COUNT(t.ID) FROM " + BaseTableName + " t WHERE t.EXTERNAL_ID=@Id", new { Id = externalId });
                // COUNT always returns exactly one row, so First is safe here; the row count is
                // then reduced to a yes or no answer.
                isCountGreaterZero = query.First() > 0;
            }

            return isCountGreaterZero;
        }
    }
}
