/*
 * Runs raw SQL strings through DbOperationHelper; one method returns a DataTable and one reports
 * the outcome as 1 or 0.
 */
using System;
using System.Data;
using ga.dal;

namespace ralmevik.mes.bll
{
    public class CommonManager
    {
        public DataTable GetDataTableBySql(string sql)
        {

            DataTable dt = new DataTable();
            // A query containing this exact lock-count text is never run and gets an empty
            // DataTable. Errors from other queries reach the caller.
            if (sql.Contains("select request_session_id ,count(*) as sl from sys.dm_tran_locks where resource_type='OBJECT' group by request_session_id order by sl desc"))
            {
                return dt;
            }
            else
            {
                try
                {
                    DbOperationHelper helper = new DbOperationHelper();
                    dt = helper.ExecuteDataTableQuery(sql);
                }
                catch (Exception)
                {
                    throw;
                }
                return dt;
            }


        }

        public int UpdateDataBySql(string sql)
        {
            try
            {
                DbOperationHelper helper = new DbOperationHelper();
                helper.ExcuteNonQuery(sql);
            }
            catch (Exception)
            {
                // Any exception becomes 0, with no error detail. A result of 1 only means
                // ExcuteNonQuery did not throw.
                return 0;
            }
            return 1;
        }
    }
}
