// Stand-in for the TombstoneHelper library, which no NuGet registry reachable here serves: only
// the two page extensions that MainPage calls. SaveState keeps the text typed into the page's named
// text boxes in the page's State dictionary; RestoreState puts it back when the page is built again
// after the app was tombstoned.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace TombstoneHelper
{
    public static class PageStateExtensions
    {
        const string KeyPrefix = "TombstoneHelper.TextBox.";

        public static void SaveState(this PhoneApplicationPage page)
        {
            foreach (TextBox box in NamedTextBoxes(page.Content))
            {
                page.State[KeyPrefix + box.Name] = box.Text;
            }
        }

        public static void RestoreState(this PhoneApplicationPage page)
        {
            foreach (TextBox box in NamedTextBoxes(page.Content))
            {
                object text;
                if (page.State.TryGetValue(KeyPrefix + box.Name, out text))
                {
                    box.Text = (string)text;
                }
            }
        }

        // Walks the page's own element tree, which exists from InitializeComponent on, before the
        // page is shown.
        static IEnumerable<TextBox> NamedTextBoxes(UIElement element)
        {
            TextBox box = element as TextBox;
            if (box != null && !string.IsNullOrEmpty(box.Name))
            {
                yield return box;
            }

            List<UIElement> children = new List<UIElement>();
            if (element is Panel)
            {
                children.AddRange(((Panel)element).Children);
            }
            else if (element is ContentControl)
            {
                children.Add(((ContentControl)element).Content as UIElement);
            }
            else if (element is Border)
            {
                children.Add(((Border)element).Child);
            }

            foreach (UIElement child in children)
            {
                if (child == null)
                    continue;
                foreach (TextBox inner in NamedTextBoxes(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
