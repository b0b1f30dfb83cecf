using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using LockNote.Images;
using System.Linq;
using System;
using LockNote.DataBase;

namespace LockNote.Pages
{
    public partial class NotePage : PhoneApplicationPage
    {
        #region Constructor

        public NotePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        int NavigatedNoteID { get; set; }
        Note Note { get; set; }

        #endregion

        #region Page Events

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Reset on every navigation so a revisited page never keeps a previous ID; 0 means a
            // new, unsaved note.
            NavigatedNoteID = 0;
            string id = string.Empty;
            // A missing or non-numeric NoteID leaves the ID at 0, so the page opens as a new note.
            if (base.NavigationContext.QueryString.TryGetValue("NoteID", out id))
            {
                int nid = 0;
                if (int.TryParse(id, out nid))
                {
                    NavigatedNoteID = nid;
                }
            }
        }

        #endregion

        #region Menu Events

        /// <summary>
        /// Saves first so the details page can read the note; if Save rejects an oversized text,
        /// the page stays with the typed text.
        /// </summary>
        private void DetailsApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            // Save, and stay on the page if it fails
            if (Save() == false)
            {
                return;
            }

            // View note details
            if (Note != null)
            {
                this.NavigationService.Navigate(new Uri("/Pages/NoteDetailsPage.xaml?NoteID=" + Note.ID.ToString(), UriKind.Relative));
            }
        }

        private void OKApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            // Save, and stay on the page if it fails
            if (Save() == false)
            {
                return;
            }

            // Update Page View Count
            if (NavigatedNoteID != 0)
            {
                // Only counts a view for a note that existed or was saved here; Save already set
                // ViewDate, so this overwrites it with a later time.
                Note.ViewCount += 1;
                Note.ViewDate = DateTime.Now;
                DataBase.DB.Instance.Context.SubmitChanges();
            }

            // Back to the page that navigated here
            NavigationService.GoBack();
        }

        /// <summary>
        /// Cancel discards edits in the text box but still counts the view of an existing note.
        /// </summary>
        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            // Update Page View Count
            if (Note != null)
            {
                Note.ViewCount += 1;
                Note.ViewDate = DateTime.Now;
                DataBase.DB.Instance.Context.SubmitChanges();
            }

            // Back to the page that navigated here
            NavigationService.GoBack();
        }

        private void LockApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            // Save before Lock so a new note exists; if Save fails on size, Note stays null for a
            // new note and Lock does nothing.
            Save();
            Lock();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Aborts without touching the database when the text is too long and returns false.
        /// </summary>
        private bool Save()
        {
            // Size limit check
            if (Classes.RunTime.NoteSizeLimit < txtNote.Text.Length)
            {
                MessageBox.Show(String.Format("Can't save note, it surpassed the limit of {0} characters.", Classes.RunTime.NoteSizeLimit), "Error", MessageBoxButton.OK);
                return false;
            }

            // Create if needed
            if (Note == null)
            {
                // A note created here starts with one view and unlocked.
                Note = new Note();
                Note.CreationDate = DateTime.Now;
                Note.ViewCount = 1;
                Note.Locked = false;

                //Save
                DataBase.DB.Instance.Context.Notes.InsertOnSubmit(Note);
            }

            // Save
            Note.ViewDate = DateTime.Now;
            // Save writes the content and ViewDate on every call, even when the text is unchanged.
            Note.Content = txtNote.Text;
            DataBase.DB.Instance.Context.SubmitChanges();

            // Set the new ID to the navigate parameter, as it was uninitialized "New"
            NavigatedNoteID = Note.ID;

            return true;
        }

        private void Lock()
        {
            // Update lock status
            if (Note != null)
            {
                // Toggles rather than sets, so each press flips the state and the icon follows it.
                Note.Locked = !Note.Locked;
                DataBase.DB.Instance.Context.SubmitChanges();
                NoteImage.Source = new BitmapImage(new Uri(Note.Locked ? Images.Images.LockedImageSource : Images.Images.SharedImageSource, UriKind.Relative));
            }
        }

        private void DeleteApplicationBarMenuItemClick(object sender, EventArgs e)
        {
            // A new note never saved has nothing to delete.
            if (NavigatedNoteID == 0)
            {
                return;
            }

            if (Delete())
            {
                NavigationService.GoBack();
            }            
        }

        /// <summary>
        /// Asks before deleting; on OK the note's tag links go first, then the note itself.
        /// </summary>
        private bool Delete()
        {
            if (MessageBox.Show("Delete this note?", "Deleting...", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return false;
            }

            // Delete NoteTags first
            DataBase.DB.Instance.Context.NoteTags.DeleteAllOnSubmit(DataBase.DB.Instance.Context.NoteTags.Where(nt => nt.NoteID == Note.ID));
            DataBase.DB.Instance.Context.Notes.DeleteOnSubmit(Note);
            DataBase.DB.Instance.Context.SubmitChanges();

            return true;
        }

        #endregion

        #region Events

        private void NotePageLoaded(object sender, RoutedEventArgs e)
        {
            // A new note gets the shared icon and keyboard focus instead of a database lookup.
            if (NavigatedNoteID == 0)
            {
                NoteImage.Source = new BitmapImage(new Uri(Images.Images.SharedImageSource, UriKind.Relative));
                txtNote.Focus();
                return;
            }

            // Query
            Note = DataBase.DB.Instance.Context.Notes.Where(n => n.ID == NavigatedNoteID).FirstOrDefault();

            // Populate with the note
            if (Note != null)
            {
                // If no note matches the ID, the page stays empty and Note remains null.
                NoteImage.Source = new BitmapImage(new Uri(Note.Locked ? Images.Images.LockedImageSource : Images.Images.SharedImageSource, UriKind.Relative));
                txtNote.Text = Note.Content;
            }
        }

        #endregion
    }
}
