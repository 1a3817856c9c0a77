/*
 * Reads and saves WorkRouting records for an internal code. Loading returns them in process-step
 * order. Saving chooses between add and edit by checking whether the ID already exists, then calls
 * the DataObject Save.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码流转记录（表 WorkRouting）
    /// </summary>
    public class WorkRoutingEx : DataObject<WorkRoutingEx>
    {
        public string InternalCode { get; set; }

        public int AssemblyPlanDetailID { get; set; }

        public int ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int OrderNum { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }

        public string RepairMarket { get; set; }

        public string ExtendOne { get; set; }

        public string ExtendTwo { get; set; }

        public bool IsPass { get; set; }

        public string PassTime { get; set; }

        public bool CheckResult { get; set; }

        public int OperatorID { get; set; }

        public string OperatorDate { get; set; }

        public bool IsRepair { get; set; }

        public bool IsUsed { get; set; }

        /// <summary>
        /// 条码（内控码）的全部流转记录，按工序顺序和记录先后
        /// </summary>
        public WorkRoutingEx[] LoadByInternalCode(string internalCode)
        {
            // ID orders records that share an OrderNum, so repeated passes at one step keep a
            // fixed order.
            return Query("SELECT * FROM WorkRouting WHERE InternalCode = @p0 ORDER BY OrderNum, ID", internalCode);
        }

        /// <summary>
        /// 保存一条流转记录：ID 已存在时修改，否则新增
        /// </summary>
        public void WorkRoutingSaveOne(WorkRoutingEx workRouting)
        {
            if (workRouting == null) return;
            // ID is tested first so Exist is not called for an unsaved object. For example, ID 0
            // is always added, and ID 7 with no stored row is also added.
            if (workRouting.ID > 0 && workRouting.Exist())
            {
                workRouting.Edited = true;
            }
            else
            {
                workRouting.Added = true;
            }
            // Deleted is reset so the object reaches Save with only the flag chosen above.
            workRouting.Deleted = false;
            workRouting.Save();
        }
    }
}
