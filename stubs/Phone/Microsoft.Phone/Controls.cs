// Stand-in for Microsoft.Phone.Controls of the Windows Phone SDK: the page, the panorama, and the
// frame with its navigation. As on the phone, Navigate and GoBack take effect after the handler that
// asked has returned (RunPending); a page is made when navigated to and kept on the back stack.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        public ApplicationBar ApplicationBar { get; set; }
    }

    public class Panorama : ItemsControl
    {
        public object Title { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<KeyValuePair<Uri, PhoneApplicationPage>> BackStack = new Stack<KeyValuePair<Uri, PhoneApplicationPage>>();
        Action Pending;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// The address of the page shown.
        /// </summary>
        internal Uri Source { get; private set; }

        public bool CanGoBack
        {
            get { return BackStack.Count > 0; }
        }

        public bool Navigate(Uri source)
        {
            Pending = () => Show(source);
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("There is no page to go back to.");

            Pending = () => { var Entry = BackStack.Pop(); Enter(Entry.Key, Entry.Value, NavigationMode.Back); };
        }

        /// <summary>
        /// Carries out the navigation asked for last; false when none was.
        /// </summary>
        internal bool RunPending()
        {
            var Action = Pending;
            Pending = null;
            Action?.Invoke();
            return Action != null;
        }

        /// <summary>
        /// Shows the page again as on a return to it.
        /// </summary>
        internal void Return()
        {
            Enter(Source, (PhoneApplicationPage)Content, NavigationMode.Back);
        }

        void Show(Uri Source)
        {
            var Address = Source.OriginalString.Split('?');
            var Assembly = Application.Current.GetType().Assembly;
            var Stream = Assembly.GetManifestResourceStream(Address[0].TrimStart('/'));
            if (Stream == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                Console.WriteLine("navigation failed: no page " + Source);
                return;
            }

            string ClassName;
            using (Stream)
            {
                ClassName = (string)XDocument.Load(Stream).Root.Attribute(XamlReader.Xaml + "Class");
            }

            var Page = (PhoneApplicationPage)Activator.CreateInstance(Assembly.GetType(ClassName));
            var Query = new Dictionary<string, string>();
            foreach (var Pair in Address.Length > 1 ? Address[1].Split('&') : new string[0])
            {
                var Parts = Pair.Split(new[] { '=' }, 2);
                Query[Uri.UnescapeDataString(Parts[0])] = Parts.Length > 1 ? Uri.UnescapeDataString(Parts[1]) : string.Empty;
            }

            if (Content != null)
                BackStack.Push(new KeyValuePair<Uri, PhoneApplicationPage>(this.Source, (PhoneApplicationPage)Content));
            Page.NavigationService = new NavigationService(this);
            Page.NavigationContext = new NavigationContext(Query);
            Enter(Source, Page, NavigationMode.New);
        }

        void Enter(Uri Source, PhoneApplicationPage Page, NavigationMode Mode)
        {
            this.Source = Source;
            Content = Page;

            var Args = new NavigationEventArgs(Mode);
            Page.RaiseNavigatedTo(Args);
            Navigated?.Invoke(this, Args);
            Page.RaiseLoaded();
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// The phone's browser: the console phone prints the address it opens.
    /// </summary>
    public class WebBrowserTask
    {
        public string URL { get; set; }

        public void Show()
        {
            Console.WriteLine("browser: " + URL);
        }
    }
}
