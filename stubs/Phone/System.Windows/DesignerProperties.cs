// Stand-in for System.ComponentModel.DesignerProperties of the Windows Phone SDK: the app never runs
// inside a designer on the phone.
using System.Windows;

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        public static bool GetIsInDesignMode(UIElement element)
        {
            return false;
        }
    }
}
