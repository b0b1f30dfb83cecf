/*
 * Lists every tag with its note count and opens the tag notes page for a tapped tag, passing the
 * tag's ID in the query string. The list is rebuilt when the page loads and again when the page is
 * returned to through Back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using LockNote.DataBase;
using LockNote.Classes;
using Microsoft.Phone.Tasks;

namespace LockNote.Pages
{
    public partial class TagsPage : PhoneApplicationPage
    {
        public TagsPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Only back navigation refreshes the list here. The first visit relies on the Loaded
            // handler.
            if (e.NavigationMode == NavigationMode.Back)
            {
                Update();
            }
        }

        private void CloseApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void TagsPageLoaded(object sender, RoutedEventArgs e)
        {
            Update();
        }

        private void Update()
        {
            // Each count is the number of NoteTags rows linked to the tag.
            TagsListBox.ItemsSource = DB.Instance.Context.Tags
                                                    .Select(t => new TagListBoxItem(t.ID, t.Content, t.NoteTags.Count))
                                                    .ToList();

        }

        private void TagsListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TagsListBox.SelectedItem is TagListBoxItem)
            {
                var item = TagsListBox.SelectedItem as TagListBoxItem;

                NavigationService.Navigate(new Uri("/Pages/TagNotesPage.xaml?TagID=" + item.ID, UriKind.Relative));
            }
        }
    }
}
