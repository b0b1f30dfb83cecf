/*
 * Extension method that makes a user control navigate the app's root phone frame to a relative
 * path. It does nothing when the root visual is not a frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace LockNote.Classes
{
    public static class ControlHelper
    {
        public static void Navigate(this UserControl Control, string Path)
        {
            PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
            if (frame != null)
                frame.Navigate(new Uri(Path, UriKind.Relative));
        }
    }
}
