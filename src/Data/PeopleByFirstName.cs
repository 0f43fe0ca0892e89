using System;
using System.Collections.Generic;
using Microsoft.Phone.UserData;

namespace Forward_Contact.Data
{
    public class PeopleByFirstName : List<PeopleInGroup>
    {
        Dictionary<int, Contact> _personLookup = new Dictionary<int, Contact>();

        /// <summary>
        /// Builds one group per character in Groups, in that order, then files each contact by the
        /// lower-cased first character of its display name.
        /// </summary>
        public PeopleByFirstName(IEnumerable<Contact> People)
        {
            // Create a dictionary for the groups;
            Dictionary<string, PeopleInGroup> _peopleInGroups = new Dictionary<string, PeopleInGroup>();

            // We want a group for each letter character, plus one for # and one for everything else
            foreach (char c in Groups)
            {
                PeopleInGroup _peopleInThisGroup = new PeopleInGroup(c.ToString());

                // Add it to the list
                base.Add(_peopleInThisGroup);

                //Add it to the dictionary
                _peopleInGroups[c.ToString()] = _peopleInThisGroup;
            }

            // Now add each person to a group based on their initials
            foreach (Contact person in People)
            {
                // An empty DisplayName has no initial and goes to '#'.
                char firstLetter = person.DisplayName.Length == 0 ? '#' : char.ToLower(person.DisplayName.ToCharArray()[0]);

                // This "group" is a string of one character, the initial
                if (firstLetter < 'a' || firstLetter > 'z')
                {
                    // Digits, punctuation and non-ASCII letters such as 'é' all fall outside
                    // 'a'..'z' and go to '#', so every key exists in the dictionary.
                    firstLetter = '#';
                }

                _peopleInGroups[firstLetter.ToString()].Add(person);
            }
        }
        /// <summary>
        /// Index 0 is '#', the catch-all for names not starting with a-z; 27 groups in all, created
        /// even when empty.
        /// </summary>
        static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";

    }
}
