// Stand-in for the controls of System.Windows.Controls in the Windows Phone SDK that the app's XAML
// and code use: what they hold, their values, and the events that the app handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    /// <summary>
    /// Returns true without moving any focus, unlike the SDK, where Focus returns false when the
    /// control cannot take focus.
    /// </summary>
    public class Control : FrameworkElement
    {
        /// <summary>
        /// A console has no keyboard to move to the control, so focus is always taken.
        /// </summary>
        public bool Focus()
        {
            return true;
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Content != null ? new[] { Content } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void RaiseNavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> Elements
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Text starts as null in this stub, unlike the SDK, where a TextBlock's Text defaults to
        /// an empty string.
        /// </summary>
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = string.Empty;
    }

    public class PasswordBox : Control
    {
        public string Password { get; set; } = string.Empty;
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ContentControl
    {
        bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        /// <summary>
        /// A change raises Checked or Unchecked; setting the same value raises nothing.
        /// </summary>
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;

                // Setting null raises Unchecked in this stub, unlike the SDK, where a null
                // IsChecked raises Indeterminate.
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    public class Slider : Control
    {
        double value;

        public double Minimum { get; set; }

        public double Maximum { get; set; } = 10;

        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ValueChanged;

        /// <summary>
        /// Kept between Minimum and Maximum; a change raises ValueChanged.
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                var Coerced = Math.Max(Minimum, Math.Min(Maximum, value));
                if (this.value == Coerced)
                    return;

                this.value = Coerced;
                // The arguments carry no values in this stub, unlike the SDK, where they give
                // OldValue and NewValue.
                ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>());
            }
        }
    }

    public class ItemsControl : Control
    {
        IEnumerable itemsSource;

        public List<object> Items { get; } = new List<object>();

        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// The rows built from ItemTemplate, one for each item of ItemsSource.
        /// </summary>
        internal List<UIElement> Rows { get; private set; } = new List<UIElement>();

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                // A null ItemsSource throws at the Cast in this stub, unlike the SDK, where null
                // empties the list.
                itemsSource = value;
                Items.Clear();
                Items.AddRange(value.Cast<object>());
                Rows = ItemTemplate == null ? new List<UIElement>() : Items.Select(ItemTemplate.Build).ToList();
                OnItemsChanged();
            }
        }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Items.OfType<UIElement>().Concat(Rows); }
        }

        internal virtual void OnItemsChanged()
        {
        }
    }

    public class ListBox : Selector
    {
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Selector : ItemsControl
    {
        object selectedItem;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// A change raises SelectionChanged; new items clear the selection.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem == value)
                    return;

                selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        internal override void OnItemsChanged()
        {
            SelectedItem = null;
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}
