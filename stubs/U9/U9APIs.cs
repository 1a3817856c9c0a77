// Stand-in for the U9 ERP server's client library (SZJuqent.XJL.U9APIs), which can't be had.
// Login accepts only the account in this stand-in's own settings (appSettings U9StandInOrgCode,
// U9StandInUserName, U9StandInPassWord); a completion report needs a login on the same thread and
// is kept in this process's own store, which the answer describes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;

namespace SZJuqent.XJL.U9APIs
{
    public static class Base_LoginAPI
    {
        [ThreadStatic]
        internal static string LoggedInUser;

        /// <summary>Answers "True" for the stand-in's account, "False" otherwise.</summary>
        public static string Do(string orgCode, string userCode, string password)
        {
            string org = ConfigurationManager.AppSettings["U9StandInOrgCode"];
            string user = ConfigurationManager.AppSettings["U9StandInUserName"];
            string pass = ConfigurationManager.AppSettings["U9StandInPassWord"];
            bool ok = !string.IsNullOrEmpty(user) && orgCode == org && userCode == user && password == pass;
            LoggedInUser = ok ? userCode : null;
            return ok ? "True" : "False";
        }
    }
}

namespace SZJuqent.XJL.U9APIs.MO
{
    public static class MO_CreateCompRptAPI
    {
        private static readonly List<DataRow> reports = new List<DataRow>();

        /// <summary>An empty completion-report table with the columns the caller fills.</summary>
        public static DataTable CreateCompRptTable()
        {
            DataTable table = new DataTable("MO_CreateCompRpt");
            table.Columns.Add("OrgID", typeof(long));
            table.Columns.Add("CompleteDocType", typeof(string));
            table.Columns.Add("MODocNo", typeof(string));
            table.Columns.Add("Direction", typeof(int));
            table.Columns.Add("CompleteQty", typeof(int));
            return table;
        }

        /// <summary>Records each row as a completion report and answers with their document numbers.</summary>
        public static string Do(DataSet data, bool submit)
        {
            if (Base_LoginAPI.LoggedInUser == null)
                throw new InvalidOperationException("U9: not logged in");
            StringBuilder answer = new StringBuilder();
            lock (reports)
            {
                foreach (DataRow row in data.Tables["MO_CreateCompRpt"].Rows)
                {
                    reports.Add(row);
                    string docNo = "CR" + reports.Count.ToString("D6");
                    answer.AppendFormat("{0}完工报告{1}：工单{2}，数量{3}，单据类型{4}，组织{5}；", answer.Length == 0 ? "" : " ",
                        docNo, row["MODocNo"], row["CompleteQty"], row["CompleteDocType"], row["OrgID"]);
                }
            }
            return answer.ToString();
        }
    }
}
