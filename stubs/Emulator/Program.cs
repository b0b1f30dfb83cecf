// Stand-in for the phone itself: a console phone. It starts the app as the phone does (the App, the
// phone theme, Launching, the manifest's start page), takes one command a line from standard input,
// and after each prints the page shown. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Emulator
{
    static class Program
    {
        static LockNote.App App;

        static int Main()
        {
            try
            {
                App = new LockNote.App();
                SetTheme(false);
                PhoneApplicationService.Current.RaiseLaunching();

                var Manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
                App.RootFrame.Navigate(new Uri("/" + Manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value, UriKind.Relative));
                while (App.RootFrame.RunPending())
                {
                }
            }
            catch (Exception Exception)
            {
                return Crash(Exception);
            }
            Print();

            string Line;
            while ((Line = Console.ReadLine()) != null)
            {
                if (Line.Trim().Length == 0)
                    continue;

                Console.WriteLine("> " + Line);
                try
                {
                    if (!Execute(Line.Trim()))
                        return 0;

                    // Navigation asked for by a handler takes effect after it returns.
                    while (App.RootFrame.RunPending())
                    {
                    }
                }
                catch (CommandException Exception)
                {
                    Console.WriteLine("error: " + Exception.Message);
                }
                catch (Exception Exception)
                {
                    return Crash(Exception);
                }
                Print();
            }

            // End of input: the phone is switched off, without Closing.
            return 0;
        }

        /// <summary>
        /// An exception out of the app raises UnhandledException, is printed and ends the app.
        /// </summary>
        static int Crash(Exception Exception)
        {
            if (Exception is TargetInvocationException && Exception.InnerException != null)
                Exception = Exception.InnerException;
            Application.Current?.RaiseUnhandledException();

            Console.WriteLine("exception: " + Exception);
            return 1;
        }

        static void SetTheme(bool Light)
        {
            // The phone's own PhoneBackgroundColor resource is a Color set by the system theme;
            // here the app's resource gets its text form, a string.
            App.Resources["PhoneBackgroundColor"] = Light ? "#FFFFFFFF" : "#FF000000";
        }

        #region Commands

        /// <summary>
        /// Runs one command; false when the app has closed.
        /// </summary>
        static bool Execute(string Line)
        {
            var Words = Line.Split(new[] { ' ' }, 3);
            var Argument = Words.Length > 2 ? Words[2] : string.Empty;
            switch (Words[0])
            {
                case "tap":
                    Tap(Line.Substring(3).Trim());
                    break;
                case "type":
                    var Box = Find<Control>(Words[1]);
                    if (Box is PasswordBox)
                        ((PasswordBox)Box).Password = Argument;
                    else if (Box is TextBox)
                        ((TextBox)Box).Text = Argument.Replace("\\n", "\r");
                    else
                        throw new CommandException(Words[1] + " takes no text");
                    break;
                case "key":
                    Key Key;
                    if (!Enum.TryParse(Argument, out Key))
                        throw new CommandException("no key " + Argument);
                    Find<UIElement>(Words[1]).RaiseKeyDown(Key);
                    break;
                case "select":
                    var List = Find<Selector>(Words[1]);
                    List.SelectedItem = List.Items[Index(Argument, List.Items.Count)];
                    break;
                case "check":
                    var Rows = Find<ItemsControl>(Words[1]).Rows;
                    var Check = Descendants(Rows[Index(Argument, Rows.Count)]).OfType<CheckBox>().FirstOrDefault();
                    if (Check == null)
                        throw new CommandException("the row holds no check box");
                    Check.IsChecked = Check.IsChecked != true;
                    break;
                case "slide":
                    double Value;
                    if (!double.TryParse(Argument, NumberStyles.Float, CultureInfo.InvariantCulture, out Value))
                        throw new CommandException("no number " + Argument);
                    Find<Slider>(Words[1]).Value = Value;
                    break;
                case "back":
                    if (!App.RootFrame.CanGoBack)
                    {
                        PhoneApplicationService.Current.RaiseClosing();
                        Console.WriteLine("app closed");
                        return false;
                    }
                    App.RootFrame.GoBack();
                    break;
                case "theme":
                    if (Line != "theme light" && Line != "theme dark")
                        throw new CommandException("the theme is light or dark");
                    PhoneApplicationService.Current.RaiseDeactivated();
                    SetTheme(Line == "theme light");
                    PhoneApplicationService.Current.RaiseActivated();
                    App.RootFrame.Return();
                    break;
                default:
                    throw new CommandException("unknown command " + Words[0]);
            }
            return true;
        }

        static void Tap(string Target)
        {
            var Item = BarItems().FirstOrDefault(i => i.Text == Target);
            if (Item != null)
            {
                Item.RaiseClick();
                return;
            }

            var Element = Find<UIElement>(Target);
            if (Element is Button)
                ((Button)Element).RaiseClick();
            else if (Element is CheckBox)
                ((CheckBox)Element).IsChecked = ((CheckBox)Element).IsChecked != true;
            else
                Element.RaiseTap();
        }

        static IEnumerable<ApplicationBarMenuItem> BarItems()
        {
            var Bar = ((PhoneApplicationPage)App.RootFrame.Content).ApplicationBar;
            return Bar == null ? Enumerable.Empty<ApplicationBarMenuItem>() : Bar.Buttons.Concat(Bar.MenuItems).Cast<ApplicationBarMenuItem>();
        }

        /// <summary>
        /// Finds an element of the page shown by its x:Name; "Control.Name" looks inside a user control.
        /// </summary>
        static T Find<T>(string Path) where T : class
        {
            object Found = App.RootFrame.Content;
            foreach (var Name in Path.Split('.'))
                Found = (Found as FrameworkElement)?.FindName(Name);

            if (!(Found is T))
                throw new CommandException("no " + typeof(T).Name + " named " + Path);
            return (T)Found;
        }

        static int Index(string Text, int Count)
        {
            int Index;
            if (!int.TryParse(Text, out Index) || Index < 0 || Index >= Count)
                throw new CommandException("no row " + Text);
            return Index;
        }

        #endregion

        #region Screen

        static void Print()
        {
            var Frame = App.RootFrame;
            var Page = (PhoneApplicationPage)Frame.Content;
            Console.WriteLine("== " + Frame.Source + " ==");
            Show(Page, string.Empty);

            var Bar = Page.ApplicationBar;
            if (Bar != null && Bar.IsVisible)
                Console.WriteLine("appbar: " + string.Join(" ", Bar.Buttons.Cast<ApplicationBarMenuItem>().Select(b => "[" + b.Text + "]"))
                                  + string.Concat(Bar.MenuItems.Cast<ApplicationBarMenuItem>().Select(m => " | " + m.Text)));
        }

        /// <summary>
        /// Prints each visible element that shows something, as "name: text", and a list a line per row.
        /// </summary>
        static void Show(UIElement Element, string Prefix)
        {
            if (Element.Visibility == Visibility.Collapsed)
                return;

            var Name = Prefix + (((FrameworkElement)Element).Name ?? Element.GetType().Name);
            if (Element is ListBox)
            {
                var List = (ListBox)Element;
                Console.WriteLine(Name + ":" + (List.Items.Count == 0 ? " (empty)" : string.Empty));
                for (int i = 0; i < List.Items.Count; i++)
                    Console.WriteLine("  " + i + ": " + Line(i < List.Rows.Count ? string.Join(" | ", Descendants(List.Rows[i]).Select(Text).Where(t => t != null)) : List.Items[i].ToString()));
                return;
            }

            var Shown = Text(Element);
            if (Shown != null)
                Console.WriteLine(Name + ": " + Line(Shown));

            // The names inside a user control are its own: "SharedNotesControl.NotesListBox".
            var Inner = Element is UserControl && !(Element is Page) ? Name + "." : Prefix;
            foreach (var Child in Element.Elements)
                Show(Child, Inner);
        }

        static string Text(UIElement Element)
        {
            if (Element is TextBlock)
                return string.IsNullOrEmpty(((TextBlock)Element).Text) ? null : ((TextBlock)Element).Text;
            if (Element is TextBox)
                return ((TextBox)Element).Text;
            if (Element is PasswordBox)
                return new string('*', ((PasswordBox)Element).Password.Length);
            if (Element is Image)
                return (((Image)Element).Source as BitmapImage)?.UriSource.OriginalString;
            if (Element is CheckBox)
                return (((CheckBox)Element).IsChecked == true ? "[x] " : "[ ] ") + ((CheckBox)Element).Content;
            if (Element is Button)
                return "[" + (((Button)Element).Content as string ?? "button") + "]";
            if (Element is Slider)
                return ((Slider)Element).Value.ToString(CultureInfo.InvariantCulture);
            if (Element is Panorama)
                return ((Panorama)Element).Title?.ToString();
            return null;
        }

        static IEnumerable<UIElement> Descendants(UIElement Element)
        {
            if (Element.Visibility == Visibility.Collapsed)
                return Enumerable.Empty<UIElement>();
            return new[] { Element }.Concat(Element.Elements.SelectMany(Descendants));
        }

        /// <summary>
        /// Line breaks show as \n, as they are typed.
        /// </summary>
        static string Line(string Text)
        {
            return Text.Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
        }

        #endregion
    }

    /// <summary>
    /// A command that can't be carried out; the app goes on.
    /// </summary>
    class CommandException : Exception
    {
        public CommandException(string Message)
            : base(Message)
        {
        }
    }
}
