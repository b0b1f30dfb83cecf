/*
 * Asks for the password, checks it through RunTime and, on success, starts the session and returns
 * to the previous page. The OK button and the Enter key run the same LogIn step, and a menu item
 * leads to ChangePasswordPage. When the user comes back to this page while already logged in, it
 * steps straight back again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LockNote.Classes;
using System.Windows.Navigation;


namespace LockNote.Pages
{
    public partial class LoginPage : PhoneApplicationPage
    {
        #region Backing stuff
        public LoginPage()
        {
            InitializeComponent();
        }        

        private void OKApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            if (LogIn())
                NavigationService.GoBack();
        }

        /// <summary>
        /// Logn In sequence
        /// </summary>
        /// <returns>True if success</returns>
        private bool LogIn()
        {            
            if (RunTime.Instance.CheckPassword(txtPassword.Password))
            {
                // RunTime.LogIn checks the password a second time before storing its hash; its
                // result is not read here.
                RunTime.Instance.LogIn(txtPassword.Password);
                MessageBox.Show("Login succeeded!", "Success", MessageBoxButton.OK);
                return true;
            }

            MessageBox.Show("Wrong password!", "Error", MessageBoxButton.OK);
            return false;
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void txtPasswordKeyDown(object sender, KeyEventArgs e)
        {
            // With no page behind this one, Enter does nothing at all, not even the password
            // check.
            if (NavigationService.CanGoBack == false)
                return;

            if (e.Key == Key.Enter)
                if (LogIn())
                    NavigationService.GoBack();
        }

        private void ChangeApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/ChangePasswordPage.xaml", UriKind.Relative));
        }

        #endregion

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
            {
                // A session that became logged in while another page was on top needs no login
                // here, so this page is skipped on the way back.
                if (RunTime.Instance.LoggedIn == true)
                {
                    NavigationService.GoBack();
                    return;
                }

                txtPassword.Focus();
            }
        }

        private void LoginPageLoaded(object sender, RoutedEventArgs e)
        {
            txtPassword.Focus();
        }
    }
}
