// Stand-in for the vendor framework's ORM base (ga.dal), reading side. An entity XxxEx maps to
// the table Xxx (the type name less its "Ex"); its columns are the entity's public read/write
// properties of simple types, matched by name; ID is the auto-increment key. Rows come back as
// arrays, empty when nothing matches. Column names given as text must be properties of the entity.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ga.dal
{
    [Serializable]
    public class ReadOnlyDataObject<T> where T : ReadOnlyDataObject<T>, new()
    {
        private static readonly string[] Operators = { "=", "<>", "<", ">", "<=", ">=", "LIKE" };

        protected static readonly string TableName = typeof(T).Name.EndsWith("Ex") ? typeof(T).Name.Substring(0, typeof(T).Name.Length - 2) : typeof(T).Name;

        /// <summary>The mapped columns, ID first.</summary>
        protected static readonly PropertyInfo[] Columns = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)
                && !(p.DeclaringType.IsGenericType && p.DeclaringType.GetGenericTypeDefinition() == typeof(DataObject<>)))
            .OrderBy(p => p.Name == "ID" ? 0 : 1)
            .ToArray();

        private static readonly Dictionary<string, PropertyInfo> ColumnsByName = Columns.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>A column's name as SQL takes it, quoted, since some (Procedure) are reserved words.</summary>
        protected static string Quoted(PropertyInfo column)
        {
            return "`" + column.Name + "`";
        }

        public int ID { get; set; }

        public bool Exist()
        {
            return Exist("ID");
        }

        public bool Exist(string column)
        {
            return Exist(new[] { column });
        }

        public bool Exist(params string[] columns)
        {
            return Count(columns) > 0;
        }

        public void Load()
        {
            Load("ID");
        }

        public void Load(string column)
        {
            Load(new[] { column });
        }

        /// <summary>Fills this object from the first matching row; with none it stays as it is.</summary>
        public void Load(params string[] columns)
        {
            List<object> args = new List<object>();
            DataTable table = DbOperationHelper.Query("SELECT * FROM " + TableName + Where(columns, args) + " ORDER BY ID", args.ToArray());
            if (table.Rows.Count > 0) Fill(this, table.Rows[0]);
        }

        public T[] LoadAll()
        {
            return LoadAll(new string[0]);
        }

        public T[] LoadAll(params string[] columns)
        {
            List<object> args = new List<object>();
            return Query("SELECT * FROM " + TableName + Where(columns, args) + " ORDER BY ID", args.ToArray());
        }

        /// <summary>Runs any statement; a query's columns fill the properties of the same names.</summary>
        public T[] LoadBySql(string sql)
        {
            return Query(sql);
        }

        public int Count(params string[] columns)
        {
            List<object> args = new List<object>();
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + TableName + Where(columns, args), args.ToArray()));
        }

        /// <summary>Page curPage (from 1) of rowsPerPage rows that meet every condition.</summary>
        public T[] LoadByDescribe(int curPage, int rowsPerPage, SqlDescribe[] describes)
        {
            List<object> args = new List<object>();
            return Query("SELECT * FROM " + TableName + Where(describes, args) + " ORDER BY ID" + Page(curPage, rowsPerPage), args.ToArray());
        }

        public int CountByDescribe(SqlDescribe[] describes)
        {
            List<object> args = new List<object>();
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + TableName + Where(describes, args), args.ToArray()));
        }

        /// <summary>
        /// The paging procedure procName ("pr" + type name): fieldValue holds, column by column in
        /// the entity's order (ID first), a predicate such as "&lt;2005-12-30", " like '1%'",
        /// "Is null" or " = '1'"; empty ones are skipped.
        /// </summary>
        public T[] LoadByStoredProcedure(string procName, int curPage, int rowsPerPage, string[] fieldValue)
        {
            return Query("SELECT * FROM " + TableName + Where(fieldValue) + " ORDER BY ID" + Page(curPage, rowsPerPage));
        }

        public int CountByStoredProcedure(string procName, string[] fieldValue)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + TableName + Where(fieldValue)));
        }

        /// <summary>Runs sql with its values bound as @p0, @p1, ... and maps the rows.</summary>
        protected T[] Query(string sql, params object[] args)
        {
            DataTable table = DbOperationHelper.Query(sql, args);
            T[] rows = new T[table.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new T();
                Fill(rows[i], table.Rows[i]);
            }
            return rows;
        }

        /// <summary>Runs sql with its values bound as @p0, @p1, ... and answers the rows as a table.</summary>
        protected DataTable Table(string sql, params object[] args)
        {
            return DbOperationHelper.Query(sql, args);
        }

        protected object Scalar(string sql, params object[] args)
        {
            return DbOperationHelper.Scalar(sql, args);
        }

        protected int Execute(string sql, params object[] args)
        {
            return DbOperationHelper.Execute(sql, args);
        }

        protected static PropertyInfo Column(string name)
        {
            PropertyInfo p;
            if (name == null || !ColumnsByName.TryGetValue(name, out p))
                throw new ArgumentException("No column " + name + " in " + typeof(T).Name);
            return p;
        }

        private string Where(string[] columns, List<object> args)
        {
            if (columns.Length == 0) return "";
            StringBuilder sb = new StringBuilder();
            foreach (string name in columns)
            {
                PropertyInfo p = Column(name);
                sb.Append(sb.Length == 0 ? " WHERE " : " AND ").Append(Quoted(p)).Append(" <=> @p").Append(args.Count);
                args.Add(p.GetValue(this, null));
            }
            return sb.ToString();
        }

        private static string Where(SqlDescribe[] describes, List<object> args)
        {
            if (describes == null || describes.Length == 0) return "";
            StringBuilder sb = new StringBuilder();
            foreach (SqlDescribe d in describes)
            {
                string op = (d.Operator ?? "=").Trim().ToUpperInvariant();
                if (Array.IndexOf(Operators, op) < 0) throw new ArgumentException("Unknown operator " + d.Operator);
                sb.Append(sb.Length == 0 ? " WHERE " : " AND ").Append(Quoted(Column(d.Column))).Append(' ').Append(op).Append(" @p").Append(args.Count);
                args.Add(d.Value);
            }
            return sb.ToString();
        }

        private static string Where(string[] fieldValue)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; fieldValue != null && i < fieldValue.Length && i < Columns.Length; i++)
            {
                if (string.IsNullOrEmpty(fieldValue[i]) || fieldValue[i].Trim().Length == 0) continue;
                sb.Append(sb.Length == 0 ? " WHERE " : " AND ").Append(Quoted(Columns[i])).Append(' ').Append(fieldValue[i]);
            }
            return sb.ToString();
        }

        private static string Page(int curPage, int rowsPerPage)
        {
            return " LIMIT " + Math.Max(0, rowsPerPage) + " OFFSET " + Math.Max(0, (curPage - 1) * rowsPerPage);
        }

        private static void Fill(object target, DataRow row)
        {
            foreach (DataColumn c in row.Table.Columns)
            {
                PropertyInfo p;
                if (!ColumnsByName.TryGetValue(c.ColumnName, out p)) continue;
                object v = row[c];
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (v == DBNull.Value)
                    p.SetValue(target, p.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.PropertyType) == null ? Activator.CreateInstance(type) : null, null);
                else if (type == typeof(string) && v is DateTime)
                    p.SetValue(target, ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss"), null);
                else
                    p.SetValue(target, type.IsInstanceOfType(v) ? v : Convert.ChangeType(v, type), null);
            }
        }

        private static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
        }
    }
}
