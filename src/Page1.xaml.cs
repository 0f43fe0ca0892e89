/*
 * An about page whose buttons hand off to phone tasks. Web pages open in the browser. The support
 * button composes an e-mail only after the user confirms. The store buttons open the review page,
 * this app's detail page or an application search.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Shell;

namespace Forward_Contact
{
    public partial class Page1 : PhoneApplicationPage
    {
        public Page1()
        {
            InitializeComponent();
        }

        private void hyperlinkButton1_Click(object sender, RoutedEventArgs e)
        {
            // WebBrowserTask opens the page in the phone's browser and sends this app to the
            // background.
            WebBrowserTask web = new WebBrowserTask();
            web.Uri = new Uri("http://developer.example/p/apps.html");
            web.Show();
        }

        private void hyperlinkButton2_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves the page unchanged; only OK opens the mail composer with the subject
            // and recipient filled in.
            MessageBoxResult result = MessageBox.Show("Get Technical support via E-Mail ?", "Technical Support", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                EmailComposeTask email = new EmailComposeTask();
                email.Subject = "Forward Contact 1.6 - Technical Support";
                email.To = "support@developer.example";
                email.Show();
            }
        }

        private void btnReview_Click(object sender, EventArgs e)
        {
            // Opens the store's review page for this app.
            MarketplaceReviewTask review = new MarketplaceReviewTask();
            review.Show();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // With no content identifier set, the detail task shows this app's own store page.
            MarketplaceDetailTask app = new MarketplaceDetailTask();
            app.Show();
        }

        private void hyperlinkButton3_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask twit = new WebBrowserTask();
            twit.Uri = new Uri("http://twitter.com/exampledev");
            twit.Show();
        }

        private void hyperlinkButton4_Click(object sender, RoutedEventArgs e)
        {
            // Restricting the content type to applications keeps music and other content out of
            // the search results.
            MarketplaceSearchTask msearch = new MarketplaceSearchTask();
            msearch.ContentType = MarketplaceContentType.Applications;
            msearch.SearchTerms = "Example Developer";
            msearch.Show();
        }
    }
}
