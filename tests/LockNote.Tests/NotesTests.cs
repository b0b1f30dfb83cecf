/*
 * Runs the LockNote app end to end through a scripted console Phone. Each test passes Run a series
 * of commands: taps, typed text, list selections, slider moves, back, and ok or cancel answers to
 * message boxes. It then checks the printed page headers ("== /Path =="), element values, messages
 * and list rows in the returned text. Tests that keep one Phone call Run several times, and notes,
 * tags and settings made by an earlier Run are still there in the later one.
 */
using Xunit;

namespace LockNote.Tests
{
    public class NotesTests
    {
        [Fact]
        public void StartShowsTheMainPageAndEachBarItemOpensItsPage()
        {
            // Every bar item is opened and left with back; the extra back at the end is pressed on
            // the main page itself.
            var Output = new Phone().Run("tap create note", "back", "tap login", "back", "tap search", "back",
                                         "tap tags", "back", "tap settings", "back", "tap about", "back", "back");

            // A fresh phone shows the prompt to set a password before anything else is printed.
            Assert.StartsWith("message: LockNote: Please set password to the locked notes.", Output);
            // With no notes, each of the four lists prints "(empty)". The app bar prints its three
            // buttons in brackets and its menu items after the bar.
            Assert.Contains("SharedNotesControl.NotesListBox: (empty)\nPrivateNotesControl.NotesListBox: (empty)\nAllNotesControl.NotesListBox: (empty)\nRecentNotesControl.NotesListBox: (empty)\n"
                            + "appbar: [create note] [login] [search] | tags | settings | about", Output);
            // For each page, the text after that page's header must contain a back followed by the
            // main page header, so back always returns to the main page.
            foreach (var Page in new[] { "NotePage", "LoginPage", "SearchPage", "TagsPage", "SettingsPage", "AboutPage" })
                Assert.Contains("> back\n== /MainPage.xaml ==", Output.Substring(Output.IndexOf("== /Pages/" + Page + ".xaml ==")));
            // Back on the main page closes the app.
            Assert.EndsWith("> back\napp closed\n", Output);
        }

        [Fact]
        public void CreatedNoteIsListedAsSharedNewestFirst()
        {
            // The escaped \n types a line break. In the row, the break shows as a space and the
            // text is cut short, so "Buy milk\nand bread" is listed as "Buy milk and".
            var Output = new Phone().Run("tap create note", "type txtNote Buy milk\\nand bread", "tap ok",
                                         "tap create note", "type txtNote Call mum", "tap ok");

            foreach (var List in new[] { "SharedNotesControl.NotesListBox", "AllNotesControl.NotesListBox" })
            {
                var Rows = Phone.Rows(Output, List);
                Assert.Equal(2, Rows.Count);
                // Newest first: "Call mum" was created second, so it is row 0 in both lists.
                Assert.StartsWith("/Images/White/share.png | Call mum | ", Rows[0]);
                Assert.StartsWith("/Images/White/share.png | Buy milk and | ", Rows[1]);
                // A newly created note already shows a count of (2). The next test shows each
                // later opening adding one, to (3) and then (4).
                Assert.EndsWith("   (2)", Rows[1]);
            }
            Assert.Equal(2, Phone.Rows(Output, "RecentNotesControl.NotesListBox").Count);
            // Neither note was locked, so the private list stays empty.
            Assert.Empty(Phone.Rows(Output, "PrivateNotesControl.NotesListBox"));
        }

        [Fact]
        public void EditingANoteSavesOnOkKeepsOnCancelAndCountsTheViewEitherWay()
        {
            var Phone = new Phone();
            Phone.Run("tap create note", "type txtNote first", "tap ok");

            // This second Run on the same phone starts with the note from the first Run already
            // listed.
            var Output = Phone.Run("select SharedNotesControl.NotesListBox 0", "type txtNote second", "tap ok");
            // Opening the note shows its stored text in txtNote before the new text is typed.
            Assert.Contains("txtNote: first", Output);
            // The count rises from (2) after creation to (3) after one opening that is saved.
            Assert.Matches(@"\| second \| .*\(3\)", Phone.Rows(Output, "SharedNotesControl.NotesListBox")[0]);

            Output = Phone.Run("select SharedNotesControl.NotesListBox 0", "type txtNote third", "tap cancel");
            // Cancel keeps "second", but the opening still counts, giving (4).
            Assert.Matches(@"\| second \| .*\(4\)", Phone.Rows(Output, "SharedNotesControl.NotesListBox")[0]);
        }

