/*
 * Builds date-bounded queries over bad-acquisition records, moves a barcode to another work order,
 * and issues serial numbers for internal barcodes. Serial issuance follows this path: internal
 * code, then execution record, then plan detail, then the per-material SN rule. It then picks one
 * of four generators by material code. Each generator asks the data layer for the serial stored
 * under its prefix and adds one to that serial's counter. Letter helpers turn the current year,
 * month and half-month into prefix characters, and the new mapping is saved inside a process-wide
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        /// <summary>
        /// 批量查询不良采集记录
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<QlBadAcquisitionEx> QlBadAcquisition_LoadAll(Filter filter, string loginid)
        {
            // With no filter the range is the current day; otherwise StartDate and EndDate come
            // from the filter, and only their date part is kept below.
            DateTime startDate;
            string strStartDate = "";
            DateTime endDate;
            string strEndDate = "";
            if (filter == null)
            {
                startDate = System.DateTime.Now;
                endDate = System.DateTime.Now;
            }
            else
            {
                startDate = Convert.ToDateTime(filter.Get("StartDate"));
                endDate = Convert.ToDateTime(filter.Get("EndDate"));
            }

            // The bounds are widened to whole days: one day gives 'yyyy-MM-dd 00:00:00' to
            // 'yyyy-MM-dd 23:59:59', so every record of that day falls inside the range.
            strStartDate = startDate.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = endDate.ToString("yyyy-MM-dd 23:59:59"); 

            QlBadAcquisitionEx[] badAcquisitions=new QlBadAcquisitionEx().LoadByDate(strStartDate,strEndDate);
            // A null result from the data layer is passed on as null rather than as an empty list,
            // so callers must check for it.
            if (badAcquisitions == null)
                return null;
            return badAcquisitions.ToList();
        }

        /// <summary>
        /// Same date handling as QlBadAcquisition_LoadAll; only the data-layer query differs
        /// (LoadByDateForHH).
        /// </summary>
        public List<QlBadAcquisitionEx> QlBadAcquisitionHH_LoadAll(Filter filter, string loginid)
        {
            DateTime startDate;
            string strStartDate = "";
            DateTime endDate;
            string strEndDate = "";
            if (filter == null)
            {
                startDate = System.DateTime.Now;
                endDate = System.DateTime.Now;
            }
            else
            {
                startDate = Convert.ToDateTime(filter.Get("StartDate"));
                endDate = Convert.ToDateTime(filter.Get("EndDate"));
            }

            strStartDate = startDate.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = endDate.ToString("yyyy-MM-dd 23:59:59"); 

            QlBadAcquisitionEx[] badAcquisitions=new QlBadAcquisitionEx().LoadByDateForHH(strStartDate,strEndDate);
            if (badAcquisitions == null)
                return null;
            return badAcquisitions.ToList();
        }
        /// <summary>
        /// 批量查询维修品不良工序
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>

        public List<QlBadAcquisitionEx> QlBadAcquisition_LoadAllRepair(Filter filter, string loginid)
        {
            DateTime startDate;
            string strStartDate = "";
            DateTime endDate;
            string strEndDate = "";
            // Stays empty when no filter is given, and is then passed to the query as it is.
            string strInternalCode = "";//条码
            if (filter == null)
            {
                startDate = System.DateTime.Now;
                endDate = System.DateTime.Now;
            }
            else
            {
                startDate = Convert.ToDateTime(filter.Get("StartDate"));
                endDate = Convert.ToDateTime(filter.Get("EndDate"));
                // The filter must hold an InternalCode value, since ToString is called on it
                // directly.
                strInternalCode = filter.Get("InternalCode").ToString();
         
            }

            strStartDate = startDate.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = endDate.ToString("yyyy-MM-dd 23:59:59"); 

            BaAssemblyLineEx assemblyLine = null;
            // Stays empty when no AssembleLine value is present, and that empty name is what
            // reaches the query.
            string lineName = "";
           
            // A line filter is used only when the value is a BaAssemblyLineEx. Any other non-null
            // type makes the as-cast return null, and assemblyLine.Name then throws.
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                assemblyLine = lineValue as BaAssemblyLineEx;
                lineName = assemblyLine.Name.DropNullAndEmpty();
            }
           
           

            // Date range, barcode and line name together select the repair records.
            QlBadAcquisitionEx[] badAcquisitions = new QlBadAcquisitionEx().LoadByDateIsRepair(strStartDate, strEndDate, strInternalCode, lineName);
            if (badAcquisitions == null)
                return null;
            return badAcquisitions.ToList();
        }

        /// <summary>
        /// Re-points every execution record that has the given internal barcode at the plan detail
        /// of the given work order. The work order must exist, or an exception is thrown before
        /// anything is written.
        /// </summary>
        public void BarcodeChangeWO(string WorOrder, string InternalCode)
        {
            PlAssemblyPlanDetailEx planDetail = new PlAssemblyPlanDetailEx();
            planDetail.WorOrder = WorOrder;
            if (!planDetail.Exist("WorOrder"))
                throw new Exception("工单不存在，请重新输入！");
            else
            {
                planDetail.Load("WorOrder");
                // Single quotes in the barcode are doubled so the value stays inside the SQL
                // string literal, and a null barcode becomes an empty literal. The plan detail ID
                // is a number and goes in unquoted.
                string mySql = " update opPlanExecutMain set opPlanExecutMain.AssemblyPlanDetailID=" + planDetail.ID + " from opPlanExecutMain where opPlanExecutMain.InternalCode='" + (InternalCode ?? "").Replace("'", "''") + "'";
                OpPlanExecutMainEx executMain = new OpPlanExecutMainEx();
                try
                {
                    executMain.LoadBySql(mySql);
                }
                catch (Exception)
                {
                    // The bare throw rethrows the exception with its original stack trace kept.
                    throw;
                }
            }
        }
        /// <summary>
        /// Static, so all OperationManager instances in the process share one lock around serial
        /// issuance.
        /// </summary>
        private static readonly object SerialLock = new object();

        /// <summary>
        /// Returns the serial for an internal barcode, creating and saving one on first use. A
        /// later call with the same barcode returns the stored serial and leaves the counters
        /// untouched.
        /// </summary>
        public string CreateSNCodeByInternalCode(string internalCode, int loginID)
        {
            string result = "";
            string mdate = "";
            BaInternalAndSNCodeEx existingSn = new BaInternalAndSNCodeEx();
            existingSn.InternalCode = internalCode;
            if (existingSn.Exist("InternalCode"))
            {
                existingSn.Load("InternalCode");
                return existingSn.SNCode;
            }

            BaSnRuleEx snRule = new BaSnRuleEx();
            string materialCode = "";
            OpPlanExecutMainEx executMain = new OpPlanExecutMainEx();
            executMain.InternalCode = internalCode;
            if (executMain.Exist("InternalCode"))
            {
                executMain.Load("InternalCode");
                PlAssemblyPlanDetailEx planDetail = new PlAssemblyPlanDetailEx();
                planDetail.ID = executMain.AssemblyPlanDetailID;
                if (planDetail.Exist("ID"))
                {
                    planDetail.Load("ID");
                    BaSnRuleEx materialRule = new BaSnRuleEx();
                    materialRule.MaterialID = planDetail.MaterialID;
                    // The material code read here decides below which generator builds the serial.
                    materialCode = planDetail.MaterialCode.DropNullAndEmpty();
                    if (materialRule.Exist("MaterialID"))
                    {
                        materialRule.Load("MaterialID");
                        snRule = materialRule;
                    }
                    // mdate is set only on this path. The generators ignore its value and read the
                    // current date themselves, so here it only marks that a plan detail was found.
                    mdate = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
            string idCode1 = "";

            // snRule starts as a fresh object and is only replaced when a rule exists, so it is never
            // null here. A material with no rule therefore reaches the generators with empty rule
            // fields.
            if (snRule == null)
                return "";
            // An empty mdate means the barcode had no execution record or no plan detail, so no
            // serial is made and nothing is saved.
            if (mdate.DropNullAndEmpty()=="" || mdate.Trim()=="")
                return "";
            idCode1 = "";
            lock (SerialLock)
            {
                // The listed material codes get dedicated generators; every other material uses
                // the rule-based CreateSNCode.
                if (materialCode == "VZ-80-U" || materialCode == "VZ-80-V" || materialCode == "VZ-88-U" || materialCode == "VZ-88-V" || materialCode == "VZ-9")
                {
                    result = CreateSNCodeForNew(snRule, mdate);
                }
                else if (materialCode == "VD005")
                {
                    result = CreateSn();
                }
                else if (materialCode == "UH35" || materialCode == "UH35-2" || materialCode == "UH35-3" || materialCode == "UH35-4")
                {
                    result = CreateSnFor2017();
                }
                else
                {
                    result = CreateSNCode(snRule, mdate);
                }

                // The saved row links barcode and serial; later calls find it by InternalCode and
                // return early.
                BaInternalAndSNCodeEx snRecord = new BaInternalAndSNCodeEx();
                snRecord.InternalCode = internalCode;
                snRecord.SNCode = result;
                snRecord.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                snRecord.CreateUserID = loginID;
                #region 新加
                // IsCreateID adds an ID code derived from the barcode. For VD005 it is stored in
                // hexadecimal as IDCode1, so "255" becomes "FF". Otherwise a 9-character ID is
                // split into groups, so "123456789" becomes "123 456 789"; other lengths leave
                // IDCode1 empty.
                if (snRule.IsCreateID)
                {
                    string strIdCode = GetCode(internalCode);
                    snRecord.IDCode = strIdCode;
                    if (materialCode == "VD005")
                    {
                        idCode1 = Convert10To16(strIdCode);
                    }
                    else if (strIdCode.Trim().Length == 9)
                    {
                        idCode1 = strIdCode.Trim().Substring(0, 3) + " " + strIdCode.Trim().Substring(3, 3) + " " + strIdCode.Trim().Substring(6, 3);
                    }
                    snRecord.IDCode1 = idCode1;
                }
                #endregion 
                // The serial is read as the current maximum and then saved here as a new row, under
                // one lock, so two calls can't take the same serial.
                snRecord.Added = true;
                snRecord.Save();
            }
            return result;
        }


        /// <summary>
        /// 2017每日 按当天日期生成条码9位后7位。唯一性
        /// </summary>
        /// <returns></returns>
        public string CreateSnFor2017()
        {
            // The prefix is the second digit of the two-digit year followed by "3", so a yy of 24
            // gives "43". The serial is this 2-character prefix plus a 7-digit counter, 9
            // characters in all.
            string dt = DateTime.Now.ToString("yyMMdd");
            string snCode = dt.Substring(1, 1) + "3";
            string currentNo = "";
            string currSnCode = "";
            BaInternalAndSNCodeEx[] maxSnRecords = new BaInternalAndSNCodeEx().GetMaxSnByCode(snCode);
            // No prior serial, or an empty one, starts the counter at 0000001. Otherwise the last
            // 7 characters of the returned serial are incremented, so "430000123" gives "0000124".
            if (maxSnRecords == null || maxSnRecords.Length < 1)
            {
                currentNo = "0000001";
            }
            else if (maxSnRecords[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "0000001";
            }
            else
            {
                currSnCode = maxSnRecords[0].SNCode.DropNullAndEmpty();
                currentNo = GetSerialNoStartFor2017(currSnCode.Substring(currSnCode.Length - 7, 7));
            }
            return snCode + currentNo;
        }

        /// <summary>
        /// Returns an empty string for input shorter than 7 characters, and non-digit input makes
        /// Convert.ToInt32 throw. The format pads to 7 digits but sets no upper limit, so "9999999"
        /// yields the 8-digit "10000000".
        /// </summary>
        public string GetSerialNoStartFor2017(string currID)
        {
            if (currID.DropNullAndEmpty() == "" || currID.Length < 7)
                return "";           
            return (Convert.ToInt32(currID) + 1).ToString("0000000");            
        }

        /// <summary>
        /// 磁珠按每日 按当天日期生成条码6位后6位。唯一性
        /// </summary>
        /// <returns></returns>
        public string CreateSn()
        {
            string dt = DateTime.Now.ToString("yyMMdd");
            // The prefix holds only year and month. A new month gives a new prefix, which starts
            // at 000001 when no serial is returned for it.
            string snCode = dt.Substring(0, 4);//年月日的前4位
            string currentNo = "";
            string currSnCode = "";
            BaInternalAndSNCodeEx[] maxSnRecords = new BaInternalAndSNCodeEx().GetMaxSnByCode(snCode);
            if (maxSnRecords == null || maxSnRecords.Length < 1)
            {
                currentNo = "000001";
            }
            else if (maxSnRecords[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "000001";
            }
            else
            {
                currSnCode = maxSnRecords[0].SNCode.DropNullAndEmpty();
                currentNo = GetSerialNoStartForVD(currSnCode.Substring(currSnCode.Length - 6, 6));
            }

            return snCode + currentNo;
        }

        /// <summary>
        /// Parses a decimal string and returns it in uppercase hexadecimal without leading zeros.
        /// Non-digit or out-of-int-range input makes int.Parse throw.
        /// </summary>
        public string Convert10To16(string strSn)
        {
            return int.Parse(strSn).ToString("X");
        }

        /// <summary>
        /// Replaces the first 3 characters of the barcode with the result of DecodeDateCode and keeps
        /// the last 9 characters. The barcode must be at least 3 characters long, and the combined
        /// code must be at least 9 characters, otherwise Substring throws.
        /// </summary>
        public string GetCode(string internalCode)
        {
            string code = "";
            // When the barcode has 12 or more characters, the last nine characters of the combined
            // code come only from the barcode's own tail. The decoded part matters only for
            // shorter barcodes.
            string dateDigits = DecodeDateCode(internalCode.Substring(0, 3));
            code = dateDigits + internalCode.Substring(3, internalCode.DropNullAndEmpty().Length - 3);
            code = code.Substring(code.DropNullAndEmpty().Length - 9, 9);
            return code;
        }

        /// <summary>
        /// 2017年7月26日 始用 新条码生成规则
        /// </summary>
        /// <param name="snrule"></param>
        /// <param name="assembldate"></param>
        /// <returns></returns>
        public string CreateSNCodeForNew(BaSnRuleEx snrule, string assembldate)
        {
            // The assembldate argument is overwritten with the current date, so the caller's value
            // has no effect.
            assembldate = DateTime.Now.ToString("yyyy-MM-dd");

            string str_years = assembldate.Substring(0, 4); //年
            string str_month = assembldate.Substring(5, 2);//月
            string str_day = assembldate.Substring(8, 2);//日
            // Only the month picks the letter here, C for January through N for December; the day
            // is passed in but not used.
            string monthLetter = GetSecondNumByMonthForNew(str_month, str_day);
            string currentNo = "";
            string currSnCode = "";
            string prefix = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + monthLetter;
            BaInternalAndSNCodeEx[] maxSnRecords = new BaInternalAndSNCodeEx().GetMaxSnByCode(prefix);
            if (maxSnRecords == null || maxSnRecords.Length < 1)
            {
                // A prefix with no serial yet starts at 010001. Later serials take the last 6
                // characters of the returned serial and pass them to GetSerialNoStartForNew.
                currentNo = "010001";
            }
            else if (maxSnRecords[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "010001";
            }
            else
            {
                currSnCode = maxSnRecords[0].SNCode.DropNullAndEmpty();
                currentNo = GetSerialNoStartForNew(currSnCode.Substring(currSnCode.Length - 6, 6));
            }

            return snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + monthLetter + currentNo;
        }

        public string CreateSNCode(BaSnRuleEx snrule, string assembldate)
        {
            assembldate = DateTime.Now.ToString("yyyy-MM-dd");
            // A rule whose PartA is exactly this string uses a separate format: "A", the last
            // digit of the year, the 2-digit month, then a 6-digit counter. For example, year
            // digit 5 and March give "A503000001" as the first serial for that prefix.
            if (snrule.PartA == "Cobra SN")
            {
                string code = "A"+((DateTime.Now.Year)%10).ToString("D1") + DateTime.Now.Month.ToString("D2");
                BaInternalAndSNCodeEx[] cobraMaxSnRecords = new BaInternalAndSNCodeEx().GetMaxSnByCode(code);
                string currentNo="";
                string currSnCode="";
                if (cobraMaxSnRecords == null || cobraMaxSnRecords.Length < 1)
                {
                    currentNo = "000001";
                }
                else if (cobraMaxSnRecords[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
                {
                    currentNo = "000001";
                }
                else
                {
                    currSnCode = cobraMaxSnRecords[0].SNCode.DropNullAndEmpty();
                    // The last 6 characters are parsed, incremented and zero-padded back to 6, so
                    // "000041" becomes "000042".
                    currentNo = (int.Parse(currSnCode.Substring(currSnCode.Length - 6, 6))+1).ToString().PadLeft(6,'0');
                }
                return code + currentNo;
            }

            string str_years = assembldate.Substring(0, 4); //年
            string str_month = assembldate.Substring(5, 2);//月
            string str_day = assembldate.Substring(8, 2);//日

            // The year is folded into the range 1976–1999 and mapped to a letter. Then month and
            // day pick a half-month letter: 2010 folds to 1986 and gives L, and the 20th of March
            // gives F.
            int foldedYear = FoldYear(Convert.ToInt32(str_years));
            string yearLetter = GetFirstNumByYears(foldedYear.ToString());
            string halfMonthLetter = GetSecondNumByMonth(str_month, str_day);
            string serialNo = "";

            string currentNo1 = snrule.SerialNoStart;
            string currSnCode1 = "";
            // The prefix is PartA + PartB + the year letter + the half-month letter, followed by a
            // 4-digit counter. The first serial for a new prefix uses serialNo = "0000".
            // snrule.SerialNoStart is read into currentNo1, but that value never reaches the
            // result.
            string prefix = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + yearLetter + halfMonthLetter ;
            BaInternalAndSNCodeEx[] maxSnRecords = new BaInternalAndSNCodeEx().GetMaxSnByCode(prefix);
            if (maxSnRecords == null || maxSnRecords.Length < 1)
            {
                serialNo = "0000";
            }
            else if (maxSnRecords[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                serialNo = "0000";
            }
            else
            {
                currSnCode1 = maxSnRecords[0].SNCode.DropNullAndEmpty();
                // Only the last 4 characters of the returned serial feed GetSerialNoStart, which
                // yields the next counter.
                serialNo = GetSerialNoStart(currSnCode1.Substring(currSnCode1.Length - 4, 4));
            }

            return snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + yearLetter + halfMonthLetter + serialNo;
        }

        /// <summary>
        /// Adds or subtracts 24 until the year lies in 1976–1999, so years 24 apart share a letter.
        /// For example, 2024 goes to 2000 and then 1976, and 1950 goes to 1974 and then 1998.
        /// </summary>
        public int FoldYear(int year)
        {
            if (year < 1976)
            {
                year += 24;
                return FoldYear(year);
            }
            else if (year > 1999)
            {
                year -= 24;
                return FoldYear(year);
            }
            else
                return year;
        }


        public string GetFirstNumByYears(string years)
        {
            string letter = "";
            switch (years)
            {
                case "1976":
                    letter = "A";
                    break;
                case "1977":
                    letter = "B";
                    break;
                case "1978":
                    letter = "C";
                    break;
                case "1979":
                    letter = "D";
                    break;
                case "1980":
                    letter = "E";
                    break;
                case "1981":
                    letter = "F";
                    break;
                case "1982":
                    letter = "G";
                    break;
                case "1983":
                    letter = "H";
                    break;
                case "1984":
                    letter = "J";
                    break;
                case "1985":
                    letter = "K";
                    break;
                case "1986":
                    letter = "L";
                    break;
                case "1987":
                    letter = "M";
                    break;
                case "1988":
                    letter = "N";
                    break;
                case "1989":
                    letter = "P";
                    break;
                case "1990":
                    letter = "Q";
                    break;
                case "1991":
                    letter = "R";
                    break;
                case "1992":
                    letter = "S";
                    break;
                case "1993":
                    letter = "T";
                    break;
                case "1994":
                    letter = "U";
                    break;
                case "1995":
                    letter = "V";
                    break;
                case "1996":
                    letter = "W";
                    break;
                case "1997":
                    letter = "X";
                    break;
                case "1998":
                    letter = "Y";
                    break;
                case "1999":
                    letter = "Z";
                    break;
                default:
                    letter = "R";
                    break;
            }
            return letter;
        }

        /// <summary>
        /// Months 1–12 map to C–N in order, and any other month gives an empty letter; the day
        /// parameter plays no part.
        /// </summary>
        public string GetSecondNumByMonthForNew(string month, string day)
        {
            int rmonth = Convert.ToInt32(month);
            if (rmonth == 1)
                    return "C";
                else if (rmonth == 2)
                    return "D";
                else if (rmonth == 3)
                    return "E";
                else if (rmonth == 4)
                    return "F";
                else if (rmonth == 5)
                    return "G";
                else if (rmonth == 6)
                    return "H";
                else if (rmonth == 7)
                    return "I";
                else if (rmonth == 8)
                    return "J";
                else if (rmonth == 9)
                    return "K";
                else if (rmonth == 10)
                    return "L";
                else if (rmonth == 11)
                    return "M";
                else if (rmonth == 12)
                    return "N";
                else
                    return "";
        }

        public string GetSecondNumByMonth(string month, string day)
        {
            int rmonth = Convert.ToInt32(month);
            int rday = Convert.ToInt32(day);

            if (rmonth == 1)
                if (rday <= 15)
                    return "A";
                else return "B";

            else if (rmonth == 2)
                if (rday <= 15)
                    return "C";
                else return "D";

            else if (rmonth == 3)
                if (rday <= 15)
                    return "E";
                else return "F";

            else if (rmonth == 4)
                if (rday <= 15)
                    return "G";
                else return "H";

            else if (rmonth == 5)
                if (rday <= 15)
                    return "J";
                else return "K";

            else if (rmonth == 6)
                if (rday <= 15)
                    return "L";
                else return "M";

            else if (rmonth == 7)
                if (rday <= 15)
                    return "N";
                else return "P";

            else if (rmonth == 8)
                if (rday <= 15)
                    return "Q";
                else return "R";

            else if (rmonth == 9)
                if (rday <= 15)
                    return "S";
                else return "T";

            else if (rmonth == 10)
                if (rday <= 15)
                    return "U";
                else return "V";

            else if (rmonth == 11)
                if (rday <= 15)
                    return "W";
                else return "X";

            else if (rmonth == 12)
                if (rday <= 15)
                    return "Y";
                else return "Z";
            else return "";

        }

        public bool IsNumber(string str)
        {
            if (str == null || str.Length == 0)    //验证这个参数是否为空
                return false;                           //是，就返回False
            // ASCII encoding turns each non-ASCII character into '?'. As a result only the plain
            // digits 0–9 (bytes 48–57) pass, and other Unicode digits return false.
            ASCIIEncoding ascii = new ASCIIEncoding();//new ASCIIEncoding 的实例
            byte[] bytestr = ascii.GetBytes(str);         //把string类型的参数保存到数组里
            foreach (byte c in bytestr)                   //遍历这个数组里的内容
            {
                if (c < 48 || c > 57)                          //判断是否为数字
                {
                    return false;                              //不是，就返回False
                }
            }
            return true;
                               
        }

        
        /// <summary>
        /// Returns an empty string for input shorter than 6 characters; otherwise it returns the
        /// next value padded to 6 digits, so "000123" becomes "000124".
        /// </summary>
        public string GetSerialNoStartForVD(string currID)
        {
            if (currID.DropNullAndEmpty() == "" || currID.Length < 6)
                return "";
            return (Convert.ToInt32(currID) + 1).ToString("000000");
        }
    }
}
