using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralmevik.mes.dal;
using System.Data;

using Newtonsoft.Json;
using System.Data.SqlClient;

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

            // The range covers whole days, from the start of the first date to 23:59:59 on the
            // last. With no filter, both dates are today.
            strStartDate = startDate.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = endDate.ToString("yyyy-MM-dd 23:59:59"); 

            QlBadAcquisitionEx qbxe=new QlBadAcquisitionEx();
            QlBadAcquisitionEx[] edx=qbxe.LoadByDate(strStartDate,strEndDate);
            if (edx == null)
                return null;
            return edx.ToList();
        }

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

            QlBadAcquisitionEx qbxe=new QlBadAcquisitionEx();
            QlBadAcquisitionEx[] edx=qbxe.LoadByDateForHH(strStartDate,strEndDate);
            if (edx == null)
                return null;
            return edx.ToList();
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
                // Filter.Get("InternalCode") must not be null here, because ToString is called on
                // its result.
                strInternalCode = filter.Get("InternalCode").ToString();
         
            }

            strStartDate = startDate.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = endDate.ToString("yyyy-MM-dd 23:59:59"); 

            BaAssemblyLineEx bale = null;
            string bname = "";
           
            // A line filter is used only when the value is a BaAssemblyLineEx. Any other non-null
            // type makes the as-cast return null, and bale.Name then throws.
            object obj_bale = filter == null ? null : filter.Get("AssembleLine");
            if (obj_bale != null)
            {
                bale = obj_bale as BaAssemblyLineEx;
                bname = bale.Name.DropNullAndEmpty();
            }
           
           

            QlBadAcquisitionEx qbxe = new QlBadAcquisitionEx();
            QlBadAcquisitionEx[] edx = qbxe.LoadByDateIsRepair(strStartDate, strEndDate, strInternalCode, bname);
            if (edx == null)
                return null;
            return edx.ToList();
        }

        public void BarcodeChangeWO(string WorOrder, string InternalCode)
        {
            PlAssemblyPlanDetailEx Planex = new PlAssemblyPlanDetailEx();
            Planex.WorOrder = WorOrder;
            if (!Planex.Exist("WorOrder"))
                throw new Exception("工单不存在，请重新输入！");
            else
            {
                Planex.Load("WorOrder");
                // Moves every execution record with this barcode onto the plan detail of the work
                // order. Single quotes in the barcode are doubled so they stay inside the SQL
                // literal, and a null barcode matches an empty one.
                string mySql = " update opPlanExecutMain set opPlanExecutMain.AssemblyPlanDetailID=" + Planex.ID + " from opPlanExecutMain where opPlanExecutMain.InternalCode='" + (InternalCode ?? "").Replace("'", "''") + "'";
                OpPlanExecutMainEx peme = new OpPlanExecutMainEx();
                try
                {
                    peme.LoadBySql(mySql);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        private static readonly object SerialLock = new object();

        /// <summary>
        /// Returns the serial number already stored for this barcode, if there is one, so repeated
        /// calls give the same serial. Otherwise it builds a new serial from the material's rule
        /// and saves it. It returns "" when the barcode has no execution record or no plan detail,
        /// because mdate then stays empty.
        /// </summary>
        public string CreateSNCodeByInternalCode(string internalCode, int loginID)
        {
            string result = "";
            string mdate = "";
            BaInternalAndSNCodeEx bsne = new BaInternalAndSNCodeEx();
            bsne.InternalCode = internalCode;
            if (bsne.Exist("InternalCode"))
            {
                bsne.Load("InternalCode");
                return bsne.SNCode;
            }

            BaSnRuleEx bsr = new BaSnRuleEx();
            string material = "";
            OpPlanExecutMainEx oyme = new OpPlanExecutMainEx();
            oyme.InternalCode = internalCode;
            if (oyme.Exist("InternalCode"))
            {
                oyme.Load("InternalCode");
                PlAssemblyPlanDetailEx pape = new PlAssemblyPlanDetailEx();
                pape.ID = oyme.AssemblyPlanDetailID;
                if (pape.Exist("ID"))
                {
                    pape.Load("ID");
                    BaSnRuleEx bsrule = new BaSnRuleEx();
                    bsrule.MaterialID = pape.MaterialID;
                    material = pape.MaterialCode.DropNullAndEmpty();
                    if (bsrule.Exist("MaterialID"))
                    {
                        bsrule.Load("MaterialID");
                        bsr = bsrule;
                    }
                    mdate = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
            string idcode16 = "";

            // bsr starts as a fresh object and is only replaced when a rule exists, so it is never
            // null here. A material with no rule therefore reaches the generators with empty rule
            // fields.
            if (bsr == null)
                return "";
            if (mdate.DropNullAndEmpty()=="" || mdate.Trim()=="")
                return "";
            idcode16 = "";
            lock (SerialLock)
            {
                // The material code picks the serial format. These five codes use the monthly-letter
                // format with a 6-digit counter.
                if (material == "VZ-80-U" || material == "VZ-80-V" || material == "VZ-88-U" || material == "VZ-88-V" || material == "VZ-9")
                {
                    result = CreateSNCodeForNew(bsr, mdate);
                }
                else if (material == "VD005")
                {
                    result = CreateSn();
                }
                else if (material == "UH35" || material == "UH35-2" || material == "UH35-3" || material == "UH35-4")
                {
                    result = CreateSnFor2017();
                }
                else
                {
                    result = CreateSNCode(bsr, mdate);
                }

                BaInternalAndSNCodeEx bianse = new BaInternalAndSNCodeEx();
                bianse.InternalCode = internalCode;
                bianse.SNCode = result;
                bianse.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                bianse.CreateUserID = loginID;
                #region 新加
                // Only rules with IsCreateID also store an ID code built from the barcode. For VD005
                // that code is saved again in hexadecimal; for others a 9-character code is split into
                // three groups of 3, for example "123456789" becomes "123 456 789". Any other length
                // leaves IDCode1 empty.
                if (bsr.IsCreateID)
                {
                    string strIdCode = GetCode(internalCode);
                    bianse.IDCode = strIdCode;
                    if (material == "VD005")
                    {
                        idcode16 = Convert10To16(strIdCode);
                    }
                    else if (strIdCode.Trim().Length == 9)
                    {
                        idcode16 = strIdCode.Trim().Substring(0, 3) + " " + strIdCode.Trim().Substring(3, 3) + " " + strIdCode.Trim().Substring(6, 3);
                    }
                    bianse.IDCode1 = idcode16;
                }
                #endregion 
                // The serial is read as the current maximum and then saved here as a new row, under
                // one lock, so two calls can't take the same serial.
                bianse.Added = true;
                bianse.Save();
            }
            return result;
        }


        /// <summary>
        /// 2017每日 按当天日期生成条码9位后7位。唯一性
        /// </summary>
        /// <returns></returns>
        public string CreateSnFor2017()
        {
            string sn = "";
            string dt = DateTime.Now.ToString("yyMMdd");
            string snCode = dt.Substring(1, 1) + "3";
            string currentNo = "";
            string currSnCode = "";
            BaInternalAndSNCodeEx[] bansing = new BaInternalAndSNCodeEx().GetMaxSnByCode(snCode);
            if (bansing == null || bansing.Length < 1)
            {
                currentNo = "0000001";
            }
            else if (bansing[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "0000001";
            }
            else
            {
                currSnCode = bansing[0].SNCode.DropNullAndEmpty();
                // Continues from the last 7 characters of the highest serial with this prefix. A
                // stored serial shorter than 7 characters makes Substring throw.
                currentNo = GetSerialNoStartFor2017(currSnCode.Substring(currSnCode.Length - 7, 7));
            }
            sn = snCode + currentNo;
            return sn;
        }

        /// <summary>
        /// Returns "" when the input is empty or shorter than 7 characters. It adds 1 and pads the
        /// result to 7 digits, for example "0000041" becomes "0000042". A non-numeric input makes
        /// Convert.ToInt32 throw.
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
            string sn = "";
            string dt = DateTime.Now.ToString("yyMMdd");
            // Prefix is yyMM, so the 6-digit counter restarts each month rather than each day. For
            // example, May 2024 gives "2405" followed by "000001".
            string snCode = dt.Substring(0, 4);//年月日的前4位
            string currentNo = "";
            string currSnCode = "";
            BaInternalAndSNCodeEx[] bansing = new BaInternalAndSNCodeEx().GetMaxSnByCode(snCode);
            if (bansing == null || bansing.Length < 1)
            {
                currentNo = "000001";
            }
            else if (bansing[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "000001";
            }
            else
            {
                currSnCode = bansing[0].SNCode.DropNullAndEmpty();
                currentNo = GetSerialNoStartForVD(currSnCode.Substring(currSnCode.Length - 6, 6));
            }

            sn = snCode + currentNo;
            return sn;
        }

        /// <summary>
        /// The input must parse as an int, otherwise the method throws. Example: "255" gives "FF".
        /// </summary>
        public string Convert10To16(string strSn)
        {
            return int.Parse(strSn).ToString("X");
        }

        /// <summary>
        /// Replaces the first 3 characters of the barcode with the result of LoadByChart and keeps
        /// the last 9 characters. The barcode must be at least 3 characters long, and the combined
        /// code must be at least 9 characters, otherwise Substring throws.
        /// </summary>
        public string GetCode(string internalCode)
        {
            string code = "";
            string Digital = LoadByChart(internalCode.Substring(0, 3));
            code = Digital + internalCode.Substring(3, internalCode.DropNullAndEmpty().Length - 3);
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
            string scode = "";
            // The date argument is overwritten here, so the serial always uses today's date.
            assembldate = DateTime.Now.ToString("yyyy-MM-dd");

            string str_years = assembldate.Substring(0, 4); //年
            string str_month = assembldate.Substring(5, 2);//月
            string str_day = assembldate.Substring(8, 2);//日
            string xx = GetSecondNumByMonthForNew(str_month, str_day);
            string currentNo = "";
            string currSnCode = "";
            // The prefix is rule PartA + PartB + the month letter. The year is not part of it, so
            // the same month in a later year continues the earlier counter.
            string pre_code = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + xx;
            BaInternalAndSNCodeEx[] snlist1 = new BaInternalAndSNCodeEx().GetMaxSnByCode(pre_code);
            if (snlist1 == null || snlist1.Length < 1)
            {
                // A new prefix starts its counter at 010001, not 000001.
                currentNo = "010001";
            }
            else if (snlist1[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                currentNo = "010001";
            }
            else
            {
                currSnCode = snlist1[0].SNCode.DropNullAndEmpty();
                currentNo = GetSerialNoStartForNew(currSnCode.Substring(currSnCode.Length - 6, 6));
            }

            scode = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + xx + currentNo;

            return scode;
        }

        /// <summary>
        /// As in CreateSNCodeForNew, the date argument is replaced by today's date.
        /// </summary>
        public string CreateSNCode(BaSnRuleEx snrule, string assembldate)
        {
            assembldate = DateTime.Now.ToString("yyyy-MM-dd");
            // The "Cobra SN" rule ignores PartB and the letter tables. Its prefix is "A" + the
            // last year digit + the two-digit month, for example 2024-05 gives "A405", followed by
            // a 6-digit counter.
            if (snrule.PartA == "Cobra SN")
            {
                string code = "A"+((DateTime.Now.Year)%10).ToString("D1") + DateTime.Now.Month.ToString("D2");
                BaInternalAndSNCodeEx[] snlist = new BaInternalAndSNCodeEx().GetMaxSnByCode(code);
                string currentNo="";
                string currSnCode="";
                if (snlist == null || snlist.Length < 1)
                {
                    currentNo = "000001";
                }
                else if (snlist[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
                {
                    currentNo = "000001";
                }
                else
                {
                    currSnCode = snlist[0].SNCode.DropNullAndEmpty();
                    // PadLeft only adds zeros and never cuts digits, so going past 999999 makes
                    // the counter 7 digits long.
                    currentNo = (int.Parse(currSnCode.Substring(currSnCode.Length - 6, 6))+1).ToString().PadLeft(6,'0');
                }
                return code + currentNo;
            }

            string part_emo = "";
            string str_years = assembldate.Substring(0, 4); //年
            string str_month = assembldate.Substring(5, 2);//月
            string str_day = assembldate.Substring(8, 2);//日

            int yr = Process1(Convert.ToInt32(str_years));
            string years = GetFistNumByYears(yr.ToString());
            string xx = GetSecondNumByMonth(str_month, str_day);
            string n = "";

            string currentNo1 = snrule.SerialNoStart;
            string currSnCode1 = "";
            // The prefix is PartA + PartB + the year letter + the half-month letter, followed by a
            // 4-digit counter. The first serial for a new prefix uses n = "0000".
            // snrule.SerialNoStart is read into currentNo1, but that value never reaches the
            // result.
            string pre1 = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + years + xx ;
            BaInternalAndSNCodeEx[] sinlist1 = new BaInternalAndSNCodeEx().GetMaxSnByCode(pre1);
            if (sinlist1 == null || sinlist1.Length < 1)
            {
                n = "0000";
            }
            else if (sinlist1[0].SNCode.DropNullAndEmpty().IsEmptyOrNull())
            {
                n = "0000";
            }
            else
            {
                currSnCode1 = sinlist1[0].SNCode.DropNullAndEmpty();
                n = GetSerialNoStart(currSnCode1.Substring(currSnCode1.Length - 4, 4));
            }

            part_emo = snrule.PartA.DropNullAndEmpty() + snrule.PartB.DropNullAndEmpty() + years + xx + n;

            return part_emo;
        }

        /// <summary>
        /// Folds any year into the range 1976 to 1999 by steps of 24, so the year letter repeats
        /// every 24 years. Example: 2024 - 24 = 2000, which is still above 1999, so it steps again
        /// to 1976, giving "A". The recursion always ends because each step moves the year 24
        /// closer to that range.
        /// </summary>
        public int Process1(int yr)
        {
            if (yr < 1976)
            {
                yr += 24;
                return Process1(yr);
            }
            else if (yr > 1999)
            {
                yr -= 24;
                return Process1(yr);
            }
            else
                return yr;
        }


        public string GetFistNumByYears(string years)
        {
            string xx = "";
            switch (years)
            {
                case "1976":
                    xx = "A";
                    break;
                case "1977":
                    xx = "B";
                    break;
                case "1978":
                    xx = "C";
                    break;
                case "1979":
                    xx = "D";
                    break;
                case "1980":
                    xx = "E";
                    break;
                case "1981":
                    xx = "F";
                    break;
                case "1982":
                    xx = "G";
                    break;
                case "1983":
                    xx = "H";
                    break;
                case "1984":
                    xx = "J";
                    break;
                case "1985":
                    xx = "K";
                    break;
                case "1986":
                    xx = "L";
                    break;
                case "1987":
                    xx = "M";
                    break;
                case "1988":
                    xx = "N";
                    break;
                case "1989":
                    xx = "P";
                    break;
                case "1990":
                    xx = "Q";
                    break;
                case "1991":
                    xx = "R";
                    break;
                case "1992":
                    xx = "S";
                    break;
                case "1993":
                    xx = "T";
                    break;
                case "1994":
                    xx = "U";
                    break;
                case "1995":
                    xx = "V";
                    break;
                case "1996":
                    xx = "W";
                    break;
                case "1997":
                    xx = "X";
                    break;
                case "1998":
                    xx = "Y";
                    break;
                case "1999":
                    xx = "Z";
                    break;
                default:
                    xx = "R";
                    break;
            }
            return xx;
        }

        /// <summary>
        /// Gives one letter per month, January "C" to December "N"; the day argument is not used. A
        /// month outside 1 to 12 gives an empty string.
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

        /// <summary>
        /// Accepts only the ASCII digits 0 to 9. Null or empty input returns false. Non-ASCII
        /// characters become '?' when encoded, so they also fail the check.
        /// </summary>
        public bool IsNumber(string str)
        {
            if (str == null || str.Length == 0)    //验证这个参数是否为空
                return false;                           //是，就返回False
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
        /// Returns "" when the input is empty or shorter than 6 characters. It adds 1 and pads to 6
        /// digits, for example "000009" becomes "000010".
        /// </summary>
        public string GetSerialNoStartForVD(string currID)
        {
            if (currID.DropNullAndEmpty() == "" || currID.Length < 6)
                return "";
            return (Convert.ToInt32(currID) + 1).ToString("000000");
        }
    }
}
