/*
 * Wraps one note as a list row: it keeps the note's ID, view date, view count and locked flag, and
 * turns the note's text into a short one-line title. Details and Image are computed on each read
 * from the stored values.
 */
using System;

namespace LockNote.Classes
{
    public class NoteListBoxItem
    {
        public NoteListBoxItem(int ID, string Title, DateTime ViewDate, int ViewCount, bool Locked)
        {
            this.ID = ID;
            this.ViewDate = ViewDate;
            this.ViewCount = ViewCount;
            this.Locked = Locked;

            Title = Title.TrimStart();

            // Cuts to 12 characters before replacing line breaks, so a "\r\n" pair uses two of the
            // 12. For example, "  Hello\r\nworld and more" becomes "Hello\r\nworld" and then
            // "Hello world". A title that is empty after trimming becomes three spaces.
            this.Title = (Title.Length > 12 ? Title.Substring(0, 12) : Title).Replace("\r\n", " ").Replace("\r", " ").Replace(Environment.NewLine, " ");

            if (string.IsNullOrEmpty(this.Title))
                this.Title = "   ";
        }

        public int ID { get; protected set; }

        public string Title { get; protected set; }

        public DateTime ViewDate { get; protected set; }

        public int ViewCount { get; protected set; }

        public bool Locked { get; protected set; }

        public string Details
        {
            get
            {
                return ViewDate.ToString() + "   (" + ViewCount + ")";
            }
        }

        public string Image
        {
            get
            {
                return Locked ? Images.Images.LockedImageSource : Images.Images.SharedImageSource;
            }
        }
    }
}
