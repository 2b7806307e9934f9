/*
 * Runs one SQL Server command per call. Each public method opens its own connection from the given
 * connection string, builds the command through PrepareCommand, and returns a scalar, an
 * affected-row count or a filled DataSet. The using block closes the connection when the method
 * returns.
 */
using System.Data;
using System.Data.SqlClient;

namespace Common
{
    /// <summary>
    /// SQL Server 数据访问帮助类，每次调用打开并关闭自己的连接
    /// </summary>
    public class SqlHelper
    {
        public static object ExecuteScalar(string connstr, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteScalar();
            }
        }
        public static int ExecuteNonQuery(string connstr, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
            }
        }
        public static DataSet ExecuteDataset(string connstr, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(PrepareCommand(conn, cmdType, cmdText, cmdParms)).Fill(ds);
                return ds;
            }
        }
        private static SqlCommand PrepareCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            // The connection is opened here, so it is already open when a SqlDataAdapter fills
            // from this command. Fill then leaves it open, and the caller's using block closes it.
            conn.Open();
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            cmd.Parameters.AddRange(cmdParms);
            return cmd;
        }
    }
}