        [Fact]
        public void NoteLimitIs1200CharactersAndAnOversizedTextStaysOnThePage()
        {
            var Phone = new Phone();
            // The first script rejects a note of 1201 a's and cancels it, saves 1200 b's, then
            // opens the saved note, overwrites it with 1201 c's, is rejected again and cancels.
            var Output = Phone.Run("tap create note", "type txtNote " + new string('a', 1201), "tap details", "tap ok", "tap cancel",
                                   "tap create note", "type txtNote " + new string('b', 1200), "tap ok",
                                   "select AllNotesControl.NotesListBox 0", "type txtNote " + new string('c', 1201), "tap details", "tap ok", "tap cancel");

            // The error message is followed by the note page being printed again, so the page
            // stays open after a rejected save.
            var Error = "message: Error: Can't save note, it surpassed the limit of 1200 characters.\n== /Pages/NotePage.xaml";
            var Page = " ==\nApplicationTitle: LOCKNOTE\nNoteImage: /Images/White/share.png\nPageTitle: note\ntxtNote: ";
            Assert.Contains("> tap details\n" + Error + Page + new string('a', 1201), Output);
            Assert.Contains("> tap ok\n" + Error + Page + new string('a', 1201), Output);
            // Editing the stored note shows ?NoteID=1 in the header; both details and ok refuse
            // the 1201-character text.
            Assert.Contains("> tap details\n" + Error + "?NoteID=1" + Page + new string('c', 1201), Output);
            Assert.Contains("> tap ok\n" + Error + "?NoteID=1" + Page + new string('c', 1201), Output);
            Assert.DoesNotContain("exception:", Output);
            var Rows = Phone.Rows(Output, "AllNotesControl.NotesListBox");
            Assert.Single(Rows);
            // Only the 1200-character note is stored, and the cancelled edit left its text
            // unchanged.
            Assert.Contains("| bbbbbbbbbbbb |", Rows[0]);
        }

        [Fact]
        public void LockToggles()
        {
            // Three lock taps leave the note locked, because each tap flips the state.
            var Output = new Phone().Run("tap create note", "type txtNote secret", "tap lock", "tap lock", "tap lock", "tap ok");

            // The first tap switches the image to protect.png, and the second switches it back to
            // share.png.
            Assert.Contains("tap lock\n== /Pages/NotePage.xaml ==\nApplicationTitle: LOCKNOTE\nNoteImage: /Images/White/protect.png", Output);
            Assert.Contains("tap lock\n== /Pages/NotePage.xaml ==\nApplicationTitle: LOCKNOTE\nNoteImage: /Images/White/share.png", Output);
            // A locked note leaves the shared list and appears in the private list and the
            // all-notes list.
            Assert.Empty(Phone.Rows(Output, "SharedNotesControl.NotesListBox"));
            Assert.StartsWith("/Images/White/protect.png | secret", Phone.Rows(Output, "PrivateNotesControl.NotesListBox")[0]);
            Assert.StartsWith("/Images/White/protect.png | secret", Phone.Rows(Output, "AllNotesControl.NotesListBox")[0]);
        }

        [Fact]
        public void LockedNotesAreHiddenWhilePasswordIsSetAndNobodyLoggedIn()
        {
            var Phone = new Phone();
            // Creates one open note and one locked note, then sets the password "abc" on the
            // settings page.
            Phone.Run("tap create note", "type txtNote open", "tap ok", "tap create note", "type txtNote secret", "tap lock", "tap ok",
                      "tap settings", "tap change password", "type txtNewPassword abc", "type txtNewPasswordAgain abc", "tap ok", "back", "back");

            // A Run with no commands gives the screen that is checked below.
            var Screen = Phone.Last(Phone.Run());
            Assert.Contains("PrivateNotesControl.labelNotification: Please log in to see the locked notes.", Screen);
            // While locked notes are hidden, the private list is replaced by its notification.
            Assert.DoesNotContain("PrivateNotesControl.NotesListBox", Screen);
            foreach (var Control in new[] { "AllNotesControl", "RecentNotesControl" })
            {
                Assert.Contains(Control + ".labelNotification: Log in to see locked notes", Screen);
                // All-notes and recent each show a notice and list only the one open note.
                Assert.Single(Phone.Rows(Screen, Control + ".NotesListBox"));
            }
        }

