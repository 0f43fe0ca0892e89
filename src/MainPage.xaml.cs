/*
 * Shows the contacts App loaded as a letter-grouped jump list and a searchable name list, and
 * forwards a chosen contact's details to Page2. Consent is stored in App.Settings under "access".
 * Granting it through Allow reloads the contacts, and a 500 ms DispatcherTimer polls App.loaded
 * until the asynchronous search finishes, then binds the lists. Selecting from either list passes
 * a display name to Forward, which looks the contact up in App.People and puts its fields into the
 * query string. The search view and the grouped view swap visibility, and the Searching flag tells
 * the back key to return to the grouped view instead of leaving the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using TombstoneHelper;
using Forward_Contact.Data;
using Microsoft.Phone.UserData;
using Microsoft.Phone;
using System.Windows.Threading;

namespace Forward_Contact
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Shared application object; its People list, loaded and access flags and Settings carry
        /// the contact state between this page and App.
        /// </summary>
        App app = ((App)Application.Current);
        /// <summary>
        /// Display names shown in the search list; the list is refilled in place, so rebinding
        /// SearchBuddies needs the null reset used below.
        /// </summary>
        List<string> FilterPeople = new List<string>();
        /// <summary>
        /// Polls App.loaded, because App's contact search completes asynchronously and only signals
        /// by setting that flag.
        /// </summary>
        DispatcherTimer t = new DispatcherTimer();
        /// <summary>
        /// Jump list whose group view is open; it is set when the view opens and cleared once the
        /// hide animation closes it.
        /// </summary>
        LongListSelector currentSelector;
        /// <summary>
        /// Replaced in MainPage_Loaded by the system tray's indicator, which is the one later
        /// visibility changes act on.
        /// </summary>
        ProgressIndicator pi = new ProgressIndicator();
        /// <summary>
        /// True while the search view is showing; OnBackKeyPress uses it to leave search mode
        /// instead of the page.
        /// </summary>
        bool Searching;

        public MainPage()
        {
            InitializeComponent();

            // LoadContacts read this from Settings; it is false when no value was ever stored,
            // because TryGetValue leaves the default, or when access was withdrawn.
            if (app.access == false)
            {
                MessageBoxResult result = MessageBox.Show("This App requires access to your Contact Data for forwarding" + Environment.NewLine + Environment.NewLine + "Allow this App to fetch Contact Data?", "Allow Contact Data access?", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    Allow();
                }
                else
                {
                    lblLoading.Text = "Can't access your Contact Data" + Environment.NewLine + Environment.NewLine + "Open Menu and allow this App to access your Contact Data and start forwarding";
                    pi.IsVisible = false;
                }
            }
            else
            {
                (this.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem).Text = "Disable Contact Data access";

            }
            // The Tick handler is wired only once here, so Allow, MainPage_Loaded and the disable
            // path can start and stop the same timer repeatedly.
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
            t.Tick += new EventHandler(t_Tick);
        }

        private void Allow()
        {
            // IsolatedStorageSettings.Add throws when the key already exists, so the old value is
            // removed first; Save persists it for later launches.
            this.app.Settings.Remove("access");
            this.app.Settings.Add("access", true);
            this.app.Settings.Save();
            this.app.access = true;
            // Cleared before reloading so the timer does not bind a list from an earlier search;
            // All_SearchCompleted sets it back to true.
            this.app.loaded = false;
            // Clears People and starts the asynchronous search; the setting must be stored first
            // because LoadContacts reads it from Settings.
            this.app.LoadContacts();

            lblLoading.Text = "Loading Windows Live Contacts...";
            pi.IsVisible = true;

            // The timer keeps ticking until loaded is true, then binds the lists.
            t.Start();
           
            (this.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem).Text = "Disable Contact Data access";

        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Restores control state that SaveState kept in OnNavigatedFrom, through the
            // TombstoneHelper extensions.
            this.RestoreState();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            this.SaveState();
        }

        //Show Progress Indicator (Loading Icon)
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // From here on pi is the system tray's indicator, so later IsVisible changes show or
            // hide the tray spinner.
            pi = SystemTray.ProgressIndicator;

            // The spinner turns only while contacts are loading, which needs access.
            pi.IsVisible = app.access;

            // At 500 ms, the lists appear at most about half a second after All_SearchCompleted
            // sets loaded.
            t.Interval = TimeSpan.FromMilliseconds(500);
            // Without access nothing loads; Allow() starts the timer once access is given.
            if (app.access)
                t.Start();
        }

        void t_Tick(object sender, EventArgs e)
        {
            // Until the search completes, a tick does nothing and the timer keeps running.
            if (app.loaded)
            {
                (sender as DispatcherTimer).Stop();

                // Groups each contact under its lowercase first letter or '#'; for example, a name
                // starting with 'B' lands in group 'b', and one starting with a digit lands in
                // '#'.
                PeopleByFirstName ppls = new PeopleByFirstName(app.People);
                this.buddies.ItemsSource = ppls;

                // Cleared first so that repeated loads do not append duplicate names.
                FilterPeople.Clear();
                foreach (Microsoft.Phone.UserData.Contact c in app.People)
                {
                    // The search list holds display names, not contacts, so Forward later finds
                    // the contact by name.
                    FilterPeople.Add(c.DisplayName);
                }
                SearchBuddies.ItemsSource = FilterPeople;

                lblLoading.Visibility = System.Windows.Visibility.Collapsed;


                pi.IsVisible = false;

                (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IsEnabled = true;
                pi.IsVisible = false;
            }

        }

        private void LongListSelector_GroupViewOpened(object sender, GroupViewOpenedEventArgs e)
        {
            // Kept so that GroupViewClosing and the hide animation's completion can scroll and
            // close this same selector.
            currentSelector = sender as LongListSelector;

            IEasingFunction easingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut };

            Storyboard _swivelIn = new Storyboard();

            // Each group tile turns from -60 to 0 degrees about the X axis over 300 ms, easing
            // out.
            ItemsControl _itemsControl = e.ItemsControl;
            foreach (object item in _itemsControl.Items)
            {
                // Containers that are not yet generated return null and are skipped, as are
                // containers whose first visual child is not a Border.
                UIElement element = _itemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                if (null == element)
                    continue;

                Border border = VisualTreeHelper.GetChild(element, 0) as Border;
                if (null == border)
                    continue;

                DoubleAnimationUsingKeyFrames keyframes = new DoubleAnimationUsingKeyFrames();
                EasingDoubleKeyFrame keyFrameFrom = new EasingDoubleKeyFrame
                {
                    KeyTime = TimeSpan.FromMilliseconds(0),
                    Value = -60,
                    EasingFunction = easingFunction
                };

                EasingDoubleKeyFrame keyFrameTo = new EasingDoubleKeyFrame
                {
                    KeyTime = TimeSpan.FromMilliseconds(300),
                    Value = 0,
                    EasingFunction = easingFunction
                };

                keyframes.KeyFrames.Add(keyFrameFrom);
                keyframes.KeyFrames.Add(keyFrameTo);

                Storyboard.SetTargetProperty(keyframes, new PropertyPath(PlaneProjection.RotationXProperty));
                // RotationX is a PlaneProjection property, so a tile animates only where its
                // Border carries a PlaneProjection as its Projection.
                Storyboard.SetTarget(keyframes, border.Projection);

                _swivelIn.Children.Add(keyframes);
            }



            _swivelIn.Begin();
        }

        private void LongListSelector_GroupViewClosing(object sender, GroupViewClosingEventArgs e)
        {
            // Cancelling keeps the group view open so the swivel-out animation can play;
            // _swivelHide_Completed closes it afterwards.
            e.Cancel = true;

            // When no group was picked, SelectedGroup is null and the list keeps its scroll
            // position.
            if (null != e.SelectedGroup)
                currentSelector.ScrollToGroup(e.SelectedGroup);

            // Queued on the dispatcher, so the animation is built and started after this closing
            // handler returns.
            Dispatcher.BeginInvoke(() =>
            {

                IEasingFunction easingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut };

                Storyboard _swivelHide = new Storyboard();

                // The reverse of the opening animation at twice the speed: each tile turns from 0
                // to 90 degrees in 150 ms and ends edge-on.
                ItemsControl _itemsControl = e.ItemsControl;
                foreach (object item in _itemsControl.Items)
                {
                    UIElement element = _itemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                    if (null == element)
                        continue;

                    Border border = VisualTreeHelper.GetChild(element, 0) as Border;
                    if (null == border)
                        continue;

                    DoubleAnimationUsingKeyFrames keyframes = new DoubleAnimationUsingKeyFrames();
                    EasingDoubleKeyFrame keyFrameFrom = new EasingDoubleKeyFrame
                    {
                        KeyTime = TimeSpan.FromMilliseconds(0),
                        Value = 0,
                        EasingFunction = easingFunction
                    };

                    EasingDoubleKeyFrame keyFrameTo = new EasingDoubleKeyFrame
                    {
                        KeyTime = TimeSpan.FromMilliseconds(150),
                        Value = 90,
                        EasingFunction = easingFunction
                    };

                    keyframes.KeyFrames.Add(keyFrameFrom);
                    keyframes.KeyFrames.Add(keyFrameTo);

                    Storyboard.SetTargetProperty(keyframes, new PropertyPath(PlaneProjection.RotationXProperty));
                    Storyboard.SetTarget(keyframes, border.Projection);

                    _swivelHide.Children.Add(keyframes);
                }

                // The completion handler performs the close that was cancelled above.
                _swivelHide.Completed += new EventHandler(_swivelHide_Completed);

                _swivelHide.Begin();
            });
        }

        private void _swivelHide_Completed(object sender, EventArgs e)
        {
            // The null check makes a completion that arrives after the selector was already closed
            // and cleared do nothing.
            if (null != currentSelector)
            {
                currentSelector.CloseGroupView();
                currentSelector = null;
            }
        }


        private void buddies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared; ToString then throws and the
                // catch ignores it, so only a real selection reaches Forward.
                var SelectedBuddies = (sender as LongListSelector).SelectedItem;
                // Forward compares this ToString text against each contact's DisplayName.
                string Name = SelectedBuddies.ToString();
                Forward(Name);
            }
            catch
            {
                //No Contact Selected
            }
        }

        private void Forward(string Name)
        {
            // Starts empty; if no contact matches Name, Page2 still opens with empty details.
            string msg = "";

            // The loop stops at the first contact with that display name, so when names are
            // shared, only the first match in App.People is forwarded.
            foreach (Contact c in app.People)
            {
                if (Name == c.DisplayName)
                {
                    // Every field line ends with a newline; for example, one mobile number gives
                    // "Phone (Mobile) : " followed by the number and a line break.
                    foreach (ContactCompanyInformation i in c.Companies)
                    {
                        msg += "Company : " + i.CompanyName + Environment.NewLine;
                        msg += "Job Title : " + i.JobTitle + Environment.NewLine;
                    }
                    foreach (ContactPhoneNumber no in c.PhoneNumbers)
                    {
                        msg += "Phone (" + no.Kind + ") : " + no.PhoneNumber + Environment.NewLine;
                    }
                    foreach (ContactEmailAddress mail in c.EmailAddresses)
                    {
                        msg += "E-Mail (" + mail.Kind + ") : " + mail.EmailAddress + Environment.NewLine;
                    }
                    foreach (ContactAddress add in c.Addresses)
                    {
                        // Joined as line1, city, state and country separated by commas, then the
                        // postal code after a period; empty parts still leave their separators.
                        string Address = add.PhysicalAddress.AddressLine1 + ", " + add.PhysicalAddress.City + ", " + add.PhysicalAddress.StateProvince + ", " + add.PhysicalAddress.CountryRegion + ". " + add.PhysicalAddress.PostalCode + ".";
                        msg += "Address (" + add.Kind + ") : " + Address + Environment.NewLine;
                    }
                    foreach (string website in c.Websites)
                    {
                        msg += "Website : " + website + Environment.NewLine;
                    }
                    foreach (DateTime Birthday in c.Birthdays)
                    {
                        // ToShortDateString formats the date with the current culture.
                        msg += "Birthday : " + Birthday.ToShortDateString() + Environment.NewLine;
                    }
                    foreach (string Note in c.Notes)
                    {
                        msg += "Note : " + Note + Environment.NewLine;
                    }
                    break;
                }
            }

            // Both values are URL-encoded because details holds newlines, colons and parentheses,
            // and a name may contain & or =, which would otherwise split the query string.
            this.NavigationService.Navigate(new Uri("/Page2.xaml?details=" + System.Net.HttpUtility.UrlEncode(msg) + "&name=" + System.Net.HttpUtility.UrlEncode(Name), UriKind.Relative));
        }

        private void mnuSearch_Click(object sender, EventArgs e)
        {
            // Swaps the title and grouped view for the search box and name list, and hides the
            // application bar while searching.
            ApplicationTitle.Visibility = System.Windows.Visibility.Collapsed;
            txtSearch.Visibility = System.Windows.Visibility.Visible;
            buddies.Visibility = System.Windows.Visibility.Collapsed;
            SearchBuddies.Visibility = System.Windows.Visibility.Visible;
            this.ApplicationBar.IsVisible = false;
            txtSearch.Focus();
            Searching = true;
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
            // The back key is consumed only in search mode; otherwise navigation proceeds
            // normally.
            if (Searching)
            {
                ApplicationTitle.Visibility = System.Windows.Visibility.Visible;
                txtSearch.Visibility = System.Windows.Visibility.Collapsed;
                buddies.Visibility = System.Windows.Visibility.Visible;
                SearchBuddies.Visibility = System.Windows.Visibility.Collapsed;
                this.ApplicationBar.IsVisible = true;
                Searching = false;

                // Clearing the box also raises TextChanged; either way, the list ends up holding
                // every display name.
                txtSearch.Text = "";

                FilterPeople.Clear();

                foreach (Contact c in app.People)
                {
                    FilterPeople.Add(c.DisplayName);
                }
                // Rebinding through null makes the ListBox re-read FilterPeople; assigning the
                // same list instance again would not refresh it, because List raises no change
                // notifications.
                SearchBuddies.ItemsSource = null;
                SearchBuddies.ItemsSource = FilterPeople;


                // Cancelling keeps the page open, so the back key leaves search mode instead of
                // the page.
                e.Cancel = true;
            }
        }

        private void SearchBuddies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Handles a cleared selection the same way as buddies_SelectionChanged; the items
                // here are display-name strings.
                var SelectedBuddies = (sender as ListBox).SelectedItem;
                string Name = SelectedBuddies.ToString();
                Forward(Name);
            }
            catch
            {
                //no contact is selected
            }
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterPeople.Clear();
            // Matching is a case-insensitive substring test; typing "AL" keeps "Alpha" and "Val",
            // and empty text keeps every name.
            string SearchedText = (sender as TextBox).Text;
            foreach (Contact c in app.People)
            {
                if (c.DisplayName.ToLower().Contains(SearchedText.ToLower()))
                {
                    FilterPeople.Add(c.DisplayName);
                }
            }
            // Setting null first forces the ListBox to read the refilled list.
            SearchBuddies.ItemsSource = null;
            SearchBuddies.ItemsSource = FilterPeople;

        }

        //Enable and Disable contact data access
        private void mnuAllow_Click(object sender, EventArgs e)
        {
            // The menu item toggles access: it grants access directly, but withdraws it only after
            // confirmation.
            if (app.access == false)
            {
                Allow();
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("This App requires access to your Contact Data for forwarding" + Environment.NewLine + Environment.NewLine + "Are you sure you want to disable its Contact Data access?", "Disable Contact Data access?", MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    // Stopping the timer keeps a pending tick from binding the lists after they
                    // are cleared below.
                    t.Stop();
                    // Stored as false rather than removed, so the choice persists and LoadContacts
                    // skips the search on later launches.
                    this.app.Settings.Remove("access");
                    this.app.Settings.Add("access", false);
                    this.app.Settings.Save();
                    this.app.access = false;
                    // The contacts are cleared below, so a later load of the page must not bind them.
                    this.app.loaded = false;

                    // Unbinds both lists before People is cleared, so neither list shows stale
                    // contacts.
                    buddies.ItemsSource = SearchBuddies.ItemsSource = null;
                    app.People.Clear();
                    FilterPeople.Clear();

                    lblLoading.Visibility = System.Windows.Visibility.Visible;
                    pi.IsVisible = false;
                    lblLoading.Text = "Can't access your Contact Data" + Environment.NewLine + Environment.NewLine + "Open Menu and allow this App to access your Contact Data and start forwarding";

                    (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IsEnabled = false;
                    (this.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem).Text = "Enable Contact Data access";

                }

            }
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            // Opens the about page.
            this.NavigationService.Navigate(new Uri("/Page1.xaml", UriKind.Relative));
        }
    }
}
