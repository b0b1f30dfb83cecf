using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace LockNote.DataBase
{
    [Table]
    public class Tag
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID { get; set; }

        [Column]
        public string Content { get; set; }

        /// <summary>
        /// Links of the notes that carry this tag.
        /// </summary>
        [Association(OtherKey = "TagID")]
        public EntitySet<NoteTag> NoteTags { get; } = new EntitySet<NoteTag>();
    }
}
