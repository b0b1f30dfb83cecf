/*
 * Lets the user pick how many recent notes to show and open the password-change page. Loaded
 * copies the stored count into the slider and its label, and moving the slider mirrors its
 * whole-number value in the label. Only OK writes the value back to Settings before going back;
 * Cancel leaves the stored count unchanged.
 */
using Microsoft.Phone.Controls;
using System.Windows;

namespace LockNote.Pages
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        #region Constructor

        public SettingsPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Menu Click Events

        private void ChangePasswordApplicationBarMenuItemClick(object sender, System.EventArgs e)
        {
            // Navigate to the new page
            this.NavigationService.Navigate(new System.Uri("/Pages/ChangePasswordPage.xaml", System.UriKind.Relative));
        }
        private void OKApplicationBarIconButtonClick(object sender, System.EventArgs e)
        {
            // Save settings
            Classes.Settings.Instance.RecentNotesCount = (int)sliderRecentNotesCount.Value;

            // Back to the page that navigated here
            NavigationService.GoBack();
        }
        private void CancelApplicationBarIconButtonClick(object sender, System.EventArgs e)
        {
            // Back to the page that navigated here
            NavigationService.GoBack();
        }

        #endregion

        #region Loaded & Changed

        void sliderRecentNotesCountValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The value-changed event can fire before these fields are assigned, so both are
            // checked for null.
            if (labelRecentNotesCountValue != null && sliderRecentNotesCount != null)
            {
                // The cast truncates, so a slider value of 7.8 shows as 7, the same number OK
                // would store.
                labelRecentNotesCountValue.Text = ((int)sliderRecentNotesCount.Value).ToString();
            }
        }

        private void SettingsPageLoaded(object sender, RoutedEventArgs e)
        {
            sliderRecentNotesCount.Value = Classes.Settings.Instance.RecentNotesCount;
            labelRecentNotesCountValue.Text = Classes.Settings.Instance.RecentNotesCount.ToString();
        }

        #endregion
    }
}
