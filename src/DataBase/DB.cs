/*
 * Lazily creates one shared DBContext over the Notes.sdf file in isolated storage, and creates the
 * database on first use if it is missing.
 */
using System.Data.Linq;
using Microsoft.Phone.Data.Linq;

namespace LockNote.DataBase
{
    public class DB
    {
        private static DB instance;
        public static DB Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DB();
                }

                return instance;
            }
        }

        private DB()
        {
            Context = new DBContext("isostore:/Notes.sdf");

            // A new database is stamped with schema version 1 so later schema updaters can tell
            // which version they start from.
            if (!Context.DatabaseExists())
            {
                Context.CreateDatabase();

                DatabaseSchemaUpdater dbUpdater = Context.CreateDatabaseSchemaUpdater();
                dbUpdater.DatabaseSchemaVersion = 1;
                dbUpdater.Execute();
            }
        }

        public DBContext Context
        {
            get;
            protected set;
        }
    }
}
