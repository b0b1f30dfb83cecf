/*
 * Hosts searchControl with buttons to create a note, log in or leave. It refreshes the results
 * after the user returns by Back navigation from a page such as NotePage or LoginPage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LockNote.Controls;
using LockNote.Classes;

namespace LockNote.Pages
{
    public partial class SearchPage : PhoneApplicationPage
    {
        #region Backing stuff

        public SearchPage()
        {
            InitializeComponent();
        }

        private void CreateApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/NotePage.xaml", UriKind.Relative));
            searchControl.Update();
        }

        private void LoginApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/LoginPage.xaml", UriKind.Relative));
            // LoggedIn is read as it stands when the button is tapped; a login made on LoginPage
            // is picked up by the Update in OnNavigatedTo on return.
            if (RunTime.Instance.LoggedIn)
            {
                searchControl.Update();
            }
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
            {
                searchControl.Update();
            }
        }

        #endregion                
    }
}
