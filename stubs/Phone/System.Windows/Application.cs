// Stand-in for System.Windows.Application of the Windows Phone SDK: the application object, its
// resources and lifetime objects, and LoadComponent, which reads a XAML resource onto its component.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();

        public SilverlightHost Host { get; } = new SilverlightHost();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Reads "/Assembly;component/Path.xaml", a resource of that assembly, onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var Parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            var Assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == Parts[0]);

            using (var Stream = Assembly.GetManifestResourceStream(Parts[1]))
            {
                XamlReader.Load(component, XDocument.Load(Stream).Root);
            }
        }

        internal void RaiseUnhandledException()
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs());
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    /// <summary>
    /// The plug-in host; only its settings are used.
    /// </summary>
    public class SilverlightHost
    {
        public Interop.Settings Settings { get; } = new Interop.Settings();
    }

    namespace Interop
    {
        public class Settings
        {
            public bool EnableFrameRateCounter { get; set; }
        }
    }
}
