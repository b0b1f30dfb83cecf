/*
 * Shows the about page and, when its link text is tapped, opens the phone's web browser on a fixed
 * web address.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace LockNote.Pages
{
    public partial class AboutPage : PhoneApplicationPage
    {
        #region Backing stuff

        public AboutPage()
        {
            InitializeComponent();
        }
        
        #endregion

        private void txtLinkedInTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            var Task = new WebBrowserTask();
            Task.URL = "http://www.linkedin.com/in/sample-author";
            Task.Show();
        }
    }
}
