// Stand-in for System.Windows.Navigation of the Windows Phone SDK: what a page sees of the frame's
// navigation.
using System;
using System.Collections.Generic;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame Frame;

        internal NavigationService(PhoneApplicationFrame Frame)
        {
            this.Frame = Frame;
        }

        public bool CanGoBack
        {
            get { return Frame.CanGoBack; }
        }

        public bool Navigate(Uri source)
        {
            return Frame.Navigate(source);
        }

        public void GoBack()
        {
            Frame.GoBack();
        }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> QueryString)
        {
            this.QueryString = QueryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode Mode)
        {
            NavigationMode = Mode;
        }

        public NavigationMode NavigationMode { get; private set; }
    }

    public enum NavigationMode
    {
        /// <summary>
        /// Only New and Back exist in this stub; the SDK's NavigationMode also has Forward and
        /// Refresh.
        /// </summary>
        New,
        Back
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
