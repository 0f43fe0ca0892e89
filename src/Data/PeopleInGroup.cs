/*
 * A contact list labelled by a one-character Key; PeopleByFirstName builds one per letter and '#',
 * and HasItems reports whether it is non-empty.
 */
using System.Collections.Generic;
using Microsoft.Phone.UserData;


namespace Forward_Contact.Data
{
    public class PeopleInGroup : List<Contact>
    {
        public PeopleInGroup(string category)
        {
            Key = category;
        }

        public string Key { get; set; }

        public bool HasItems
        {
            get
            {
                return (this.Count > 0);
            }
        }
    }
}
