/*
 * Lists the notes that carry one tag, taken from the TagID query value, and lets the user open a
 * note, log in or delete the tag. OnNavigatedTo settles NavigatedTagID, and the Loaded handler
 * then runs Update, which reads it to query the database. The delete menu item also reads it to
 * find the tag, while opening a note and logging in go to other pages by navigation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using LockNote.Controls;
using Microsoft.Phone.Shell;

using LockNote.Interfaces;
using LockNote.DataBase;
using LockNote.Classes;
using System.Linq;
using LockNote.Enums;

namespace LockNote.Pages
{
    public partial class TagNotesPage : PhoneApplicationPage
    {
        #region Backing

        public TagNotesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 0 means no valid tag ID was read; it is also the sign that the value must be read again
        /// from the query string.
        /// </summary>
        private int NavigatedTagID { get; set; }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Update only if Page is open first, Tag has changed or the page was created again
            // after the app was tombstoned, which comes back without a Tag ID
            if (e.NavigationMode != System.Windows.Navigation.NavigationMode.Back || NavigatedTagID == 0)
            {
                // Reset first, so a missing or non-numeric TagID leaves 0 instead of the previous
                // tag's ID: "?TagID=7" gives 7 and "?TagID=x" gives 0.
                NavigatedTagID = 0;
                var TagIDString = string.Empty;
                if (NavigationContext.QueryString.TryGetValue("TagID", out TagIDString) == true)
                {
                    var TagID = 0;
                    if (int.TryParse(TagIDString, out TagID) == true)
                    {
                        NavigatedTagID = TagID;
                    }
                }
            }
        }

        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NotesListBox.SelectedItem != null && NotesListBox.SelectedItem is NoteListBoxItem)
            {
                var NoteID = (NotesListBox.SelectedItem as NoteListBoxItem).ID;
                ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + NoteID);
            }
        }

        private void TagNotesPageLoaded(object sender, RoutedEventArgs e)
        {
            // Only execute this if not in design mode
            if (!DesignerProperties.GetIsInDesignMode(System.Windows.Application.Current.RootVisual))
            {
                Update();
            }
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void LoginApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/LoginPage.xaml", UriKind.Relative));
        }

        #endregion

        private void DeleteApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            // When no tag matches NavigatedTagID, nothing is deleted and the page just goes back.
            var Tag = DB.Instance.Context.Tags.FirstOrDefault(t => t.ID == NavigatedTagID);

            if (Tag != null)
            {
                if (MessageBox.Show(string.Format("Delete tag {0}?", Tag.Content), "Deleting...", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // Delete NoteTags First
                if (Tag.NoteTags.Count > 0)
                {
                    // The link rows are removed and submitted in their own step before the tag
                    // row, which they reference through TagID.
                    DB.Instance.Context.NoteTags.DeleteAllOnSubmit(Tag.NoteTags);
                    DB.Instance.Context.SubmitChanges();
                }

                DB.Instance.Context.Tags.DeleteOnSubmit(Tag);
                DB.Instance.Context.SubmitChanges();
            }

            // Reached after a confirmed delete or when no tag was found; Cancel returns earlier
            // and keeps the page open.
            NavigationService.GoBack();
        }       

        /// <summary>
        /// Lists the notes that carry the tag, newest first; locked notes only when logged in, else
        /// the hint label is shown.
        /// </summary>
        private void Update()
        {
            // The query is only built here; it runs when ToList is called below, with the filter
            // for locked notes added on top when logged out.
            var Notes = from nt in DB.Instance.Context.NoteTags
                        where nt.TagID == NavigatedTagID
                        orderby nt.Note.CreationDate descending
                        select nt.Note;

            if (RunTime.Instance.LoggedIn == false)
            {
                labelNotification.Visibility = Visibility.Visible;
                NotesListBox.ItemsSource = Notes.Where(n => !n.Locked).Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
            }
            else
            {
                labelNotification.Visibility = Visibility.Collapsed;
                NotesListBox.ItemsSource = Notes.Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
            }
        }
    }
}
