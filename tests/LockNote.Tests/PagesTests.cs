/*
 * Drives the search, settings, about and theme screens through Phone, which replays text commands
 * in a new emulator process and returns the screen dump. Every Run on one Phone starts the app
 * again over the same data folder, so notes, the password and settings kept from an earlier Run
 * are still there. The tests log in again inside any Run that needs locked notes. Assertions read
 * the dump with Phone.Last, Phone.Rows or Titles, so they see only the last page shown.
 */
using System.IO;
using Xunit;

namespace LockNote.Tests
{
    public class PagesTests
    {
        [Fact]
        public void SearchFindsTextAsTypedNewestFirstAndLockedOnlyAfterLogin()
        {
            var Phone = new Phone();
            // Four notes are made in this order: red apple, Red car, green apple (locked) and red
            // wine, so red apple is NoteID 1; then the first password is set.
            Phone.Run("tap create note", "type txtNote red apple", "tap ok", "tap create note", "type txtNote Red car", "tap ok",
                      "tap create note", "type txtNote green apple", "tap lock", "tap ok", "tap create note", "type txtNote red wine", "tap ok",
                      "tap login", "tap change password", "type txtNewPassword abc", "type txtNewPasswordAgain abc", "tap ok", "back");

            // The empty search is sent first, but Titles and Phone.Last look only at the final
            // page, so just the apple search is checked: the locked green apple is left out and a
            // login prompt shows.
            var Output = Phone.Run("tap search", "key searchControl.txtSearch Enter", "type searchControl.txtSearch apple", "key searchControl.txtSearch Enter");
            Assert.Contains("searchControl.labelNotification: Log in to see locked notes", Phone.Last(Output));
            Assert.Equal(new[] { "red apple" }, Titles(Output));

            Output = Phone.Run("tap search", "tap login", "type txtPassword abc", "tap ok", "type searchControl.txtSearch red", "key searchControl.txtSearch Enter",
                               "select searchControl.NotesListBox 1", "tap cancel");
            // In the newest-first list row 1 is red apple, which opens NotePage for NoteID 1;
            // cancel then returns to the search page for the later checks.
            Assert.Contains("> select searchControl.NotesListBox 1\n== /Pages/NotePage.xaml?NoteID=1 ==", Output);
            Assert.DoesNotContain("searchControl.labelNotification", Phone.Last(Output));
            // "red" matches red wine and red apple but not Red car, so matching keeps the typed
            // case, and the newer note comes first.
            Assert.Equal(new[] { "red wine", "red apple" }, Titles(Output));

            Output = Phone.Run("tap search", "type searchControl.txtSearch apple", "key searchControl.txtSearch Enter", "tap searchControl.buttonClear");
            // A newline straight after the label means the search box is empty after the clear
            // button.
            Assert.Contains("searchControl.txtSearch: \n", Phone.Last(Output));
            Assert.Empty(Titles(Output));
        }

        [Fact]
        public void SearchPageCreatesNotes()
        {
            var Output = new Phone().Run("tap search", "type searchControl.txtSearch tea", "key searchControl.txtSearch Enter",
                                         "tap create", "type txtNote green tea", "tap ok");

            // The note created from the search page contains "tea", so it appears in the search
            // list that is shown again afterwards.
            Assert.Equal(new[] { "green tea" }, Titles(Output));
        }

        [Fact]
        public void SettingsKeepTheRecentCountOnOkAndAfterClosing()
        {
            var Phone = new Phone();
            // Cancel drops the slide to 4.6, so the reopened page shows the default of 10.
            var Output = Phone.Run("tap settings", "slide sliderRecentNotesCount 4.6", "tap cancel", "tap settings");
            Assert.Contains("sliderRecentNotesCount: 10\nlabelRecentNotesCountValue: 10\n", Phone.Last(Output));
            // The label showed 4 for 4.6, so the count is cut to a whole number rather than
            // rounded.
            Assert.Contains("labelRecentNotesCountValue: 4\n", Output);

            Phone.Run("tap settings", "slide sliderRecentNotesCount 1", "tap ok", "tap create note", "type txtNote one", "tap ok",
                      "tap create note", "type txtNote two", "tap ok", "back");
            Output = Phone.Run("tap settings");
            Assert.Contains("labelRecentNotesCountValue: 1\n", Output);
            // The text before "> tap settings" is the main page at the start of this Run; its
            // recent list has one row although two notes exist.
            Assert.Single(Phone.Rows(Output.Split("> tap settings")[0], "RecentNotesControl.NotesListBox"));
        }

        [Fact]
        public void SettingsFileWithBadValuesKeepsTheDefaults()
        {
            var Phone = new Phone();
            Phone.Run("tap settings", "slide sliderRecentNotesCount 3", "tap ok", "back");
            // Each later write starts from this copy holding a count of 3.
            var Xml = File.ReadAllText(Phone.SettingsFile);
            File.WriteAllText(Phone.SettingsFile, Xml.Replace("<RecentNotesCount>3<", "<RecentNotesCount>three<"));
            Assert.Contains("labelRecentNotesCountValue: 10\n", Phone.Run("tap settings"));

            // An unknown password type keeps the other settings; a save cut short keeps every default
            File.WriteAllText(Phone.SettingsFile, Xml.Replace(">SHA256<", ">MD5<"));
            Assert.Contains("labelRecentNotesCountValue: 3\n", Phone.Run("tap settings"));
            // Half the file is no longer well-formed XML.
            File.WriteAllText(Phone.SettingsFile, Xml.Substring(0, Xml.Length / 2));
            Assert.Contains("labelRecentNotesCountValue: 10\n", Phone.Run("tap settings"));
        }

        [Fact]
        public void AboutOpensTheAuthorsProfileInTheBrowser()
        {
            var Output = new Phone().Run("tap about", "tap txtLinkedIn");

            Assert.Contains("txtName: Sample Author\n", Output);
            // Tapping the link writes a browser line with the profile address right after the
            // command.
            Assert.Contains("> tap txtLinkedIn\nbrowser: http://www.linkedin.com/in/sample-author\n", Output);
        }

        [Fact]
        public void IconsFollowThePhoneTheme()
        {
            var Output = new Phone().Run("tap create note", "type txtNote one", "tap ok", "theme light", "tap search");

            // Before the theme switch the icons come from the White folder.
            Assert.Contains("NoteImage: /Images/White/share.png", Output);
            // After switching to the light theme, the main page is drawn again with icons from the
            // Black folder.
            Assert.Contains("> theme light\n== /MainPage.xaml ==\nPanoramaView: LockNote\nSharedNotesControl.NotesListBox:\n  0: /Images/Black/share.png | one", Output);
            Assert.Contains("searchControl.ClearButtonImage: /Images/Black/close.png", Output);
        }

        static string[] Titles(string Output)
        {
            // Search rows read "icon | title", so the part after " | " is the note's title.
            return Phone.Rows(Output, "searchControl.NotesListBox").ConvertAll(r => r.Split(" | ")[1]).ToArray();
        }
    }
}
