/*
 * Declares the element references that NotePage's code-behind uses: title panel, status icon, note
 * text box, and application bar items for OK, lock, cancel, details and delete.
 */
#pragma warning disable 1591

namespace LockNote.Pages {
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    public partial class NotePage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        /// <summary>
        /// Lock and the page's Loaded handler set its source to the locked or shared icon.
        /// </summary>
        internal System.Windows.Controls.Image NoteImage;
        
        internal System.Windows.Controls.TextBlock PageTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        /// <summary>
        /// Save refuses to store its text when it is longer than the runtime note size limit.
        /// </summary>
        internal System.Windows.Controls.TextBox txtNote;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton OKApplicationBarIconButton;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton LockApplicationBarIconButton;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton CancelApplicationBarIconButton;
        
        internal Microsoft.Phone.Shell.ApplicationBarMenuItem DetailsApplicationBarMenuItem;
        
        internal Microsoft.Phone.Shell.ApplicationBarMenuItem DeleteApplicationBarMenuItem;
    }
}

#pragma warning restore 1591
