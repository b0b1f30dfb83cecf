/*
 * Exercises tags through the emulator: creating them on a note's details page, reuse by exact
 * text, unlinking from a note, the counts on the tags page, a tag's notes when some are locked,
 * and deleting a whole tag. WithNotes stores the notes one Run each, and later Runs start the app
 * again over them. FirstNote picks row 0 of the all-notes list; the locked-notes test shows this
 * is the newest note, because locking it hides gamma there.
 */
using Xunit;

namespace LockNote.Tests
{
    public class TagsTests
    {
        const string FirstNote = "select AllNotesControl.NotesListBox 0";

        static Phone WithNotes(params string[] Notes)
        {
            var Phone = new Phone();
            foreach (var Note in Notes)
                Phone.Run("tap create note", "type txtNote " + Note, "tap ok");
            return Phone;
        }

        [Fact]
        public void TagsAreCreatedOnTheNoteDetailsPage()
        {
            // The first ok has an empty tag and must fail. work is then added with ok, and home is
            // added with Enter in the tag box.
            var Output = WithNotes("alpha").Run(FirstNote, "tap details", "tap create", "tap ok", "type txtTag work", "tap ok",
                                                "tap create", "type txtTag home", "key txtTag Enter");

            Assert.Contains("> tap ok\nmessage: Error: Tag can't be empty!\n== /Pages/CreateTagPage.xaml?NoteID=1 ==", Output);
            Assert.Contains("== /Pages/NoteDetailsPage.xaml?NoteID=1 ==", Phone.Last(Output));
            // New tags appear unchecked, in the order they were created.
            Assert.Equal(new[] { "[ ] work", "[ ] home" }, Phone.Rows(Output, "TagsListBox"));
        }

        [Fact]
        public void SameTextReusesTheTagOnceANoteAndOtherCaseMakesAnother()
        {
            var Phone = WithNotes("alpha", "beta");
            // Work is entered twice on the same note but is linked only once.
            Phone.Run(FirstNote, "tap details", "tap create", "type txtTag Work", "tap ok", "tap create", "type txtTag Work", "tap ok");
            var Output = Phone.Run("select AllNotesControl.NotesListBox 1", "tap details", "tap create", "type txtTag Work", "tap ok",
                                   "tap create", "type txtTag work", "tap ok", "back", "back", "tap tags");

            // Work counts two notes, one for each note despite the repeat, and lowercase work is a
            // separate tag with one note.
            Assert.Equal(new[] { "Work | Notes: 2", "work | Notes: 1" }, Phone.Rows(Output, "TagsListBox"));
        }

        [Fact]
        public void UnlinkingTagsDeletesOnlyTagsThatNoOtherNoteCarries()
        {
            var Phone = WithNotes("alpha", "beta");
            // shared goes on both notes and own only on the newest one.
            Phone.Run(FirstNote, "tap details", "tap create", "type txtTag shared", "tap ok", "tap create", "type txtTag own", "tap ok");
            Phone.Run("select AllNotesControl.NotesListBox 1", "tap details", "tap create", "type txtTag shared", "tap ok");

            // Cancel in the confirm dialog keeps both links and leaves the boxes checked.
            var Output = Phone.Run(FirstNote, "tap details", "check TagsListBox 0", "check TagsListBox 1", "tap delete", "cancel");
            Assert.Contains("message: Deleting...: Do you really want to delete 2 item(s)?", Output);
            Assert.Equal(new[] { "[x] shared", "[x] own" }, Phone.Rows(Output, "TagsListBox"));

            Output = Phone.Run(FirstNote, "tap details", "check TagsListBox 0", "check TagsListBox 1", "tap delete", "ok", "back", "back", "tap tags");
            // Unlinking both removes own, which no other note carries, while shared stays with its
            // remaining note.
            Assert.Equal(new[] { "shared | Notes: 1" }, Phone.Rows(Output, "TagsListBox"));
        }

