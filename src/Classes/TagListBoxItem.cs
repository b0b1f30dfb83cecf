/*
 * Holds one tag's ID, title and note count for a list row. The constructor builds Details once, so
 * a tag on three notes reads "Notes: 3".
 */
namespace LockNote.Classes
{
    public class TagListBoxItem
    {
        public TagListBoxItem(int ID, string Title, int NotesCount)
        {
            this.ID = ID;
            this.Title = Title;
            this.NotesCount = NotesCount;
            this.Details = "Notes: " + NotesCount.ToString();
        }

        public int ID { get; protected set; }

        public string Title { get; protected set; }

        public int NotesCount { get; protected set; }

        public string Details { get; protected set; }
    }
}
