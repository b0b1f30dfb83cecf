/*
 * Maps the link row between a note and a tag: a generated key, two foreign-key columns, and Note
 * and Tag references tied to them by ThisKey.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace LockNote.DataBase
{
    /// <summary>
    /// Links a note with one of its tags.
    /// </summary>
    [Table]
    public class NoteTag
    {
        private EntityRef<Note> note;
        private EntityRef<Tag> tag;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID { get; set; }

        [Column]
        public int NoteID { get; set; }

        [Column]
        public int TagID { get; set; }

        /// <summary>
        /// On submit, a note set here supplies NoteID; if left null, the note is looked up by
        /// NoteID.
        /// </summary>
        [Association(ThisKey = "NoteID", IsForeignKey = true)]
        public Note Note
        {
            get { return note.Entity; }
            set { note.Entity = value; }
        }

        [Association(ThisKey = "TagID", IsForeignKey = true)]
        public Tag Tag
        {
            get { return tag.Entity; }
            set { tag.Entity = value; }
        }
    }
}
