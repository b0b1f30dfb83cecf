/*
 * Shows the locked notes in a list once the user is logged in, and a notification instead of the
 * list when not. Update, which the main page also calls through IPanoramaControl, rebuilds the
 * list from the database on each call. Picking a row navigates to the note page with that note's
 * ID in the query string.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LockNote.Classes;
using LockNote.DataBase;
using LockNote.Interfaces;
using System.ComponentModel;

namespace LockNote.Controls
{
    public partial class PrivateNotesControl : UserControl, IPanoramaControl
    {
        public PrivateNotesControl()
        {
            InitializeComponent();
        }

        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NotesListBox.SelectedItem != null && NotesListBox.SelectedItem is Classes.NoteListBoxItem)
            {
                var noteID = (NotesListBox.SelectedItem as Classes.NoteListBoxItem).ID;
                ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + noteID);
            }
        }

        public void Update()
        {
            if (RunTime.Instance.LoggedIn)
            {
                this.labelNotification.Visibility = System.Windows.Visibility.Collapsed;
                this.NotesListBox.Visibility = System.Windows.Visibility.Visible;

                // Only locked notes are listed, newest creation date first; ToList runs the query
                // now, so the list box keeps a fixed snapshot until the next Update.
                var notes = from n in DB.Instance.Context.Notes 
                            where n.Locked
                            orderby n.CreationDate descending
                            select new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked);

                this.NotesListBox.ItemsSource = notes.ToList();
            }
            else
            {
                this.labelNotification.Visibility = System.Windows.Visibility.Visible;
                this.NotesListBox.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void PrivateNotesControlLoaded(object sender, RoutedEventArgs e)
        {
            // Skipped in the designer, so no database or login state is touched there.
            if (!DesignerProperties.GetIsInDesignMode(Application.Current.RootVisual))
            {
                Update();
            }
        }
    }
}
