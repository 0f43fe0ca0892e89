/*
 * Checks that PeopleByFirstName puts contacts into 27 groups keyed "#" then "a" to "z", filing a
 * name under its lower-cased first letter and sending digits, accented letters and empty names to
 * "#".
 */
using System.Linq;
using Forward_Contact.Data;
using Microsoft.Phone.UserData;
using Xunit;

namespace Forward_Contact.Tests
{
    public class PeopleByFirstNameTests
    {
        [Fact]
        public void GroupsContactsByLowerCasedInitialWithHashForTheRest()
        {
            Contact ann = new Contact("Ann"), bob = new Contact("bob"), zoe = new Contact("Zoe");
            Contact digit = new Contact("7 Eleven"), accented = new Contact("Élise"), unnamed = new Contact("");

            PeopleByFirstName groups = new PeopleByFirstName(new[] { ann, digit, zoe, bob, accented, unnamed });

            Assert.Equal("#abcdefghijklmnopqrstuvwxyz".Select(c => c.ToString()), groups.Select(g => g.Key));
            // Matches the input order (digit, accented, unnamed), so each group must keep the
            // order contacts were given.
            Assert.Equal(new[] { digit, accented, unnamed }, groups[0]);
            Assert.Equal(new[] { ann }, groups[1]);
            Assert.Equal(new[] { bob }, groups[2]);
            Assert.Equal(new[] { zoe }, groups[26]);
            // The four groups checked above already hold all six contacts, so the other 23 groups
            // must be empty.
            Assert.Equal(6, groups.Sum(g => g.Count));
        }
    }
}
