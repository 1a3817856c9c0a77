// Stand-in for the vendor framework's configuration (ga.config): the data layer's settings,
// read from the host's web.config (connection string "mes", appSetting "ConnectionType").
using System.Configuration;

namespace ga.config
{
    public static class ConfigFactory
    {
        public static readonly DalConfig DalConfig = new DalConfig();
    }

    public class DalConfig
    {
        public DalConfig()
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["mes"];
            ConnectionString = cs == null ? null : cs.ConnectionString;
            ConnectionType = ConfigurationManager.AppSettings["ConnectionType"] ?? "MySql";
        }

        /// <summary>The database kind; BasicSystem compares it with "ORACLE".</summary>
        public string ConnectionType { get; set; }

        /// <summary>The database the data layer connects to; the tests point it at their own.</summary>
        public string ConnectionString { get; set; }
    }
}
