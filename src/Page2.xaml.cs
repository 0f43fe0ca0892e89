using System;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace Forward_Contact
{
    public partial class Page2 : PhoneApplicationPage
    {
        public Page2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MainPage.Forward passes the contact's name and details URL-encoded; the frame hands them
        /// back decoded.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            PageTitle.Text = NavigationContext.QueryString["name"];
            txtDetails.Text = NavigationContext.QueryString["details"];
        }

        /// <summary>
        /// Each button hands the contact to a system task; the recipient is left to the user.
        /// </summary>
        private void btnSms_Click(object sender, EventArgs e)
        {
            SmsComposeTask sms = new SmsComposeTask();
            sms.Body = PageTitle.Text + Environment.NewLine + txtDetails.Text;
            sms.Show();
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            EmailComposeTask email = new EmailComposeTask();
            email.Subject = PageTitle.Text;
            email.Body = PageTitle.Text + Environment.NewLine + txtDetails.Text;
            email.Show();
        }
    }
}
