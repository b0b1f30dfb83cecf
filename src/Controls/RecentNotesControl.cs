/*
 * Fills a panorama list with the most recently viewed notes, capped at Settings.RecentNotesCount,
 * and opens the tapped note on NotePage with its ID in the query string. Update runs once the
 * control loads and picks its query from the session state. When logged out it drops locked notes
 * and shows a hint label; when logged in it shows all notes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using LockNote.Interfaces;
using LockNote.Classes;
using System.ComponentModel;
using LockNote.DataBase;

namespace LockNote.Controls
{
    public partial class RecentNotesControl : UserControl, IPanoramaControl
    {
        #region Backing stuff

        public RecentNotesControl()
        {
            InitializeComponent();
        }

        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NotesListBox.SelectedItem != null && NotesListBox.SelectedItem is NoteListBoxItem)
            {
                var NoteID = (NotesListBox.SelectedItem as NoteListBoxItem).ID;
                ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + NoteID);
            }
        }

        #endregion

        #region IPanoramaControl Members

        public void Update()
        {
            if (RunTime.Instance.LoggedIn == false)
            {
                labelNotification.Visibility = Visibility.Visible;

                // Locked notes are filtered out before Take, so with a limit of 10 the list still
                // holds up to 10 unlocked notes, not 10 minus the locked ones.
                var Notes = DB.Instance.Context.Notes.Where(n => !n.Locked).OrderByDescending(n => n.ViewDate).Take(Settings.Instance.RecentNotesCount).Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
                // ToList runs the query now, so the list shows a snapshot until Update is called
                // again.
                NotesListBox.ItemsSource = Notes;
            }
            else
            {
                labelNotification.Visibility = Visibility.Collapsed;

                // Select by ViewDate and Take by Settings
                var Notes = DB.Instance.Context.Notes.OrderByDescending(n => n.ViewDate).Take(Settings.Instance.RecentNotesCount).Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
                NotesListBox.ItemsSource = Notes;
            }
        }


        #endregion

        private void RecentNotesControlLoaded(object sender, RoutedEventArgs e)
        {
            // Only execute this if not in design mode
            if (!DesignerProperties.GetIsInDesignMode(System.Windows.Application.Current.RootVisual))
            {
                Update();
            }
        }
    }
}