        [Fact]
        public void DeleteAsksThenRemovesTheNoteAndItsTagLinks()
        {
            var Phone = new Phone();
            Phone.Run("tap create note", "type txtNote doomed", "tap ok");

            // Adds the tag "work" to the note through details, cancels the first delete and
            // confirms the second, then opens the tags page.
            var Output = Phone.Run("select AllNotesControl.NotesListBox 0", "tap details", "tap create", "type txtTag work", "tap ok", "back",
                                   "tap delete", "cancel", "tap delete", "ok", "tap tags");

            // Cancel answers the question and leaves the note page open.
            Assert.Contains("> tap delete\nmessage: Deleting...: Delete this note?\n> cancel\n== /Pages/NotePage.xaml?NoteID=1 ==", Output);
            Assert.Contains("> ok\n== /MainPage.xaml ==\nPanoramaView: LockNote\nSharedNotesControl.NotesListBox: (empty)", Output);
            // The tag outlives the deleted note with 0 notes, so only the link between them is
            // removed.
            Assert.Equal(new[] { "work | Notes: 0" }, Phone.Rows(Output, "TagsListBox"));

            // Deletes a locked note that was never saved with ok; the app still returns to the
            // main page with every list empty.
            Output = Phone.Run("tap create note", "type txtNote secret", "tap lock", "tap delete", "ok");
            Assert.Contains("> tap delete\nmessage: Deleting...: Delete this note?\n> ok\n== /MainPage.xaml ==\nPanoramaView: LockNote\n"
                            + "SharedNotesControl.NotesListBox: (empty)\nPrivateNotesControl.NotesListBox: (empty)\nAllNotesControl.NotesListBox: (empty)\nRecentNotesControl.NotesListBox: (empty)", Output);
        }

        [Fact]
        public void RecentListsLastViewedFirstUpToTheSetting()
        {
            // Three notes are created and the recent count is set to 2. Then row 2 of the
            // newest-first all-notes list, which is "one", is opened and cancelled.
            var Output = new Phone().Run("tap create note", "type txtNote one", "tap ok", "tap create note", "type txtNote two", "tap ok",
                                         "tap create note", "type txtNote three", "tap ok", "tap settings", "slide sliderRecentNotesCount 2", "tap ok",
                                         "select AllNotesControl.NotesListBox 2", "tap cancel");

            var Rows = Phone.Rows(Output, "RecentNotesControl.NotesListBox");
            Assert.Equal(2, Rows.Count);
            // "one" was viewed last, so it comes first; "three", the newest note created, follows.
            // "two" falls outside the limit of 2.
            Assert.Contains("| one |", Rows[0]);
            Assert.Contains("| three |", Rows[1]);
        }

        [Fact]
        public void NotesStayAfterRestart()
        {
            var Phone = new Phone();
            // The last screen of the first Run, with a locked two-line note and an open note.
            var Before = Phone.Last(Phone.Run("tap create note", "type txtNote kept\\nlines", "tap lock", "tap ok",
                                              "tap create note", "type txtNote open", "tap ok"));

            var After = Phone.Run("select AllNotesControl.NotesListBox 1");
            // In the next Run, the first screen, from its first header up to the first echoed
            // command, must equal the earlier screen without the password prompt. This shows the
            // lists came back unchanged.
            Assert.Equal(Before.Replace("message: LockNote: Please set password to the locked notes.\n", ""), After.Substring(After.IndexOf("== ")).Split("> ")[0]);
            // Row 1 is the older, locked note; it reopens locked, and its line break prints as \n.
            Assert.Contains("NoteImage: /Images/White/protect.png\nPageTitle: note\ntxtNote: kept\\nlines", After);
        }
    }
}
