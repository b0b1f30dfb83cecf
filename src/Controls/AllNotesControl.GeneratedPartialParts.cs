/*
 * Declares the element references that the all-notes control's code-behind uses: the root grid, a
 * notification text block shown only when logged out, and the notes list box.
 */
#pragma warning disable 1591

namespace LockNote.Controls {
    using LockNote.Interfaces;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    public partial class AllNotesControl : System.Windows.Controls.UserControl, IPanoramaControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock labelNotification;
        
        internal System.Windows.Controls.ListBox NotesListBox;
    }
}

#pragma warning restore 1591
