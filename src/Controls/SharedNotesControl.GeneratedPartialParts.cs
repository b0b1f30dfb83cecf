/*
 * Declares the element references that the shared-notes control's code-behind uses: its root grid
 * and the list box that shows unlocked notes.
 */
#pragma warning disable 1591

namespace LockNote.Controls {
    using LockNote.Interfaces;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    public partial class SharedNotesControl : System.Windows.Controls.UserControl, IPanoramaControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.ListBox NotesListBox;
    }
}

#pragma warning restore 1591
