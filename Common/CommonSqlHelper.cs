/*
 * Builds SQL Server text for counting and paging rows, and formats parameters for debug output.
 * Table, column, sort and filter fragments are joined into the statement as given. An empty filter
 * becomes "1=1" so the WHERE clause stays valid.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Common
{
    public class CommonSqlHelper
    {
        /// <summary>
        /// 统计返回记录个数
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="strwhere"></param>
        /// <returns></returns>
        public static int GetSqlCount(string connstr, string tblname, string strwhere)
        {
            if (strwhere == string.Empty) strwhere = "1=1";
            string strSql = string.Format("select count(*) from {0} where {1}", tblname, strwhere);
            // The cast expects an int scalar, which COUNT(*) returns in SQL Server.
            return (int)SqlHelper.ExecuteScalar(connstr, CommandType.Text, strSql);
        }
        /// <summary>
        /// 分页语句
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="fieldname"></param>
        /// <param name="sortnames"></param>
        /// <param name="strwhere"></param>
        /// <returns></returns>
        public static string GetPagerSql(string tblname, string fieldname, string sortnames, string strwhere, int startindex, int pagesize)
        {
            string strSql;
            if (strwhere == string.Empty) strwhere = "1=1";
            // startindex is a 1-based row position, not a page number, so any value up to 1 takes
            // the cheaper TOP path.
            if (startindex <= 1) //第一页，进行字符处理，避免使用 row_number() over 函数，提高性能
            {
                strSql = "select top " + pagesize + " " + fieldname + "  from " + tblname + "  where " + strwhere + " order by " + sortnames;
            }
            else //非第一页
            {
                // For startindex 11 and pagesize 10, this returns rows 11 to 20, numbered in
                // sortnames order.
                strSql = "with temptbl as (  select row_number() over (order by " + sortnames + ") as row, " + fieldname + " from " + tblname + "  where " + strwhere + ") select * from temptbl where row between " + startindex + " and " + (startindex - 1 + pagesize);
            }
            return strSql;
        }
        /// <summary>
        /// 构造sql调试参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string GetSqlParameter(SqlParameter[] param)
        {
            string str = string.Empty;
            foreach (SqlParameter p in param)
            {
                // Each parameter adds "name:value,", and a null Value prints as nothing after the
                // colon.
                str += p.ParameterName + ":" + p.Value + ",";
            }
            // Drops the final separator, and an empty array returns an empty string.
            return str.TrimEnd(',');
        }
    }
}
