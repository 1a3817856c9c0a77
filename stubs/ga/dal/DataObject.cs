// Stand-in for the vendor framework's ORM base (ga.dal), writing side: Save() acts on the
// Added / Edited / Deleted flags (Deleted first), fills the generated ID after an insert, and
// clears the flags; with no flag set it does nothing. It writes the properties that are columns
// of the table; the others (join aliases, report figures) are only read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ga.dal
{
    [Serializable]
    public class DataObject<T> : ReadOnlyDataObject<T> where T : DataObject<T>, new()
    {
        private static PropertyInfo[] stored;

        public bool Added { get; set; }

        public bool Edited { get; set; }

        public bool Deleted { get; set; }

        public void MarkAdded()
        {
            Added = true;
        }

        public void MarkEdited()
        {
            Edited = true;
        }

        public void MarkDeleted()
        {
            Deleted = true;
        }

        public void Save()
        {
            if (Deleted)
            {
                Execute("DELETE FROM " + TableName + " WHERE ID = @p0", ID);
            }
            else if (Added)
            {
                PropertyInfo[] cols = Stored();
                ID = DbOperationHelper.Insert("INSERT INTO " + TableName + " (" + string.Join(", ", cols.Select(Quoted))
                    + ") VALUES (" + string.Join(", ", cols.Select((p, i) => "@p" + i)) + ")", Values(cols));
            }
            else if (Edited)
            {
                Update(Stored().Select(p => p.Name).ToArray());
            }
            Added = Edited = Deleted = false;
        }

        /// <summary>Writes only the named columns of this object's row; with none, nothing runs.</summary>
        public void Update(params string[] columns)
        {
            PropertyInfo[] cols = columns.Select(Column).ToArray();
            if (cols.Length == 0) return;
            List<object> args = new List<object>(Values(cols));
            args.Add(ID);
            Execute("UPDATE " + TableName + " SET " + string.Join(", ", cols.Select((p, i) => Quoted(p) + " = @p" + i))
                + " WHERE ID = @p" + cols.Length, args.ToArray());
        }

        /// <summary>The properties, less ID, that the table has a column for.</summary>
        private static PropertyInfo[] Stored()
        {
            if (stored == null)
            {
                HashSet<string> names = new HashSet<string>(
                    DbOperationHelper.Query("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0",
                        new object[] { TableName.ToLowerInvariant() }).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]),
                    StringComparer.OrdinalIgnoreCase);
                stored = Columns.Where(p => p.Name != "ID" && names.Contains(p.Name)).ToArray();
            }
            return stored;
        }

        private object[] Values(PropertyInfo[] cols)
        {
            return cols.Select(p => p.GetValue(this, null)).ToArray();
        }
    }
}
