/*
 * Declares the element references that the settings page code-behind uses: the title panel, a
 * slider for the number of recent notes with a label mirroring its value, and application bar
 * items for OK, cancel and changing the password.
 */
#pragma warning disable 1591

namespace LockNote.Pages {
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    public partial class SettingsPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal System.Windows.Controls.TextBlock PageTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.TextBlock labelRecentNotesCount;
        
        /// <summary>
        /// Its value is truncated to an int both for the label and when OK stores it in Settings.
        /// </summary>
        internal System.Windows.Controls.Slider sliderRecentNotesCount;
        
        internal System.Windows.Controls.TextBlock labelRecentNotesCountValue;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton OKApplicationBarIconButton;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton CancelApplicationBarIconButton;
        
        internal Microsoft.Phone.Shell.ApplicationBarMenuItem ChangePasswordApplicationBarMenuItem;
    }
}

#pragma warning restore 1591
