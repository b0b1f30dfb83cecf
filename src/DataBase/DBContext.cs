using System.Data.Linq;

namespace LockNote.DataBase
{
    /// <summary>
    /// The notes database; the data context fills the tables itself.
    /// </summary>
    public class DBContext : DataContext
    {
        public DBContext(string ConnectionString)
            : base(ConnectionString)
        {
        }

        public Table<Note> Notes;

        public Table<Tag> Tags;

        public Table<NoteTag> NoteTags;
    }
}
