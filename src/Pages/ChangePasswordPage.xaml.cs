/*
 * Lets the user set or change the password for locked notes. ChangePassword decides whether the
 * current password must be confirmed, then hands off to SetPassword, which validates the two new
 * entries and stores the password through RunTime. Both report failure with a message box and
 * return false. The OK button and Enter in the last field both submit and leave the page only on
 * success, while Enter in the earlier fields moves focus to the next field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Input;
using LockNote.Classes;

namespace LockNote.Pages
{
    public partial class ChangePasswordPage : PhoneApplicationPage
    {
        public ChangePasswordPage()
        {
            InitializeComponent();
        }

        private bool SetPassword()
        {
            var password_set = false;

            // Equality is checked before length, so "ab" and "abc" report a mismatch, while "ab"
            // typed twice fails the three-character minimum.
            if (this.txtNewPassword.Password == this.txtNewPasswordAgain.Password)
            {                    
                if (this.txtNewPassword.Password.Length >= 3)
                {
                    RunTime.Instance.SetPassword(this.txtNewPassword.Password);
                    MessageBox.Show("New password set!", "Congratulations", MessageBoxButton.OK);

                    password_set = true;
                }
                else
                {
                    MessageBox.Show("New password should have at least 3 characters.", "Error", MessageBoxButton.OK);
                }                                        
            }
            else
            {
                MessageBox.Show("New passwords should be equal to proceed.", "Error", MessageBoxButton.OK);
            }

            return password_set;
        }

        private void OKApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            // Leaves the page only when the password was actually stored, so the user can correct
            // the input after an error.
            if (ChangePassword())
            {
                this.NavigationService.GoBack();
            }
        }

        private bool ChangePassword()
        {
            // With no stored password there is nothing to confirm, so the current password field
            // is ignored.
            if (String.IsNullOrEmpty(Settings.Instance.Password))
            {
                if (!SetPassword())
                {
                    return false;
                }
            }
            else
            {
                // A logged-in user skips the check; otherwise the typed current password must pass
                // CheckPassword.
                if (RunTime.Instance.LoggedIn || RunTime.Instance.CheckPassword(this.txtPassword.Password))
                {
                    if (!SetPassword())
                    {
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("Please provide correct password to proceed.", "Error", MessageBoxButton.OK);
                    return false;
                }
            }

            return true;
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void txtPasswordKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.txtNewPassword.Focus();
            }
        }

        private void txtNewPasswordKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.txtNewPasswordAgain.Focus();
            }
        }

        private void txtNewPasswordAgainKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (ChangePassword())
                {
                    this.NavigationService.GoBack();
                }
            }
        }
    }
}
