// Stand-in for the element base classes of System.Windows in the Windows Phone SDK: visibility, names
// and name scopes, the data context, and the Loaded, Tap and KeyDown events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace System.Windows
{
    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event EventHandler<GestureEventArgs> Tap;

        public event EventHandler<KeyEventArgs> KeyDown;

        /// <summary>
        /// The elements this one holds, in the order they are shown.
        /// </summary>
        internal virtual IEnumerable<UIElement> Elements
        {
            get { return Enumerable.Empty<UIElement>(); }
        }

        internal void RaiseTap()
        {
            Tap?.Invoke(this, new GestureEventArgs());
        }

        internal void RaiseKeyDown(Key Key)
        {
            KeyDown?.Invoke(this, new KeyEventArgs(Key));
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public object DataContext { get; set; }

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The names of the XAML that this element is the component of.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public object FindName(string name)
        {
            object Found = null;
            NameScope?.TryGetValue(name, out Found);
            return Found;
        }

        /// <summary>
        /// Raises Loaded on this element and then on every element in it, as each showing of a page does.
        /// </summary>
        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var Element in Elements.OfType<FrameworkElement>().ToList())
                Element.RaiseLoaded();
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
    }

    /// <summary>
    /// Keeps its XAML and builds one copy of it for each list row.
    /// </summary>
    public class DataTemplate
    {
        internal DataTemplate(Xml.Linq.XElement Element, object Component)
        {
            this.Element = Element;
            this.Component = Component;
        }

        Xml.Linq.XElement Element { get; }

        object Component { get; }

        internal UIElement Build(object Row)
        {
            return (UIElement)XamlReader.Create(Element.Elements().First(), Component, new Dictionary<string, object>(), Row);
        }
    }
}

namespace System.Windows.Input
{
    public enum Key
    {
        Enter
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key Key)
        {
            this.Key = Key;
        }

        public Key Key { get; private set; }
    }

    public class GestureEventArgs : RoutedEventArgs
    {
    }
}
