/*
 * Creates and stores unique pallet codes built from the date and the new row's own ID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 栈板号（表 BaPalletCode）
    /// </summary>
    public class BaPalletCodeEx : DataObject<BaPalletCodeEx>
    {
        public string PalletCode { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 生成并登记新栈板号：P + yyMMdd + 6 位登记序号（取自自增 ID，并发时也不重复）
        /// </summary>
        public string CreatePalletCode()
        {
            DateTime now = DateTime.Now;
            BaPalletCodeEx row = new BaPalletCodeEx { CreateDate = now.ToString("yyyy-MM-dd HH:mm:ss"), Added = true };
            // The row must be saved first so that it gets the ID used in the code. The code is
            // then written with a second update of just PalletCode.
            row.Save();
            // ID 42 gives the suffix 000042. IDs above 999999 give more than six digits.
            row.PalletCode = "P" + now.ToString("yyMMdd") + row.ID.ToString("000000");
            row.Update("PalletCode");
            return row.PalletCode;
        }
    }
}
