/*
 * Lists the tags linked to one note and lets the user tick some to delete, or open CreateTagPage
 * to add one. The note ID is read from the NoteID query string on forward navigation. Update
 * rebuilds the list from that note's NoteTags rows on Loaded and when coming back. The checkbox
 * handlers copy each box's state into its NoteTagListBoxItem. Delete reads those flags, removes
 * the note's links and drops any tag left with no links at all.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Phone.Controls;
using LockNote.DataBase;
using LockNote.Classes;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LockNote.Pages
{
    public partial class NoteDetailsPage : PhoneApplicationPage
    {
        public NoteDetailsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 0 means no usable note ID; Update, delete and create all return early then.
        /// </summary>
        private int NavigatedNoteID
        {
            get;
            set;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Returning from CreateTagPage keeps the existing NavigatedNoteID and only reloads the
            // list, so a freshly added tag shows up without re-reading the query string; a page
            // created again after the app was tombstoned has no ID yet and reads it.
            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.Back && NavigatedNoteID != 0)
            {
                Update();
                return;
            }

            // Same parsing as on CreateTagPage: a missing or unparsable NoteID leaves 0.
            NavigatedNoteID = 0;
            string noteID = string.Empty;

            if (NavigationContext.QueryString.TryGetValue("NoteID", out noteID))
            {
                int id = 0;
                if (int.TryParse(noteID, out id))
                {
                    NavigatedNoteID = id;
                }
            }
        }

        void NoteDetailsPageLoaded(object sender, RoutedEventArgs e)
        {
            Update();
        }

        private void Update()
        {
            if (NavigatedNoteID == 0)
                return;

            // Projects each linked Tag into a list item carrying its ID and text. ToList runs the
            // query immediately, so the list box gets a fixed snapshot that only a later Update
            // refreshes.
            TagsListBox.ItemsSource = (from nt in DB.Instance.Context.NoteTags
                                      where nt.NoteID == NavigatedNoteID
                                      select nt.Tag)
                                      .Select(t => new NoteTagListBoxItem(t.ID, t.Content))
                                      .ToList();
        }

        private void CancelApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void DeleteApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            if (NavigatedNoteID == 0)
                return;

            // Отбираем помеченные элементы для удаления
            List<NoteTagListBoxItem> items = (from i in TagsListBox.Items.Cast<NoteTagListBoxItem>()
                                             where i.Checked
                                             select i).ToList();

            // With nothing ticked, no prompt is shown; answering Cancel leaves the data untouched.
            if (items.Count == 0 || MessageBox.Show(string.Format("Do you really want to delete {0} item(s)?", items.Count.ToString()), "Deleting...", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;

            foreach (NoteTagListBoxItem item in items)
            {
                // Выбираем из базы связи удаляемого тега с текущей заметкой
                List<NoteTag> tags = (from nt in DB.Instance.Context.NoteTags
                                        where nt.TagID == item.ID && nt.NoteID == NavigatedNoteID
                                        select nt).ToList();

                // Удаляем связи тега с заметкой
                DB.Instance.Context.NoteTags.DeleteAllOnSubmit(tags);
                // The links are submitted on their own, before the tag itself is examined below.
                DB.Instance.Context.SubmitChanges();

                // Выбираем удаляемый тег
                Tag t = (from tag in DB.Instance.Context.Tags
                        where tag.ID == item.ID
                        select tag).FirstOrDefault();

                // Если в базе данных нет связей с данным тегом - удаляем его из базы
                if (t != null && t.NoteTags.Count == 0)
                {
                    // A tag still linked to other notes stays, so tags remain shared; only a tag
                    // with no links left is removed from the database.
                    DB.Instance.Context.Tags.DeleteOnSubmit(t);
                    DB.Instance.Context.SubmitChanges();
                }
            }

            // Rebuild from the database so the deleted tags disappear from the list.
            Update();
        }

        private void CreateApplicationBarIconButtonClick(object sender, EventArgs e)
        {
            if (NavigatedNoteID == 0) return;

            // The note ID travels in the query string. Coming back from CreateTagPage hits the
            // Back branch in OnNavigatedTo, which reloads the list with the new tag.
            NavigationService.Navigate(new Uri("/Pages/CreateTagPage.xaml?NoteID=" + NavigatedNoteID.ToString(), UriKind.Relative));
        }

        private void TagCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            // Only boxes bound to a NoteTagListBoxItem record the tick; any other box is forced
            // back to unchecked.
            if (sender is CheckBox && (sender as CheckBox).DataContext is NoteTagListBoxItem)
            {
                ((sender as CheckBox).DataContext as NoteTagListBoxItem).Checked = true;
                return;
            }

            if (sender is CheckBox)
                (sender as CheckBox).IsChecked = false;
            
        }

        private void TagCheckBoxUnChecked(object sender, RoutedEventArgs e)
        {
            // Clearing the flag removes this item from the next delete selection.
            if (sender is CheckBox && (sender as CheckBox).DataContext is NoteTagListBoxItem)
            {
                ((sender as CheckBox).DataContext as NoteTagListBoxItem).Checked = false;
                return;
            }

            if (sender is CheckBox)
                (sender as CheckBox).IsChecked = false;

        }
    }
}
