/*
 * Rebuilds a test MySQL database and points the data layer at it for the test run. The constructor
 * reads the "mes" connection string from web.config and removes its Database= part to get a server
 * connection. It drops and recreates the target database, runs the schema script on it, and then
 * stores a connection string naming that database. FindRoot finds the repository by walking up
 * from the test binaries. DatabaseCollection makes xUnit share one fixture across its collection.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using MySqlConnector;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>
    /// Creates the database mes_test (or the one MES_TEST_DB names) from src/db/schema.sql on the
    /// server that src/web/web.config names, and points the data layer at it.
    /// </summary>
    public class DatabaseFixture
    {
        public static readonly string Root = FindRoot();

        public DatabaseFixture()
        {
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(Root, "src", "web", "web.config"));
            string cs = config.SelectSingleNode("//connectionStrings/add[@name='mes']/@connectionString").Value;
            // For example, "Server=h;Database=mes;Uid=u;" becomes "Server=h;Uid=u;", which
            // connects to the server with no default database.
            string server = Regex.Replace(cs, @"Database=\w+;", "");
            string database = Environment.GetEnvironmentVariable("MES_TEST_DB") ?? "mes_test";
            using (MySqlConnection conn = new MySqlConnection(server))
            {
                conn.Open();
                // USE selects the new database on this open connection, so the schema script in
                // the next step creates its tables there.
                Run(conn, "DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database + "; USE " + database + ";");
                Run(conn, File.ReadAllText(Path.Combine(Root, "src", "db", "schema.sql")));
            }
            ga.config.ConfigFactory.DalConfig.ConnectionString = server + ";Database=" + database;
        }

        private static void Run(MySqlConnection conn, string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The loop stops at the first ancestor folder that contains the solution file.
            while (!File.Exists(Path.Combine(dir, "ralmevik.mes.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }
    }

    /// <summary>
    /// xUnit builds one DatabaseFixture for every test class placed in the "db" collection, and it
    /// runs those classes one after another.
    /// </summary>
    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
