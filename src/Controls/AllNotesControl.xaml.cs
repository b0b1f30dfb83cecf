/*
 * Lists notes in a list box and opens the note page for the one the user picks. Update fills the
 * list newest first by creation date. It shows every note when the runtime reports a login, and
 * otherwise only unlocked ones with the notification made visible. The Loaded handler calls Update
 * except in design mode, and Update can be called again to refresh the list.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LockNote.Controls
{
    public partial class AllNotesControl : UserControl, Interfaces.IPanoramaControl
    {
        #region Constructor

        public AllNotesControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        // User selects a note
        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a NoteListBoxItem carries an ID; for a note with ID 7 this opens
            // /Pages/NotePage.xaml?NoteID=7, which NotePage parses in OnNavigatedTo.
            if (NotesListBox.SelectedItem != null && NotesListBox.SelectedItem is Classes.NoteListBoxItem)
            {
                int noteID = (NotesListBox.SelectedItem as Classes.NoteListBoxItem).ID;
                Classes.ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + noteID.ToString());
            }
        }
        
        #endregion

        #region Methods

        public void Update()
        {
            if (Classes.RunTime.Instance.LoggedIn)
            {
                labelNotification.Visibility = Visibility.Collapsed;

                // ToList runs the query at once, so the list box holds a snapshot that changes
                // only when Update is called again.
                this.NotesListBox.ItemsSource = DataBase.DB.Instance.Context.Notes.OrderByDescending(n => n.CreationDate).Select(n => new Classes.NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
                 
            }
            else
            {
                labelNotification.Visibility = Visibility.Visible;
                // Non-Locked Only items            
                this.NotesListBox.ItemsSource = DataBase.DB.Instance.Context.Notes.Where(n => !n.Locked).OrderByDescending(n => n.CreationDate).Select(n => new Classes.NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
            }
            
        }

        #endregion

        #region Loaded

        private void AllNotesControlLoaded(object sender, RoutedEventArgs e)
        {
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(Application.Current.RootVisual))
            {
                Update();
            }           
        }

        #endregion
    }
}
