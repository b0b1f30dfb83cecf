/*
 * Shows only unlocked notes, newest by creation date first, and opens the note page for the one
 * picked. Unlike the all-notes control it ignores login state and has no notification; Loaded
 * fills the list except in the designer.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LockNote.Controls
{
    public partial class SharedNotesControl : UserControl, Interfaces.IPanoramaControl
    {
        #region Constructor

        public SharedNotesControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        // User selects a note
        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NotesListBox.SelectedItem != null && NotesListBox.SelectedItem is Classes.NoteListBoxItem)
            {
                int noteID = (NotesListBox.SelectedItem as Classes.NoteListBoxItem).ID;
                // The query string carries the note ID, for example NoteID=12, which NotePage
                // parses into NavigatedNoteID.
                Classes.ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + noteID.ToString());
            }
        }

        #endregion

        #region Methods

        public void Update()
        {
            // Non-Locked Only items
            this.NotesListBox.ItemsSource = DataBase.DB.Instance.Context.Notes.Where(n => !n.Locked).OrderByDescending(n => n.CreationDate).Select(n => new Classes.NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
        }

        #endregion

        #region Loaded

        private void SharedNotesControlLoaded(object sender, RoutedEventArgs e)
        {
            // Skips the database query when the control is shown in a design tool rather than in
            // the running app.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(Application.Current.RootVisual))
            {
                Update();
            }
        }

        #endregion
    }
}
