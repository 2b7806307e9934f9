/*
 * Hands user record queries and changes to a data-access object and returns its results unchanged.
 * The six data methods each call the method of the same name on one UserInfoDAL instance owned by
 * this object, with no validation or transformation in between.
 */
using System.Collections;

namespace BLL
{
    /// <summary>
    /// 数据操作 服务层
    /// </summary>
    public class UserInfoBLL
    {
        /// <summary>
        /// Each service object creates its own data-access object when constructed, and nothing
        /// here ever replaces it.
        /// </summary>
        DAL.UserInfoDAL dal = new DAL.UserInfoDAL();
        public UserInfoBLL() { }

        /// <summary>
        /// 按条件获取数据总数
        /// </summary>
        public int GetCount(Hashtable param)
        {
            return dal.GetCount(param);
        }

        /// <summary>
        /// 根据条件获取数据列表
        /// </summary>
        public System.Collections.Generic.IList<Model.UserInfo> GetList(Hashtable param, string orderBy, int first, int rows)
        {
            // first and rows reach the data layer unchecked, so the data layer alone handles
            // paging limits and sort order.
            return dal.GetList(param, orderBy, first, rows);
        }
       
        /// <summary>
        /// 根据主键获取实体
        /// </summary>
        public Model.UserInfo Get(int userId)
        {
            return dal.Get(userId);
        }
        
        /// <summary>
        /// 写入
        /// </summary>
        public int Insert(Model.UserInfo obj)
        {
           return dal.Insert(obj);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool Update(Model.UserInfo obj)
        {
            return dal.Update(obj);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int userId)
        {
            return dal.Delete(userId);
        }
    }
}