        [Fact]
        public void TagsPageCountsAgainOnReturn()
        {
            var Phone = WithNotes("alpha", "beta");
            Phone.Run(FirstNote, "tap details", "tap create", "type txtTag work", "tap ok");
            Phone.Run("select AllNotesControl.NotesListBox 1", "tap details", "tap create", "type txtTag work", "tap ok");

            // This opens the tag's note, unlinks its only checked tag, then goes back three pages
            // to the tags page again.
            var Output = Phone.Run("tap tags", "select TagsListBox 0", "select NotesListBox 0", "tap details",
                                   "check TagsListBox 0", "tap delete", "ok", "back", "back", "back");
            // The text before the first select shows the count before the unlink; the last page
            // shows it counted again after the return.
            Assert.Equal(new[] { "work | Notes: 2" }, Phone.Rows(Output.Split("> select")[0], "TagsListBox"));
            Assert.Equal(new[] { "work | Notes: 1" }, Phone.Rows(Output, "TagsListBox"));
        }

        [Fact]
        public void TagNotesShowLockedNotesOnlyAfterLogin()
        {
            var Phone = WithNotes("alpha", "beta", "gamma");
            Phone.Run(FirstNote, "tap lock", "tap details", "tap create", "type txtTag work", "tap ok");
            // The newest note is locked and tagged, alpha (row 2) is tagged too, and the password
            // is then set from settings.
            Phone.Run("select AllNotesControl.NotesListBox 2", "tap details", "tap create", "type txtTag work", "tap ok", "back", "back",
                      "tap settings", "tap change password", "type txtNewPassword abc", "type txtNewPasswordAgain abc", "tap ok", "back", "back");

            // This Run has no login, so the locked note is held back.
            var Output = Phone.Run("tap tags", "select TagsListBox 0");
            Assert.Contains("labelNotification: Log in to see locked notes", Phone.Last(Output));
            Assert.Equal(new[] { "alpha" }, Titles(Phone.Rows(Output, "NotesListBox")));

            // Logging in from the tag's notes page brings back the locked note, newest first.
            Output = Phone.Run("tap tags", "select TagsListBox 0", "tap login", "type txtPassword abc", "tap ok");
            Assert.DoesNotContain("labelNotification", Phone.Last(Output));
            Assert.Equal(new[] { "gamma", "alpha" }, Titles(Phone.Rows(Output, "NotesListBox")));

            // Without a login, row 0 is the unlocked alpha, NoteID 1.
            Output = Phone.Run("tap tags", "select TagsListBox 0", "select NotesListBox 0");
            Assert.Contains("== /Pages/NotePage.xaml?NoteID=1 ==", Output);
        }

        [Fact]
        public void DeletingATagKeepsItsNotes()
        {
            var Phone = WithNotes("alpha");
            Phone.Run(FirstNote, "tap details", "tap create", "type txtTag work", "tap ok");

            // Cancel in the confirm dialog stays on TagNotesPage. Ok deletes the tag and returns
            // to an empty tags page, and back shows the note still exists.
            var Output = Phone.Run("tap tags", "select TagsListBox 0", "tap delete tag", "cancel", "tap delete tag", "ok", "back");
            Assert.Contains("message: Deleting...: Delete tag work?\n> cancel\n== /Pages/TagNotesPage.xaml?TagID=1 ==", Output);
            Assert.Contains("> ok\n== /Pages/TagsPage.xaml ==\nApplicationTitle: LOCKNOTE\nPageTitle: tags\nTagsListBox: (empty)", Output);
            Assert.Single(Phone.Rows(Output, "AllNotesControl.NotesListBox"));

            Output = Phone.Run(FirstNote, "tap details");
            // The note that carried the deleted tag now has no tags.
            Assert.Empty(Phone.Rows(Output, "TagsListBox"));
        }

        static string[] Titles(System.Collections.Generic.List<string> Rows)
        {
            // Each row reads "icon | title", so the part after " | " is the note's title.
            return Rows.ConvertAll(r => r.Split(" | ")[1]).ToArray();
        }
    }
}
