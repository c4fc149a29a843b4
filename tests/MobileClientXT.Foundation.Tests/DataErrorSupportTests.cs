/*
 * Checks DataErrorSupport, which validates an object through rules registered per member name. The
 * indexer gives that member's message, and Error joins the messages of all members with CRLF.
 * Rules run again on every read, so correcting the object empties Error without registering
 * anything anew.
 */
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    public class DataErrorSupportTests
    {
        private class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        [Fact]
        public void RulesOfAMemberAreJoinedAndErrorCollectsAllMembers()
        {
            var person = new Person { Name = "", Age = -1 };
            var support = new DataErrorSupport(person)
                .AddValidationRule("Name", (o, m) => string.IsNullOrEmpty(((Person)o).Name) ? "Name fehlt" : null)
                .AddValidationRule("Age", (o, m) => ((Person)o).Age < 0 ? m + " negativ" : null);

            Assert.Equal("Name fehlt", support["Name"]);
            // The rule receives the member name as its second argument, so "Age" plus " negativ"
            // forms this message.
            Assert.Equal("Age negativ", support["Age"]);
            // A member with no rules gives an empty string, not null.
            Assert.Equal(string.Empty, support["Unknown"]);
            Assert.Equal("Name fehlt\r\nAge negativ", support.Error);

            person.Name = "Meier";
            person.Age = 3;
            Assert.Equal(string.Empty, support.Error);
        }
    }
}
