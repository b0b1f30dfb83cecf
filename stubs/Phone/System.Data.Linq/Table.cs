// Stand-in for the tables and associations of LINQ to SQL on Windows Phone (System.Data.Linq and
// System.Data.Linq.Mapping): a table is queried as LINQ to objects over its rows; changes wait for
// DataContext.SubmitChanges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace System.Data.Linq
{
    public sealed class Table<TEntity> : IQueryable<TEntity>, ITable where TEntity : class
    {
        readonly List<TEntity> Rows = new List<TEntity>();
        readonly List<TEntity> Inserted = new List<TEntity>();
        readonly List<TEntity> Deleted = new List<TEntity>();

        internal Table()
        {
        }

        public void InsertOnSubmit(TEntity entity)
        {
            Inserted.Add(entity);
        }

        public void DeleteOnSubmit(TEntity entity)
        {
            // An entity that is not among the submitted rows is accepted here, and the deletion
            // has no effect; LINQ to SQL throws when the entity is not attached.
            Deleted.Add(entity);
        }

        public void DeleteAllOnSubmit(IEnumerable<TEntity> entities)
        {
            Deleted.AddRange(entities.ToList());
        }

        #region IQueryable

        public Type ElementType
        {
            get { return typeof(TEntity); }
        }

        /// <summary>
        /// Queries run as LINQ to objects over the submitted rows, so string comparisons are
        /// case-sensitive here, unlike SQL Server CE, whose default collation ignores case.
        /// </summary>
        public Expression Expression
        {
            get { return Rows.AsQueryable().Expression; }
        }

        public IQueryProvider Provider
        {
            get { return Rows.AsQueryable().Provider; }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        Type ITable.EntityType
        {
            get { return typeof(TEntity); }
        }

        IList ITable.Rows
        {
            get { return Rows; }
        }

        IList ITable.Inserted
        {
            get { return Inserted; }
        }

        IList ITable.Deleted
        {
            get { return Deleted; }
        }
    }

    /// <summary>
    /// The rows of another table whose foreign key matches its owner, and those added and not yet submitted.
    /// </summary>
    public sealed class EntitySet<TEntity> : IEnumerable<TEntity>, IEntitySet where TEntity : class
    {
        readonly List<TEntity> Added = new List<TEntity>();
        Func<IEnumerable> Source = () => Enumerable.Empty<TEntity>();

        public int Count
        {
            get { return Enumerable.Count(this); }
        }

        public void Add(TEntity entity)
        {
            Added.Add(entity);
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return Source().Cast<TEntity>().Concat(Added).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        Type IEntitySet.EntityType
        {
            get { return typeof(TEntity); }
        }

        IEnumerable<object> IEntitySet.TakeAdded()
        {
            var Taken = Added.ToList<object>();
            Added.Clear();
            return Taken;
        }

        void IEntitySet.Bind(Func<IEnumerable> Source)
        {
            this.Source = Source;
        }
    }

    public struct EntityRef<TEntity> where TEntity : class
    {
        public TEntity Entity { get; set; }
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }

        public bool IsDbGenerated { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AssociationAttribute : Attribute
    {
        public string ThisKey { get; set; }

        public string OtherKey { get; set; }

        public bool IsForeignKey { get; set; }
    }
}

namespace Microsoft.Phone.Data.Linq
{
    using System.Data.Linq;

    public static class Extensions
    {
        public static DatabaseSchemaUpdater CreateDatabaseSchemaUpdater(this DataContext dataContext)
        {
            return new DatabaseSchemaUpdater(dataContext);
        }
    }

    /// <summary>
    /// Reads the database's schema version; Execute stores a new one in the database file.
    /// </summary>
    public sealed class DatabaseSchemaUpdater
    {
        readonly DataContext Context;

        internal DatabaseSchemaUpdater(DataContext Context)
        {
            this.Context = Context;
            DatabaseSchemaVersion = Context.SchemaVersion;
        }

        public int DatabaseSchemaVersion { get; set; }

        public void Execute()
        {
            Context.SchemaVersion = DatabaseSchemaVersion;
            Context.Write();
        }
    }
}
