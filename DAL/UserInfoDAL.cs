/*
 * Maps the UserInfo table to Model.UserInfo objects. Every method builds parameterized SQL and
 * runs it through SqlHelper on DbConnString.ConnString. GetCount and GetList take a Hashtable
 * filter, which GetWhere turns into an equality condition plus matching parameters. GetList passes
 * that condition to CommonSqlHelper.GetPagerSql to fetch one page. Rows become objects through
 * ToModel. Insert returns the new identity, while Update and Delete report whether any row
 * changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问层 UserInfo 表
    /// </summary>
    public class UserInfoDAL
    {
        public int GetCount(Hashtable param)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            string strwhere = GetWhere(param, parms);
            // An empty filter yields no condition, so 1=1 keeps the where clause valid and every
            // row is counted.
            if (strwhere == string.Empty) strwhere = "1=1";
            return (int)SqlHelper.ExecuteScalar(DbConnString.ConnString, CommandType.Text, "select count(*) from UserInfo where " + strwhere, parms.ToArray());
        }

        public IList<Model.UserInfo> GetList(Hashtable param, string orderBy, int first, int rows)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            string strSql = CommonSqlHelper.GetPagerSql("UserInfo", "*", orderBy, GetWhere(param, parms), first, rows);
            List<Model.UserInfo> list = new List<Model.UserInfo>();
            foreach (DataRow row in SqlHelper.ExecuteDataset(DbConnString.ConnString, CommandType.Text, strSql, parms.ToArray()).Tables[0].Rows)
            {
                list.Add(ToModel(row));
            }
            return list;
        }

        public Model.UserInfo Get(int userId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(DbConnString.ConnString, CommandType.Text, "select * from UserInfo where UserId=@UserId", new SqlParameter("@UserId", userId)).Tables[0];
            // No matching row gives null instead of an exception.
            return dt.Rows.Count == 0 ? null : ToModel(dt.Rows[0]);
        }

        public int Insert(Model.UserInfo obj)
        {
            // The batch inserts and then selects SCOPE_IDENTITY(), so ExecuteScalar returns the
            // new UserId. Convert.ToInt32 accepts whichever numeric type comes back.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(DbConnString.ConnString, CommandType.Text, "insert into UserInfo(UserName) values(@UserName);select SCOPE_IDENTITY()", new SqlParameter("@UserName", obj.UserName)));
        }

        public bool Update(Model.UserInfo obj)
        {
            return SqlHelper.ExecuteNonQuery(DbConnString.ConnString, CommandType.Text, "update UserInfo set UserName=@UserName where UserId=@UserId", new SqlParameter("@UserName", obj.UserName), new SqlParameter("@UserId", obj.UserId)) > 0;
        }

        public bool Delete(int userId)
        {
            return SqlHelper.ExecuteNonQuery(DbConnString.ConnString, CommandType.Text, "delete from UserInfo where UserId=@UserId", new SqlParameter("@UserId", userId)) > 0;
        }

        // 每个键为列名，其值作为参数
        private static string GetWhere(Hashtable param, List<SqlParameter> parms)
        {
            string strwhere = string.Empty;
            foreach (DictionaryEntry de in param)
            {
                if (strwhere != string.Empty) strwhere += " and ";
                // A filter {UserName: "Ann"} yields "UserName=@UserName" plus an @UserName
                // parameter holding "Ann". Each further key is joined with " and ". Keys enter the
                // SQL text as they are, while values travel only as parameters.
                strwhere += de.Key + "=@" + de.Key;
                parms.Add(new SqlParameter("@" + de.Key, de.Value));
            }
            return strwhere;
        }

        private static Model.UserInfo ToModel(DataRow row)
        {
            return new Model.UserInfo { UserId = (int)row["UserId"], UserName = row["UserName"] as string };
        }
    }
}
