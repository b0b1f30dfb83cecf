// Stand-in for the XAML parser of the Windows Phone SDK behind Application.LoadComponent: it makes
// the elements, registers x:Name in the component's name scope, binds event attributes to the
// component's methods, sets the properties that the stand-in has, and skips presentation-only ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    internal static class XamlReader
    {
        static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Reads the markup onto its component: the root element stands for the component itself.
        /// </summary>
        internal static void Load(object Component, XElement Root)
        {
            var Scope = new Dictionary<string, object>();
            if (Component is FrameworkElement)
                ((FrameworkElement)Component).NameScope = Scope;

            Apply(Component, Root, Component, Scope, null);
        }

        /// <summary>
        /// Makes the object of an element; a DataTemplate keeps its XAML for the rows it builds.
        /// </summary>
        internal static object Create(XElement Element, object Component, Dictionary<string, object> Scope, object DataContext)
        {
            if (Element.Name == Presentation + "DataTemplate")
                return new DataTemplate(Element, Component);

            var Instance = Activator.CreateInstance(TypeOf(Element.Name));
            Apply(Instance, Element, Component, Scope, DataContext);
            return Instance;
        }

        static Type TypeOf(XName Name)
        {
            var Names = Name.Namespace == Presentation
                ? new[] { "System.Windows.Controls." + Name.LocalName, "System.Windows." + Name.LocalName }
                : new[] { Name.NamespaceName.Split(';')[0].Substring("clr-namespace:".Length) + "." + Name.LocalName };

            return AppDomain.CurrentDomain.GetAssemblies()
                            .SelectMany(a => Names.Select(n => a.GetType(n)))
                            .First(t => t != null);
        }

        static void Apply(object Instance, XElement Element, object Component, Dictionary<string, object> Scope, object DataContext)
        {
            var Type = Instance.GetType();
            if (DataContext != null && Instance is FrameworkElement)
                ((FrameworkElement)Instance).DataContext = DataContext;

            foreach (var Attribute in Element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (Attribute.Name == Xaml + "Name")
                {
                    Scope[Attribute.Value] = Instance;
                    if (Instance is FrameworkElement)
                        ((FrameworkElement)Instance).Name = Attribute.Value;
                    continue;
                }

                // x:Class, x:Key and attached properties (Grid.Row, shell:SystemTray.IsVisible) are no properties of the element.
                if (Attribute.Name.Namespace != XNamespace.None || Attribute.Name.LocalName.Contains("."))
                    continue;

                var Event = Type.GetEvent(Attribute.Name.LocalName);
                if (Event != null)
                {
                    var Handler = Component.GetType().GetMethod(Attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Event.AddEventHandler(Instance, Delegate.CreateDelegate(Event.EventHandlerType, Component, Handler));
                    continue;
                }

                // Presentation-only attributes (Style, Margin, FontSize...) have no property in the stand-in.
                var Property = Type.GetProperty(Attribute.Name.LocalName);
                if (Property != null && Property.CanWrite)
                    Property.SetValue(Instance, ValueOf(Attribute.Value, Property.PropertyType, DataContext));
            }

            foreach (var Child in Element.Elements())
            {
                var Dot = Child.Name.LocalName.IndexOf('.');
                if (Dot < 0)
                {
                    AddContent(Instance, Create(Child, Component, Scope, DataContext));
                    continue;
                }

                // A property element; layout-only ones (Grid.RowDefinitions) have no property in the stand-in.
                var Property = Type.GetProperty(Child.Name.LocalName.Substring(Dot + 1));
                if (Property == null)
                    continue;

                foreach (var Item in Child.Elements())
                {
                    var Value = Create(Item, Component, Scope, DataContext);
                    var Current = Property.GetValue(Instance);
                    if (Current is IDictionary)
                        ((IDictionary)Current).Add((string)Item.Attribute(Xaml + "Key"), Value);
                    else if (Current is IList)
                        ((IList)Current).Add(Value);
                    else
                        Property.SetValue(Instance, Value);
                }
            }
        }

        static void AddContent(object Instance, object Child)
        {
            if (Instance is Panel)
                ((Panel)Instance).Children.Add((UIElement)Child);
            else if (Instance is ItemsControl)
                ((ItemsControl)Instance).Items.Add(Child);
            else if (Instance is ContentControl)
                ((ContentControl)Instance).Content = Child;
            else if (Instance is UserControl)
                ((UserControl)Instance).Content = (UIElement)Child;
            else if (Instance is ApplicationBar)
                ((ApplicationBar)Instance).Buttons.Add(Child);
            else
                throw new NotSupportedException(Instance.GetType().Name + " holds no content.");
        }

        /// <summary>
        /// The value of an attribute: a {StaticResource Key}, a {Binding Property} of the data context, or
        /// text converted to the property's type.
        /// </summary>
        static object ValueOf(string Text, Type Type, object DataContext)
        {
            if (Text.StartsWith("{StaticResource "))
                return Application.Current.Resources[Text.Substring(16).TrimEnd('}').Trim()];

            object Value = Text;
            if (Text.StartsWith("{Binding "))
                Value = DataContext.GetType().GetProperty(Text.Substring(9).TrimEnd('}').Trim()).GetValue(DataContext);

            if (Value == null || Type.IsInstanceOfType(Value))
                return Value;

            var Target = Nullable.GetUnderlyingType(Type) ?? Type;
            if (Target.IsEnum)
                return Enum.Parse(Target, Value.ToString());
            if (Target == typeof(Uri))
                return new Uri(Value.ToString(), UriKind.RelativeOrAbsolute);
            if (Target == typeof(ImageSource))
                return new BitmapImage(new Uri(Value.ToString(), UriKind.RelativeOrAbsolute));
            return Convert.ChangeType(Value, Target, CultureInfo.InvariantCulture);
        }
    }
}
