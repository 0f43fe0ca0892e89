// Stand-in for the phone's contact store type Microsoft.Phone.UserData.Contact, which only the phone
// has: just the DisplayName that src/Data reads, given by a test through the constructor.
namespace Microsoft.Phone.UserData
{
    public class Contact
    {
        public Contact(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }
}
