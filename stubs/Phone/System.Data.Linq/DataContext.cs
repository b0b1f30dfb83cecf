// Stand-in for the local database of Windows Phone (System.Data.Linq, LINQ to SQL over SQL Server CE):
// the rows are kept in memory and queried with LINQ to objects; SubmitChanges applies the changes and
// writes every row to the database file in isolated storage, which the next start reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace System.Data.Linq
{
    public class DataContext
    {
        readonly IsolatedStorageFile Storage = IsolatedStorageFile.GetUserStoreForApplication();
        readonly string FileName;
        readonly List<ITable> Tables = new List<ITable>();

        /// <summary>
        /// "isostore:/Notes.sdf" keeps the database in the isolated storage file Notes.sdf. The context
        /// makes its Table fields itself.
        /// </summary>
        public DataContext(string fileOrConnection)
        {
            FileName = fileOrConnection.Substring(fileOrConnection.IndexOf('/') + 1);

            foreach (var Field in GetType().GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Table<>)))
            {
                var Table = (ITable)Activator.CreateInstance(Field.FieldType, true);
                Field.SetValue(this, Table);
                Tables.Add(Table);
            }

            if (DatabaseExists())
                Load();
        }

        internal int SchemaVersion { get; set; }

        public bool DatabaseExists()
        {
            return Storage.FileExists(FileName);
        }

        /// <summary>
        /// Writes the file from the rows in memory even when it already exists, unlike LINQ to SQL,
        /// which throws when the database exists.
        /// </summary>
        public void CreateDatabase()
        {
            Write();
        }

        /// <summary>
        /// Inserts the new rows, also those added to an EntitySet of a tracked row, giving them their
        /// generated keys; drops the deleted rows; sets foreign keys from EntityRef parents; writes the file.
        /// </summary>
        public void SubmitChanges()
        {
            foreach (var Table in Tables)
            {
                foreach (var Row in Table.Rows.Cast<object>().Concat(Table.Inserted.Cast<object>()).ToList())
                {
                    foreach (var Set in Sets(Table.EntityType).Select(p => (IEntitySet)p.GetValue(Row)))
                    {
                        var Child = TableOf(Set.EntityType);
                        foreach (var Added in Set.TakeAdded().Where(a => !Child.Rows.Contains(a) && !Child.Inserted.Contains(a)))
                            Child.Inserted.Add(Added);
                    }
                }
            }

            foreach (var Table in Tables)
            {
                foreach (var Row in Table.Deleted)
                    Table.Rows.Remove(Row);
                Table.Deleted.Clear();

                var PrimaryKey = Key(Table.EntityType);
                foreach (var Row in Table.Inserted)
                {
                    // The new key is one above the highest stored key, so a deleted top key is
                    // used again, unlike an SQL Server CE identity: with keys 1, 2 and 3 and key 3
                    // deleted, the next insert gets 3 here, not 4. Deletions are applied first, so
                    // this holds even within one submit, and an empty table gives 1.
                    if (PrimaryKey.GetCustomAttribute<ColumnAttribute>().IsDbGenerated)
                        PrimaryKey.SetValue(Row, Table.Rows.Cast<object>().Select(r => (int)PrimaryKey.GetValue(r)).DefaultIfEmpty().Max() + 1);
                    Table.Rows.Add(Row);
                }
                Table.Inserted.Clear();
            }

            Link();
            Write();
        }

        #region Mapping

        static IEnumerable<PropertyInfo> Columns(Type EntityType)
        {
            return EntityType.GetProperties().Where(p => p.IsDefined(typeof(ColumnAttribute)));
        }

        static PropertyInfo Key(Type EntityType)
        {
            return Columns(EntityType).First(p => p.GetCustomAttribute<ColumnAttribute>().IsPrimaryKey);
        }

        static IEnumerable<PropertyInfo> Sets(Type EntityType)
        {
            return EntityType.GetProperties().Where(p => p.IsDefined(typeof(AssociationAttribute)) && typeof(IEntitySet).IsAssignableFrom(p.PropertyType));
        }

        static IEnumerable<PropertyInfo> Parents(Type EntityType)
        {
            return EntityType.GetProperties().Where(p => p.GetCustomAttribute<AssociationAttribute>()?.IsForeignKey == true);
        }

        ITable TableOf(Type EntityType)
        {
            return Tables.First(t => t.EntityType == EntityType);
        }

        /// <summary>
        /// Joins the rows: a foreign key follows its EntityRef parent, or finds it when there is none, and
        /// each EntitySet holds the rows whose foreign key matches its owner's key.
        /// </summary>
        void Link()
        {
            foreach (var Table in Tables)
            {
                foreach (var Row in Table.Rows)
                {
                    foreach (var Parent in Parents(Table.EntityType))
                    {
                        var ForeignKey = Table.EntityType.GetProperty(Parent.GetCustomAttribute<AssociationAttribute>().ThisKey);
                        var ParentKey = Key(Parent.PropertyType);
                        var Entity = Parent.GetValue(Row);
                        if (Entity != null)
                            ForeignKey.SetValue(Row, ParentKey.GetValue(Entity));
                        else
                            Parent.SetValue(Row, TableOf(Parent.PropertyType).Rows.Cast<object>().FirstOrDefault(r => ParentKey.GetValue(r).Equals(ForeignKey.GetValue(Row))));
                    }

                    foreach (var Property in Sets(Table.EntityType))
                    {
                        var Set = (IEntitySet)Property.GetValue(Row);
                        var Child = TableOf(Set.EntityType);
                        var OtherKey = Set.EntityType.GetProperty(Property.GetCustomAttribute<AssociationAttribute>().OtherKey);
                        var Owner = Row;
                        Set.Bind(() => Child.Rows.Cast<object>().Where(r => OtherKey.GetValue(r).Equals(Key(Owner.GetType()).GetValue(Owner))));
                    }
                }
            }
        }

        #endregion

        #region File

        void Load()
        {
            XElement Root;
            using (var Stream = Storage.OpenFile(FileName, IO.FileMode.Open, IO.FileAccess.Read))
            {
                Root = XElement.Load(Stream);
            }

            SchemaVersion = (int)Root.Attribute("Version");
            foreach (var Table in Tables)
            {
                foreach (var Element in Root.Elements(Table.EntityType.Name))
                {
                    var Row = Activator.CreateInstance(Table.EntityType);
                    foreach (var Column in Columns(Table.EntityType))
                    {
                        var Value = (string)Element.Attribute(Column.Name);
                        if (Value != null)
                            Column.SetValue(Row, Column.PropertyType == typeof(DateTime) ? XmlConvert.ToDateTime(Value, XmlDateTimeSerializationMode.RoundtripKind) : Convert.ChangeType(Value, Column.PropertyType, CultureInfo.InvariantCulture));
                    }
                    Table.Rows.Add(Row);
                }
            }

            Link();
        }

        internal void Write()
        {
            var Root = new XElement("Database", new XAttribute("Version", SchemaVersion));
            foreach (var Table in Tables)
            {
                foreach (var Row in Table.Rows)
                    Root.Add(new XElement(Table.EntityType.Name, Columns(Table.EntityType).Where(c => c.GetValue(Row) != null).Select(c => new XAttribute(c.Name, c.GetValue(Row)))));
            }

            // Line breaks in a note are kept as character references, so they read back as written.
            using (var Stream = Storage.CreateFile(FileName))
            using (var Writer = XmlWriter.Create(Stream, new XmlWriterSettings() { NewLineHandling = NewLineHandling.Entitize }))
            {
                Root.WriteTo(Writer);
            }
        }

        #endregion
    }

    internal interface ITable
    {
        Type EntityType { get; }

        IList Rows { get; }

        IList Inserted { get; }

        IList Deleted { get; }
    }

    internal interface IEntitySet
    {
        Type EntityType { get; }

        IEnumerable<object> TakeAdded();

        void Bind(Func<IEnumerable> Source);
    }
}
