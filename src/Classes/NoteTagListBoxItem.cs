/*
 * Holds one tag's ID and title for a list box row; the two are set once at construction, while
 * Checked can be toggled freely.
 */
namespace LockNote.Classes
{
    public class NoteTagListBoxItem
    {

        public NoteTagListBoxItem(int ID, string Title)
        {
            this.ID = ID;
            this.Title = Title;
        }

        public int ID
        {
            get;
            protected set;
        }

        public string Title
        {
            get;
            protected set;
        }

        public bool Checked
        {
            get;
            set;
        }
    }
}
