/*
 * Runs the main panorama page. Its application bar buttons and menu items each navigate to another
 * page, and some of them then refresh every panorama item that implements IPanoramaControl. On
 * load it prompts the user to set a password when none is stored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LockNote.Classes;
using LockNote.Interfaces;
using Microsoft.Phone.Controls.Primitives;

namespace LockNote
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        /// <summary>
        /// Set only after the prompt is shown, so one page instance prompts at most once while no
        /// password is stored; when a password is set it stays false, and the check repeats on each
        /// load.
        /// </summary>
        private bool loaded = false;
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!loaded)
            {
                if (String.IsNullOrEmpty(Settings.Instance.Password))
                {
                    MessageBox.Show("Please set password to the locked notes.", "LockNote", MessageBoxButton.OK);
                    this.loaded = true;
                }                
            }
        }

        private void CreateApplicationBarIconButtonClick(object sender, EventArgs e)
        {            
            this.NavigationService.Navigate(new Uri("/Pages/NotePage.xaml", UriKind.Relative));
            // Refreshes the panels right after requesting navigation to the note editor.
            this.UpdateControls();
        }

        private void UpdateControls()
        {
            // Items that do not implement IPanoramaControl are skipped.
            foreach (var item in this.PanoramaView.Items)
            {
                if (item is IPanoramaControl)
                {
                    (item as IPanoramaControl).Update();
                }
            }
        }

        private void LoginApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Pages/LoginPage.xaml", UriKind.Relative));
            // Reads LoggedIn at the moment of the tap, right after the navigation request, and
            // refreshes the panels only if it is already true.
            if (RunTime.Instance.LoggedIn)
            {
                this.UpdateControls();
            }
        }

        private void SearchApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Pages/SearchPage.xaml", UriKind.Relative));
        }

        private void AboutApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Pages/AboutPage.xaml", UriKind.Relative));
        }

        private void SettingsApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Pages/SettingsPage.xaml", UriKind.Relative));
        }

        private void TagsApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Pages/TagsPage.xaml", UriKind.Relative));
        }

        private void PanoramaViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }        
    }
}
