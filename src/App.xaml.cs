using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.UserData;

namespace Forward_Contact
{
   public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public List<Contact> People = new List<Contact>();
        public IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;
        public bool loaded;
        public bool access;

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.

                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        //Load All Windows Live Contacts 
        public void LoadContacts()
        {
            // Cleared before the access check, so with access off the list ends up empty.
            People.Clear();

            // TryGetValue also writes the out field, leaving access false when the key is absent,
            // e.g. on first launch.
            if ((Settings.TryGetValue<bool>("access", out access)) == true)
            {
                if (access == true)
                {
                    // SearchAsync with an empty filter and FilterKind.None asks for every contact;
                    // results arrive later in All_SearchCompleted.
                    Microsoft.Phone.UserData.Contacts cons = new Microsoft.Phone.UserData.Contacts();
                    cons.SearchCompleted += new EventHandler<ContactsSearchEventArgs>(All_SearchCompleted);
                    cons.SearchAsync(String.Empty, FilterKind.None, null);
                }
            }
        }

        /// <summary>
        /// Keeps a contact once if any of its accounts is Phone or WindowsLive; the break stops it
        /// being added twice when both are present.
        /// </summary>
        void All_SearchCompleted(object sender, ContactsSearchEventArgs e)
        {
            foreach (Microsoft.Phone.UserData.Contact c in e.Results)
            {
                foreach (Microsoft.Phone.UserData.Account o in c.Accounts)
                {
                    string kind = o.Kind.ToString();
                    if (kind == "Phone" || kind == "WindowsLive")
                    {
                        People.Add(c);
                        break;
                    }
                }

            }
            // Set only after the whole list is filled, so MainPage's timer never binds a partly
            // filled list.
            loaded = true;
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            //Load contacts on lauching the application
            LoadContacts();
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // After tombstoning the app is rebuilt and the contacts are gone; load them again.
            if (!e.IsApplicationInstancePreserved)
            {
                LoadContacts();
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {

        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new TransitionFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
