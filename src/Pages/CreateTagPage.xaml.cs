/*
 * Attaches a typed tag to a note. The note's ID arrives in the NoteID query string. The user
 * confirms with Enter or the OK button. Save reuses an existing tag with the same text or inserts
 * a new one, links it to the note, submits and navigates back. Without a usable note ID, the page
 * only goes back.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Input;
using LockNote.DataBase;

namespace LockNote.Pages
{
    public partial class CreateTagPage : PhoneApplicationPage
    {
        public CreateTagPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Идентификатор заметки из навигации.
        /// </summary>
        private int NavigatedNoteID
        {
            get;
            set;
        }

        /// <summary>
        /// При переходе на страницу.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Reset first so that a missing or non-numeric NoteID leaves 0, which Save treats as
            // no note and skips the database work.
            NavigatedNoteID = 0;
            string noteID = string.Empty;

            if (NavigationContext.QueryString.TryGetValue("NoteID", out noteID))
            {
                int id = 0;
                if (int.TryParse(noteID, out id))
                {
                    NavigatedNoteID = id;
                }
            }
        }

        private void txtTagKeyDown(object sender, KeyEventArgs e)
        {
            // Enter with empty text is ignored here, so the empty-tag message only appears through
            // the OK button.
            if (!string.IsNullOrEmpty(txtTag.Text) && e.Key == Key.Enter)
                Save();
        }

        private void Save()
        {
            // Save always finishes with GoBack, so with no back entry it does nothing at all, not
            // even validation.
            if (!NavigationService.CanGoBack) return;

            if (string.IsNullOrEmpty(txtTag.Text))
            {
                MessageBox.Show("Tag can't be empty!", "Error", MessageBoxButton.OK);
                return;
            }

            if (NavigatedNoteID != 0)
            {
                // Tags are shared between notes and looked up by their text, so an existing row is
                // reused rather than duplicated.
                Tag tag = (from t in DB.Instance.Context.Tags
                            where t.Content == txtTag.Text
                            select t).FirstOrDefault();

                if (tag == null)
                {
                    tag = new Tag() { Content = txtTag.Text };
                    DB.Instance.Context.Tags.InsertOnSubmit(tag);
                }

                // Создаём связь, если её нет
                if (tag.ID != 0)
                {
                    // An existing tag may already be linked to this note; this lookup prevents a
                    // second NoteTag for the same tag and note pair.
                    NoteTag noteTag = (from nt in DB.Instance.Context.NoteTags
                                       where nt.TagID == tag.ID && nt.NoteID == NavigatedNoteID
                                       select nt).FirstOrDefault();

                    // Нет ни одной связи с таким тегом и заметкой
                    if (noteTag == null)
                    {
                        tag.NoteTags.Add(new NoteTag() { Tag = tag, Note = (from n in DB.Instance.Context.Notes where n.ID == NavigatedNoteID select n).First() });
                    }
                }
                else
                {
                    // A tag inserted just now still has ID 0 before submit, so it cannot have
                    // links yet and the pair is added without a lookup.
                    tag.NoteTags.Add(new NoteTag() { Tag = tag, Note = (from n in DB.Instance.Context.Notes where n.ID == NavigatedNoteID select n).First() });
                }

                // One submit writes the new tag, if any, together with its link.
                DB.Instance.Context.SubmitChanges();
            }

            NavigationService.GoBack();
        }

        private void OKApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void CreateTagPageLoaded(object sender, RoutedEventArgs e)
        {
            txtTag.Focus();
        }
    }
}
