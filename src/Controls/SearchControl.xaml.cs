/*
 * Searches note contents for the text in the search box and lists the matching notes, newest
 * created first. Locked notes are hidden and a notification label is shown unless the runtime
 * reports a login. Pressing Enter runs Update. The clear button empties both the box and the list.
 * Tapping a row opens the note page with that note's ID and then drops the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LockNote.Classes;
using System.ComponentModel;

namespace LockNote.Controls
{
    public partial class SearchControl : UserControl
    {
        public SearchControl()
        {
            InitializeComponent();
        }

        private void buttonClearClick(object sender, RoutedEventArgs e)
        {
            txtSearch.Text = string.Empty;
            NotesListBox.ItemsSource = new List<NoteListBoxItem>();
        }

        private void NotesListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NotesListBox.SelectedItem is NoteListBoxItem)
            {
                int noteID = (NotesListBox.SelectedItem as NoteListBoxItem).ID;
                ControlHelper.Navigate(this, "/Pages/NotePage.xaml?NoteID=" + noteID);
            }

            // Dropping the selection lets the same row be tapped again. The change event this
            // raises finds no NoteListBoxItem and does nothing further.
            NotesListBox.SelectedItem = null;
        }

        public void Update()
        {
            if (DesignerProperties.GetIsInDesignMode(Application.Current.RootVisual))
                return;

            // An empty query shows an empty list instead of running the filter, which would match
            // every note because an empty substring is contained in any content.
            if (string.IsNullOrEmpty(txtSearch.Text))
            {
                NotesListBox.ItemsSource = new List<NoteListBoxItem>();
                return;
            }

            if (RunTime.Instance.LoggedIn)
            {
                labelNotification.Visibility = Visibility.Collapsed;
                // When logged in, every note whose content contains the query is listed. The full
                // content is passed as the title, and NoteListBoxItem trims and shortens it.
                NotesListBox.ItemsSource = DataBase.DB.Instance.Context.Notes.Where(n => n.Content.Contains(txtSearch.Text)).OrderByDescending(n => n.CreationDate)
                                                                .Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
            }
            else
            {
                labelNotification.Visibility = Visibility.Visible;
                // When logged out, the query is the same but locked notes are filtered out, and
                // the label stays visible.
                NotesListBox.ItemsSource = DataBase.DB.Instance.Context.Notes.Where(n => n.Content.Contains(txtSearch.Text)).Where(n => !n.Locked).OrderByDescending(n => n.CreationDate)
                                                                .Select(n => new NoteListBoxItem(n.ID, n.Content, n.ViewDate, n.ViewCount, n.Locked)).ToList();
            }
        }

        private void txtSearchKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Enter)
            {
                // Focus moves to the list before the results are rebuilt.
                NotesListBox.Focus();
                Update();
            }
        }

        private void SearchControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(Application.Current.RootVisual))
                return;

            ClearButtonImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(Images.Images.CloseImageSource, UriKind.Relative));

            labelNotification.Visibility = RunTime.Instance.LoggedIn ? Visibility.Collapsed : Visibility.Visible;

            if (string.IsNullOrEmpty(txtSearch.Text))
                txtSearch.Focus();
        }
    }
}
