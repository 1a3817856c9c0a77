// Stand-in for the vendor framework's data access (ga.dal) over MariaDB through MySqlConnector,
// standing in for the SQL Server the project's SQL was written for.
//
// Each connection runs in MariaDB's sql_mode MSSQL ([bracket] names, "quoted" names, || joins
// strings) with NO_BACKSLASH_ESCAPES (a backslash in a '...' literal is plain text, as in
// SQL Server). Three T-SQL forms that MariaDB lacks are rewritten before a statement runs:
//   DELETE t WHERE ...                    ->  DELETE FROM t WHERE ...
//   UPDATE t SET ... FROM t WHERE ...     ->  UPDATE t SET ... WHERE ...
//   'a' + x  (+ beside a string literal)  ->  'a' || x
// Everything else runs as written.
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace ga.dal
{
    public class DbOperationHelper
    {
        private static readonly Regex DeleteWithoutFrom = new Regex(@"^(\s*DELETE)\s+(?!FROM\b)([\w\[\]\.]+)\s+WHERE\b", RegexOptions.IgnoreCase);
        private static readonly Regex UpdateFromSelf = new Regex(@"^(\s*UPDATE\s+([\w\[\]\.]+)\s+SET\s+.*?)\s+FROM\s+\2\s+(WHERE\b)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public DataTable ExecuteDataTableQuery(string sql)
        {
            return Query(sql, new object[0]);
        }

        public int ExcuteNonQuery(string sql)
        {
            return Execute(sql, new object[0]);
        }

        internal static DataTable Query(string sql, object[] args)
        {
            // Filled as a data adapter fills (columns only), not with DataTable.Load, which also
            // takes the key from the reader: callers remove and merge columns of the table.
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, args))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
            {
                DataTable table = new DataTable("Table");
                adapter.Fill(table);
                return table;
            }
        }

        internal static object Scalar(string sql, object[] args)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }

        internal static int Execute(string sql, object[] args)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs an INSERT and answers the key it generated.</summary>
        internal static int Insert(string sql, object[] args)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, args))
            {
                cmd.ExecuteNonQuery();
                return (int)cmd.LastInsertedId;
            }
        }

        private static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ga.config.ConfigFactory.DalConfig.ConnectionString);
            conn.Open();
            using (MySqlCommand mode = new MySqlCommand("SET SESSION sql_mode = 'MSSQL,NO_BACKSLASH_ESCAPES'", conn))
            {
                mode.ExecuteNonQuery();
            }
            return conn;
        }

        /// <summary>Values are bound as @p0, @p1, ... in the order given.</summary>
        private static MySqlCommand Command(MySqlConnection conn, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(Rewrite(sql), conn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        internal static string Rewrite(string sql)
        {
            sql = DeleteWithoutFrom.Replace(sql, "$1 FROM $2 WHERE");
            sql = UpdateFromSelf.Replace(sql, "$1 $3");
            return JoinStrings(sql);
        }

        /// <summary>Turns a + that stands beside a '...' literal into ||, leaving literals alone.</summary>
        private static string JoinStrings(string sql)
        {
            StringBuilder sb = new StringBuilder(sql.Length);
            bool inLiteral = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    inLiteral = !inLiteral;
                }
                else if (c == '+' && !inLiteral && (NextNonSpace(sql, i, -1) == '\'' || NextNonSpace(sql, i, 1) == '\''))
                {
                    sb.Append("||");
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static char NextNonSpace(string s, int from, int step)
        {
            for (int i = from + step; i >= 0 && i < s.Length; i += step)
            {
                if (!char.IsWhiteSpace(s[i])) return s[i];
            }
            return '\0';
        }
    }
}
