// Tests of the rules of the iBATIS.NET replacement (stubs/IBatisNet) on a real embedded Firebird database.
using System;
using System.Collections.Generic;
using IBatisNet.DataMapper;
using Xunit;

namespace IBatisNet.Tests
{
    /// <summary>
    /// Each test gets its own database and mapper.
    /// </summary>
    public class SqlMapperTests : IDisposable
    {
        private readonly Database db = new Database();

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>
        /// Only Anna has an owner (B7). Bert is inactive and an Inspector, while Anna and Cleo are
        /// active Operators.
        /// </summary>
        private void InsertSamples()
        {
            db.Mapper.Insert("insertPerson", new Person { Id = "1", Name = "Anna", Active = true, Kind = PersonKind.Operator, Owner = new Owner { Id = "B7" } });
            db.Mapper.Insert("insertPerson", new Person { Id = "2", Name = "Bert", Active = false, Kind = PersonKind.Inspector });
            db.Mapper.Insert("insertPerson", new Person { Id = "3", Name = "Cleo", Active = true, Kind = PersonKind.Operator });
        }

        [Fact]
        public void Insert_and_select_go_through_parameters_result_map_and_type_handler()
        {
            InsertSamples();

            // The raw read shows that the handler wrote "J" for true.
            Assert.Equal("J", db.Execute("SELECT ACTIVE FROM PERSONS WHERE ID = '1'"));
            // The parameter map supplies the table name and an id, which select one row.
            var anna = db.Mapper.QueryForObject<Person>("getPersons", new Dictionary<string, object> { { "tableName", "PERSONS" }, { "id", "1" } });
            Assert.Equal("Anna", anna.Name);
            Assert.True(anna.Active);
            Assert.Equal(PersonKind.Operator, anna.Kind);
            Assert.Equal("B7", anna.Owner.Id);

            var bert = db.Mapper.QueryForObject<Person>("getPersons", new Dictionary<string, object> { { "tableName", "PERSONS" }, { "id", "2" } });
            Assert.False(bert.Active);
            // A row without OWNER_ID still yields an Owner object, with a null Id.
            Assert.Null(bert.Owner.Id);
            // countPersons takes no parameter object.
            Assert.Equal(3, db.Mapper.QueryForObject<int>("countPersons", null));
        }

        [Fact]
        public void Dynamic_elements_render_only_the_conditions_present()
        {
            InsertSamples();
            var table = new Dictionary<string, object> { { "tableName", "PERSONS" } };

            // With only tableName given, no condition is rendered, so all 3 rows come back.
            Assert.Equal(3, db.Mapper.QueryForList<Person>("getPersons", table).Count);

            var byNames = new Dictionary<string, object>(table) { { "names", new List<string> { "Bert", "Cleo" } } };
            // The names list selects Bert and Cleo.
            Assert.Equal(new[] { "Bert", "Cleo" }, Names(db.Mapper.QueryForList<Person>("getPersons", byNames)));

            var byNamesAndKind = new Dictionary<string, object>(byNames) { { "kind", PersonKind.Operator } };
            // Adding kind Operator removes Bert, who is an Inspector.
            Assert.Equal(new[] { "Cleo" }, Names(db.Mapper.QueryForList<Person>("getPersons", byNamesAndKind)));

            var emptyNames = new Dictionary<string, object>(table) { { "names", new List<string>() } };
            // An empty names list renders no condition, so all 3 rows come back rather than none.
            Assert.Equal(3, db.Mapper.QueryForList<Person>("getPersons", emptyNames).Count);
        }

        [Fact]
        public void Rollback_discards_and_commit_keeps_the_thread_transaction()
        {
            // BeginTransaction opens a session tied to the current thread, which LocalSession
            // returns.
            db.Mapper.BeginTransaction();
            db.Mapper.Insert("insertPerson", new Person { Id = "1", Name = "Anna" });
            Assert.True(db.Mapper.LocalSession.IsTransactionStart);
            ISqlMapSession otherThreadSession = db.Mapper.LocalSession;
            // The other thread sees no session, which shows the session is per thread.
            var other = new System.Threading.Thread(() => otherThreadSession = db.Mapper.LocalSession);
            other.Start();
            other.Join();
            Assert.Null(otherThreadSession);
            // The rollback discards the insert and ends the session, so LocalSession is null again
            // and the count is 0.
            db.Mapper.RollBackTransaction();
            Assert.Null(db.Mapper.LocalSession);
            Assert.Equal(0, db.Mapper.QueryForObject<int>("countPersons", null));

            db.Mapper.BeginTransaction();
            db.Mapper.Insert("insertPerson", new Person { Id = "1", Name = "Anna" });
            // A second BeginTransaction on the same thread throws. The first transaction stays
            // open, and its commit keeps the row.
            Assert.Throws<DataMapperException>(() => db.Mapper.BeginTransaction());
            db.Mapper.CommitTransaction();
            Assert.Equal(1, db.Mapper.QueryForObject<int>("countPersons", null));
        }

        [Fact]
        public void QueryForObject_rejects_several_rows()
        {
            InsertSamples();

            // Without an id the statement returns 3 rows, which QueryForObject refuses.
            Assert.Throws<DataMapperException>(() => db.Mapper.QueryForObject<Person>("getPersons", new Dictionary<string, object> { { "tableName", "PERSONS" } }));
        }

        /// <summary>
        /// The names are copied in list order, so the comparisons above also check row order.
        /// </summary>
        private static string[] Names(IList<Person> persons)
        {
            var names = new string[persons.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = persons[i].Name;
            return names;
        }
    }
}
