/*
 * Checks the password rules through the emulator: length and equal entries when setting the first
 * password, login after a restart, and changing a stored password either with the current one or
 * after a login. WithPassword builds the shared starting state in one Run. Each later Run starts
 * the app again over that stored data, so any login has to happen inside the Run that needs it.
 */
using Xunit;

namespace LockNote.Tests
{
    public class PasswordTests
    {
        static Phone WithPassword(string Password)
        {
            var Phone = new Phone();
            // The note "open" stays unlocked and "secret" is locked before ok, so after a login
            // exactly one note is private.
            Phone.Run("tap create note", "type txtNote open", "tap ok", "tap create note", "type txtNote secret", "tap lock", "tap ok",
                      "tap login", "tap change password", "type txtNewPassword " + Password, "type txtNewPasswordAgain " + Password, "tap ok", "back");
            return Phone;
        }

        [Fact]
        public void FirstPasswordNeedsTwoEqualEntriesOfThreeCharacters()
        {
            // "ab" is too short and "abc"/"abd" differ. Only the second box is typed again, so the
            // first still holds "abc", and Enter in that box submits like ok.
            var Output = new Phone().Run("tap login", "tap change password",
                                         "type txtNewPassword ab", "type txtNewPasswordAgain ab", "tap ok",
                                         "type txtNewPassword abc", "type txtNewPasswordAgain abd", "tap ok",
                                         "type txtNewPasswordAgain abc", "key txtNewPasswordAgain Enter");

            // Each error keeps the user on ChangePasswordPage, so the later entries go to the same
            // form.
            Assert.Contains("> tap ok\nmessage: Error: New password should have at least 3 characters.\n== /Pages/ChangePasswordPage.xaml ==", Output);
            Assert.Contains("> tap ok\nmessage: Error: New passwords should be equal to proceed.\n== /Pages/ChangePasswordPage.xaml ==", Output);
            Assert.Contains("> key txtNewPasswordAgain Enter\nmessage: Congratulations: New password set!\n== /MainPage.xaml ==", Output);
        }

        [Fact]
        public void AfterRestartLockedNotesWaitForTheRightPassword()
        {
            var Phone = WithPassword("abc");

            var Output = Phone.Run("tap login", "type txtPassword abd", "tap ok", "type txtPassword abc", "key txtPassword Enter");
            // Once a password is stored, the login page no longer asks for one to be set.
            Assert.DoesNotContain("Please set password", Output);
            Assert.Contains("PrivateNotesControl.labelNotification: Please log in to see the locked notes.", Output);
            Assert.Contains("> tap ok\nmessage: Error: Wrong password!\n== /Pages/LoginPage.xaml ==", Output);
            Assert.Contains("> key txtPassword Enter\nmessage: Success: Login succeeded!\n== /MainPage.xaml ==", Output);
            // After the login only "secret" is private, while the all and recent lists show both
            // notes.
            Assert.Single(Phone.Rows(Output, "PrivateNotesControl.NotesListBox"));
            Assert.Equal(2, Phone.Rows(Output, "AllNotesControl.NotesListBox").Count);
            Assert.Equal(2, Phone.Rows(Output, "RecentNotesControl.NotesListBox").Count);
        }

        [Fact]
        public void ChangingAStoredPasswordNeedsTheCurrentOneOrALogin()
        {
            var Phone = WithPassword("abc");

            // Without a login, changing from settings needs the current password. xyz fails;
            // typing abc keeps the new entries already typed, and success returns to SettingsPage.
            var Output = Phone.Run("tap settings", "tap change password", "type txtPassword xyz", "type txtNewPassword def", "type txtNewPasswordAgain def", "tap ok",
                                   "type txtPassword abc", "tap ok", "back", "back");
            Assert.Contains("message: Error: Please provide correct password to proceed.\n== /Pages/ChangePasswordPage.xaml ==", Output);
            Assert.Contains("message: Congratulations: New password set!\n== /Pages/SettingsPage.xaml ==", Output);

            // abc is now wrong and def logs in. The change from settings that follows types no
            // current password, since this Run is logged in.
            Output = Phone.Run("tap login", "type txtPassword abc", "tap ok", "type txtPassword def", "tap ok",
                               "tap settings", "tap change password", "type txtNewPassword ghi", "type txtNewPasswordAgain ghi", "tap ok", "back", "back");
            Assert.Contains("message: Error: Wrong password!", Output);
            Assert.Contains("message: Congratulations: New password set!", Output);

            // def no longer works and ghi does, so the second change was stored.
            Output = Phone.Run("tap login", "type txtPassword def", "tap ok", "type txtPassword ghi", "tap ok");
            Assert.Contains("message: Error: Wrong password!\n", Output);
            Assert.Contains("message: Success: Login succeeded!\n", Output);
        }
    }
}
