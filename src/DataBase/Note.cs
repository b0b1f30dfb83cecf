/*
 * Maps a note row: a database-generated integer key, its content text, two timestamps, a count and
 * a lock flag, each stored as a column.
 */
using System;
using System.Data.Linq.Mapping;

namespace LockNote.DataBase
{
    [Table]
    public class Note
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID { get; set; }

        [Column]
        public string Content { get; set; }

        [Column]
        public DateTime CreationDate { get; set; }

        [Column]
        public DateTime ViewDate { get; set; }

        [Column]
        public int ViewCount { get; set; }

        [Column]
        public bool Locked { get; set; }
    }
}
