/*
 * Business-layer services for a manufacturing system. QualityManager saves and deletes OQC
 * inspection headers with their detail rows. When a detail row fails, it flags the related
 * execution details, package children and internal/SN code records, and it can post a completion
 * report and store the reply on the header. SdManager turns Filter values into date strings and
 * text parameters for DAL loaders. SiteDataManager inserts string arrays into F-numbered columns
 * and gathers per-station test rows for one barcode into a single table. U9Config reads its
 * settings into one shared instance, and U9Interface logs in with them before each completion
 * report.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    /// <summary>
    /// 品质模块
    /// </summary>
    public class QualityManager
    {
        /// <summary>
        /// 查询OQC检验单
        /// </summary>
        public QlCheckMainEx[] QlCheckMain_LoadAll(Filter filter, string loginid)
        {
            // The date starts as now, so a null filter or a filter without a "Date" value both
            // load the current day's headers.
            DateTime date = DateTime.Now;
            if (filter == null)
            {
                date = DateTime.Now;
            }
            else
            {
                if (filter.Get("Date") != null)
                {
                    // Convert.ToDateTime parses text with the current culture, so text that is not
                    // a date throws FormatException here.
                    date = Convert.ToDateTime(filter.Get("Date"));
                }
            }
            return new QlCheckMainEx().GetByDate(date);
        }

        /// <summary>
        /// 查询OQC检验单明细
        /// </summary>
        public QlCheckParEx[] QlCheckPar_LoadAll(QlCheckMainEx mainData, string loginid)
        {
            // The header's ID is formatted straight into the query. A null mainData throws before
            // any query runs.
            string strSql = string.Format("SELECT * FROM qlCheckPar WHERE MainID = {0}", mainData.ID);
            return new QlCheckParEx().LoadBySql(strSql);
        }

        /// <summary>
        /// 保存OQC检验单
        /// </summary>
        public QlCheckMainEx OQCSave(QlCheckMainEx checkMain, QlCheckParEx[] pars)
        {
            // A null header returns null, and the detail rows are left untouched.
            if (checkMain == null) return null;
            // A positive ID whose row still exists is saved as an edit. Anything else, including
            // ID 0 or an ID whose row is gone, is saved as an addition.
            if ((checkMain.ID > 0) && (checkMain.Exist()))
            {
                checkMain.Edited = true;
                checkMain.Save();
            }
            else
            {
                checkMain.Added = true;
                checkMain.Save();
            }
            // With no detail rows passed, only the header is saved, and the details already stored
            // for it stay as they are.
            if ((pars == null) || (pars.Length == 0)) return checkMain;
            //先删除
            string strSql = string.Format("DELETE qlCheckPar WHERE MainID = {0}", checkMain.ID);
            // All stored details of the header are deleted before the passed rows are inserted, so
            // the array replaces the stored set rather than merging with it.
            new ga.dal.DbOperationHelper().ExcuteNonQuery(strSql);
            for (int i = 0; i < pars.Length; i++)
            {
                // Each row takes the header ID as it stands after the save above. Every row is
                // saved as an addition, never an edit, because the old rows were just removed.
                pars[i].MainID = checkMain.ID;
                pars[i].Added = true;
                // CreateDate is stored as text in "yyyy-MM-dd HH:mm:ss" form on a 24-hour clock,
                // so 2:05:07 pm becomes "14:05:07".
                pars[i].CreateDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                pars[i].Save();
                //如果检验没通过，标识批次
                if (!pars[i].IsCheckOk)
                {
                    // Execution details found by the failed row's InternalCode get ExtendTwo set
                    // to "1". Passing rows never reset this.
                    OpPlanExecutDetailEx[] execDetails = new OpPlanExecutDetailEx().LoadByInternalCode_OQC(pars[i].InternalCode);
                    if (execDetails != null && execDetails.Length > 0)
                    {
                        for (int j = 0; j < execDetails.Length; j++)
                        {
                            execDetails[j].ExtendTwo = "1";
                            execDetails[j].Edited = true;
                            execDetails[j].Save();
                        }
                    }

                    // Package children matched by the failed row's SNCode are marked IsOQCBad and
                    // saved one by one.
                    OpPackageChildEx[] childs = new OpPackageChildEx().OpPackageChildEx_LoadBySNCode(pars[i].SNCode);
                    if (childs != null && childs.Length > 0)
                    {
                        for (int j = 0; j < childs.Length; j++)
                        {
                            childs[j].IsOQCBad = true;
                            childs[j].Edited = true;
                            childs[j].Save();
                        }
                    }
                    // The internal-code record is flagged through the DAL even when no execution
                    // details or package children were found.
                    new BaInternalAndSNCodeEx().BaInternalAndSNCodeEx_SetOQCBad(pars[i].InternalCode);
                }
            }

            // The caller's own header object is returned, with the state it has after the save.
            return checkMain;
        }

        /// <summary>
        /// 根据MainID删除OQC
        /// </summary>
        public void OQCDeleteByMainID(int mainID)
        {
            // Details are deleted before the header, so no detail rows are left pointing at a
            // removed header. An ID with no rows just deletes nothing.
            string strSql = string.Format("DELETE qlCheckPar WHERE MainID = {0}", mainID);
            new ga.dal.DbOperationHelper().ExcuteNonQuery(strSql);
            strSql = string.Format("DELETE qlCheckMain WHERE Id = {0}", mainID);
            new ga.dal.DbOperationHelper().ExcuteNonQuery(strSql);
        }

        /// <summary>
        /// The completion report is sent first. If login or the API call throws, the header is not
        /// changed. The reply text is returned whether or not a header was given.
        /// </summary>
        public string CreateCompleteRpt(QlCheckMainEx checkMain, string workorder, int quantity)
        {
            U9Interface u9api = new U9Interface();
            string erpReply = u9api.CreateCompleteRpt(workorder, quantity);
            if (checkMain != null)
            {
                // IsComit is set to true whatever text the reply contains.
                checkMain.IsComit = true;
                // Item1 keeps the ERP's returned text, so the header records what the ERP
                // answered. The header comes as the client loaded it, with no flag set.
                checkMain.Item1 = erpReply;
                checkMain.Edited = true;
                checkMain.Save();
            }
            return erpReply;
        }
   
    }

    /// <summary>
    /// 注塑模块
    /// </summary>
    public class SdManager
    {
        /// <summary>
        /// A null filter sends today's date for both bounds and empty codes. Only the date part is
        /// kept, so any time of day is dropped. A missing date key gives Convert.ToDateTime(null),
        /// which is DateTime.MinValue, so "0001-01-01" is sent.
        /// </summary>
        public System.Collections.Generic.List<ralmevik.mes.dal.QlBadRegisterEx> QlBadRegisterEx_Query(Filter filter, string loginid)
        {
            //为了精简代码，按照存储过程的输入参数，统一将filter的列表转到SQl部分
            DateTime StartDate; string sStartDate = "";
            DateTime EndDate; string sEndDate = "";
            string MaterialCode = "";
            string LotNumber = "";

            if (filter == null)
            {
                StartDate = DateTime.Now; EndDate = DateTime.Now;
            }
            else
            {
                StartDate = Convert.ToDateTime(filter.Get("StartDate"));
                EndDate = Convert.ToDateTime(filter.Get("EndDate"));
            }
            sStartDate = StartDate.ToString("yyyy-MM-dd");
            sEndDate = EndDate.ToString("yyyy-MM-dd");
            MaterialCode = filter == null ? "" : filter.Get("MaterialCode").DropNullAndEmpty();
            LotNumber = filter == null ? "" : filter.Get("LotNumber").DropNullAndEmpty();

            //也包含了json列表   
            QlBadRegisterEx[] badRegisters = new QlBadRegisterEx().QlBadRegisterEx_LoadUnion(sStartDate, sEndDate, MaterialCode, LotNumber);
            // A null result from the loader is passed on as null, and an empty array becomes an
            // empty list.
            if (badRegisters == null) return null;
            return badRegisters.ToList();
        }

        public System.Collections.Generic.List<ralmevik.mes.dal.QlFullBoardMainEx> QlFullBoardMainEx_Query(Filter filter, string loginid)
        {
            //为了精简代码，按照存储过程的输入参数，统一将filter的列表转到SQl部分
            DateTime StartDate; string sStartDate = "";
            DateTime EndDate; string sEndDate = "";
            string CardNo = "";//整机码
            string CustomNumber = "";//客户号
            string OrderNo = "";//生产订单
            string Yield = "";//状态
           
            if (filter == null)
            {
                StartDate = DateTime.Now; EndDate = DateTime.Now;
            }
            else
            {
                StartDate = Convert.ToDateTime(filter.Get("StartDate"));
                EndDate = Convert.ToDateTime(filter.Get("EndDate"));
            }
            sStartDate = StartDate.ToString("yyyy-MM-dd");
            sEndDate = EndDate.ToString("yyyy-MM-dd");
            CardNo = filter == null ? "" : filter.Get("CardNo").DropNullAndEmpty();
            CustomNumber = filter == null ? "" : filter.Get("CustomNumber").DropNullAndEmpty();
            OrderNo = filter == null ? "" : filter.Get("OrderNo").DropNullAndEmpty();
            // Yield is expected to be a ShowValue object. A value of any other type makes the
            // as-cast yield null, and reading showValue then throws.
            var ratevalue = filter == null ? null : filter.Get("Yield");
            if (ratevalue != null)
            {
                Yield = (ratevalue as ShowValue).showValue.DropNullAndEmpty();
            }

            //也包含了json列表   
            QlFullBoardMainEx[] fullBoardMains = new QlFullBoardMainEx().QlFullBoardMainEx_LoadUnion(sStartDate, sEndDate, CardNo, CustomNumber, OrderNo, Yield);
            if (fullBoardMains == null) return null;
            return fullBoardMains.ToList();
        }

        public QlFullBoardDetailEx[] QlFullBoardDetail_LoadAll(QlFullBoardMainEx fullBoardMain, string loginid)
        {
            // A null header returns null without querying.
            if (fullBoardMain == null) return null;

            return new QlFullBoardDetailEx().QlFullBoardDetailEx_LoadUnion(fullBoardMain.ID);
        }

        /// <summary>
        /// The header is saved with whatever Added or Edited flag the caller set. It is then found
        /// again by its four key fields to get the ID its details should use. If no match is found,
        /// the details are not saved.
        /// </summary>
        public void QlFullBoardDetailEx_SaveMoreToDB(QlFullBoardMainEx fullBoardMain, System.Collections.Generic.List<QlFullBoardDetailEx> fullBoardDetails)
        {
            fullBoardMain.Save();
            //检测是否已经存在，如果存在，根据表头信息查出ID，插入表身信息
            QlFullBoardMainEx main = new QlFullBoardMainEx();
            // The lookup object copies only RecordDate, FacNumber, LevelCode and CardNo, which are
            // the columns passed to Exist and Load.
            main.RecordDate = fullBoardMain.RecordDate.DropNull();
            main.FacNumber = fullBoardMain.FacNumber.DropNullAndEmpty();
            main.LevelCode = fullBoardMain.LevelCode.DropNullAndEmpty();
            main.CardNo = fullBoardMain.CardNo.DropNullAndEmpty();
            if (main.Exist("RecordDate", "FacNumber", "LevelCode", "CardNo"))
            {
                main.Load("RecordDate", "FacNumber", "LevelCode", "CardNo");
                foreach (var detail in fullBoardDetails)
                {
                    detail.MainID = main.ID;
                    detail.Added = true;
                    detail.Save();
                }
            }
        }

        /// <summary>
        /// Dates are handled as in the other queries. A null or empty result returns null here
        /// rather than an empty list.
        /// </summary>
        public System.Collections.Generic.List<BillMaterialInSotreEx> BillMaterialInSotreEx_LoadAll(Filter filter, string loginid)
        {
            DateTime MinDate, MaxDate;
            string StartDate = ""; string EndDate = ""; string BillNo = "";
            if (filter == null)
            {
                MinDate = DateTime.Now; MaxDate = DateTime.Now;
            }
            else
            {
                MinDate = Convert.ToDateTime(filter.Get("StartDate"));
                MaxDate = Convert.ToDateTime(filter.Get("EndDate"));
            }
            StartDate = MinDate.ToString("yyyy-MM-dd");
            EndDate = MaxDate.ToString("yyyy-MM-dd");
            BillNo = filter == null ? "" : filter.Get("BillNo").DropNullAndEmpty();

            BillMaterialInSotreEx[] data = new BillMaterialInSotreEx().GetInf(StartDate, EndDate
                        ,BillNo);
            if (data == null || data.Length < 1) return null;
            return data.ToList();
        }

        /// <summary>
        /// The prototype's BillMainID is the match value for LoadAll on that column. A null
        /// billMain throws.
        /// </summary>
        public BillMaterialInSotreDetailEx[] BillMaterialInSotreDetailEx_LoadAll(BillMaterialInSotreEx billMain, string loginid)
        {
            BillMaterialInSotreDetailEx item = new BillMaterialInSotreDetailEx();
            item.BillMainID = billMain.ID;
            return item.LoadAll("BillMainID");
        }

        public BillMaterialOutSotreDetialEx[] BillMaterialOutSotreDetialEx_LoadUnion(string billno, Boolean isOnlyOpen)
        {
            return new BillMaterialOutSotreDetialEx().BillMaterialOutSotreDetialEx_LoadUnion(billno, isOnlyOpen);
        }


    }

    /// <summary>
    /// Carries a filter value as text in showValue. SdManager reads it for the "Yield" key.
    /// </summary>
    public class ShowValue
    {
        public string showValue; 
    }
    public class SiteDataManager
    {
        

        //将特殊的数据入库
        public bool SaveSiteData(string table, string[] data)
        {
            // Values go into columns F1 to Fn by position. For example, table "t" with {"a","b'c"}
            // gives insert into [t] (F1,F2) values('a','b''c'). A null element becomes ''.
            string value = string.Empty,field=string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                value +="'"+ SqlQuote(data[i]) + "',";
                field += "F" + (i + 1).ToString() + ",";
            }
            // The trailing commas are cut here. An empty array makes Substring(0, -1) throw
            // ArgumentOutOfRangeException before any insert.
            value = value.Substring(0, value.Length - 1);
            field = field.Substring(0, field.Length - 1);
            string sql = string.Format("insert into {0} ({1}) values({2})", QuoteTableName(table),field,value);
            ga.dal.DbOperationHelper dbhelper = new ga.dal.DbOperationHelper();
            dbhelper.ExcuteNonQuery(sql);
            // Returns true whenever the insert call returns without throwing.
            return true;
        }

        //取得特殊的保存数据
        public System.Data.DataTable GetSiteData(string barcode)
        {
            // The result has F1 to F50 at column indexes 0 to 49 and sitename at index 50. Each
            // station adds a label row followed by its data rows.
            System.Data.DataTable result = new System.Data.DataTable();
            ga.dal.DbOperationHelper dbhelper = new ga.dal.DbOperationHelper();
            for (int i = 1; i < 51; i++)
            {
                result.Columns.Add("F" + i);
            }
            result.Columns.Add("sitename");

            // The arguments are the procedure code whose ShowField gives the labels, the display
            // name, the data table, and the column holding the barcode. The barcode column differs
            // by station, for example F3 here and F2 for the electrical test.
            AppendSiteRows(barcode, "WL002", result, "浮动量", "sdFuDongLiang","F3");

            AppendSiteRows(barcode, "WL003", result, "自动锁螺丝", "sdZiDongSuoNuoSi","F1");

            AppendSiteRows(barcode, "WL004", result, "电性能测试", "sdDianXingNengCeShi","F2");
           
            AppendSiteRows(barcode, "WL005", result, "气密测试", "sdQiMiCeShi","F1");

            AppendSiteRows(barcode, "WL006", result, "插拔力测试", "sdCaBaLiCeShi","F1");

            AppendSiteRows(barcode, "WL011", result, "电池端气密测试", "sdQiMiCeShiDCD","F1");

            AppendSiteRows(barcode, "WL009", result, "绝缘耐压测试", "sdJueYuanNaiYaCeShi","F1");

            AppendSiteRows(barcode, "XNYL202", result, "Atlas", "sdAtlas", "F1");

            // Manual inspection has no procedure code, so it adds data rows without a label row.
            AppendSiteRows_SGZJ(barcode, result, "手工质检", "sdSGZJ",  "F1");

            return result;
        }


        /// <summary>
        /// Only the first boProcedureDetail row is read, and no matching row makes Rows[0] throw.
        /// Labels fill cells by position, so "A,B" puts A in F1 and B in F2. A 51st label lands in
        /// sitename and is then overwritten, and a 52nd throws.
        /// </summary>
        private void AppendSiteRows(string barcode,string procedurecode,System.Data.DataTable dtResult,string sitename,string tablename,string barcodeField)
        {
            ga.dal.DbOperationHelper dbhelper = new ga.dal.DbOperationHelper();
            string sql = "select ShowField from boProcedureDetail  where Code='"+SqlQuote(procedurecode)+"'";
            System.Data.DataTable dtShowField = dbhelper.ExecuteDataTableQuery(sql);
            string strshowfield = dtShowField.Rows[0]["ShowField"].ToString();
            string[] labels = strshowfield.Split(',');
            System.Data.DataRow labelRow = dtResult.NewRow();
            for (int i = 0; i < labels.Length; i++)
            {
                labelRow[i] = labels[i];
            }
            labelRow["sitename"] = sitename;
            string dataSql = "select * from " + tablename + " where "+barcodeField+"='" + SqlQuote(barcode) + "'";
            System.Data.DataTable dt = dbhelper.ExecuteDataTableQuery(dataSql);
            // The label row is added only when the station has data, so stations with no rows for
            // the barcode leave nothing behind.
            if (dt.Rows.Count > 0)
            {
                dtResult.Rows.Add(labelRow);
                // Merge on tables without a primary key appends rows and matches columns by name.
                // Dropping the first column keeps it out of the result, and data columns named F1
                // to F50 land in those columns. The data rows keep an empty sitename.
                dt.Columns.RemoveAt(0);
                dt.Columns.Add("sitename");
                dtResult.Merge(dt);
            }
        }

        private void AppendSiteRows_SGZJ(string barcode, System.Data.DataTable dtResult, string sitename, string tablename, string barcodeField)
        {
            ga.dal.DbOperationHelper dbhelper = new ga.dal.DbOperationHelper();
            string sql = "select * from " + tablename + " where " + barcodeField + "='" + SqlQuote(barcode) + "'";
            System.Data.DataTable dt = dbhelper.ExecuteDataTableQuery(sql);
            if (dt.Rows.Count > 0)
            {
                dt.Columns.RemoveAt(0);
                dt.Columns.Add("sitename");
                // Only the first data row carries the station name.
                dt.Rows[0]["sitename"] = sitename;
                dtResult.Merge(dt);
            }
        }

        /// <summary>
        /// Doubles each single quote so the text fits inside a quoted SQL literal. Null stays null.
        /// </summary>
        private static string SqlQuote(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Brackets each dot-separated part and doubles any closing bracket, so "dbo.my]t" becomes
        /// "[dbo].[my]]t]". Blank or whitespace-only names throw ArgumentException.
        /// </summary>
        private static string QuoteTableName(string table)
        {
            if (string.IsNullOrWhiteSpace(table))
                throw new ArgumentException("table");
            string[] parts = table.Trim().Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "[" + parts[i].Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }
    }

    /// <summary>
    /// One shared instance is built from appSettings when the type is initialized. Missing or empty
    /// keys leave null or 0. A non-numeric U9OrgID makes Convert.ToInt64 throw during type
    /// initialization, so reading Instance fails.
    /// </summary>
    public class U9Config
    {
        private string _U9OrgCode;
        private string _U9UserName;
        private string _U9PassWord;
        private long _U9OrgID;
        public string _U9CompleteRptType;
        // 构造函数
        private U9Config()
        {
            // All values except U9OrgID and U9CompleteRptType are trimmed.
            string setting = System.Configuration.ConfigurationManager.AppSettings["U9OrgCode"];
            if (!setting.IsEmptyOrNull()) _U9OrgCode = setting.Trim();
            setting = System.Configuration.ConfigurationManager.AppSettings["U9UserName"];
            if (!setting.IsEmptyOrNull()) _U9UserName = setting.Trim();
            setting = System.Configuration.ConfigurationManager.AppSettings["U9PassWord"];
            if (!setting.IsEmptyOrNull()) _U9PassWord = setting.Trim();
            setting = System.Configuration.ConfigurationManager.AppSettings["U9OrgID"];
            if (!setting.IsEmptyOrNull()) _U9OrgID = Convert.ToInt64(setting);

            setting = System.Configuration.ConfigurationManager.AppSettings["U9CompleteRptType"];
            if (!setting.IsEmptyOrNull()) _U9CompleteRptType = Convert.ToString(setting);
        }

        // 获取实例
        public static readonly U9Config Instance = new U9Config();

        /// <summary>
        /// These setters change the shared instance, so a new value is seen by every later login
        /// and report.
        /// </summary>
        public string U9OrgCode
        {
            get { return _U9OrgCode; }
            set { _U9OrgCode = value; }
        }

        public string U9UserName
        {
            get { return _U9UserName; }
            set { _U9UserName = value; }
        }

        public string U9PassWord
        {
            get { return _U9PassWord; }
            set { _U9PassWord = value; }
        }

        public long U9OrgID
        {
            get { return _U9OrgID; }
            set { _U9OrgID = value; }
        }

        public string U9CompleteRptType
        {
            get { return _U9CompleteRptType; }
            set { _U9CompleteRptType = value; }
        }
    }

    public class U9Interface
    {
   

        #region "U9工单下载-产量上报（完工报告）"//MO

        /// <summary>
        /// Builds one row in the table the API supplies: the organization ID, the document type
        /// from config, the order number, Direction 0 and the quantity. Login runs only after the
        /// table is built. Its failure message includes the org and user codes but not the
        /// password.
        /// </summary>
        public string CreateCompleteRpt(string MoDocNo,int quantity)
        {
            U9Config cfg = U9Config.Instance;
            System.Data.DataTable tableMO_CreateCompRpt = SZJuqent.XJL.U9APIs.MO.MO_CreateCompRptAPI.CreateCompRptTable();
            //赋值
            DataRow RowMO_CreateCompRpt = tableMO_CreateCompRpt.NewRow();
            RowMO_CreateCompRpt["OrgID"] = cfg.U9OrgID;
            RowMO_CreateCompRpt["CompleteDocType"] = cfg.U9CompleteRptType;
            RowMO_CreateCompRpt["MODocNo"] = MoDocNo;
            RowMO_CreateCompRpt["Direction"] = 0;
            RowMO_CreateCompRpt["CompleteQty"] = quantity;
            tableMO_CreateCompRpt.Rows.Add(RowMO_CreateCompRpt);

            DataSet dataSetAll = new DataSet();
            dataSetAll.Tables.Add(tableMO_CreateCompRpt);
            if (!Login())
                throw new System.Exception("完工报告：登录U9（Org=" + cfg.U9OrgCode + ",UserCode=" + cfg.U9UserName + "）失败！");
            // The API's string result is returned unchanged to the caller.
            return SZJuqent.XJL.U9APIs.MO.MO_CreateCompRptAPI.Do(dataSetAll, true);

        }



    

        #endregion

        /// <summary>
        /// Logs in anew on every call. Convert.ToBoolean accepts "True" or "False" in any case,
        /// returns false for null, and throws FormatException for any other text.
        /// </summary>
        public bool Login()
        {
            U9Config cfg = U9Config.Instance;
            string result = SZJuqent.XJL.U9APIs.Base_LoginAPI.Do(cfg.U9OrgCode, cfg.U9UserName, cfg.U9PassWord);
            return Convert.ToBoolean(result);
        }



    }
}
