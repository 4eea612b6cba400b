using System.Collections.Generic;
using System.Data.OleDb;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 会员收藏数据操作类
    /// </summary>
    public class MemberCollection
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "MemberCollection";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "CID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "CID DESC";
        /// <summary>
        /// 数据表字段(添加) ID为商品编号
        /// </summary>
        public const string TableColumnsAdd = "UserID,ID";
        /// <summary>
        /// 数据表字段(列表) 商品字段,收藏编号,收藏的会员
        /// </summary>
        public const string TableColumnsList = ModuleProduct.TableColumnsJson + "Short,Date,Open,CID,MemberCollection.UserID AS UserID";
        #endregion

        #region 连接表
        /// <summary>
        /// 连接表 商品、类别、栏目
        /// </summary>
        /// <returns></returns>
        private static string SqlLeftJoin()
        {
            // Only favourites whose product still exists come back; the where parts use the product
            // columns [Open] and Title.
            return "((MemberCollection INNER JOIN ModuleProduct ON MemberCollection.ID=ModuleProduct.ID) LEFT JOIN ModuleCategory ON ModuleCategory.CategoryID=ModuleProduct.CategoryID) LEFT JOIN ModuleMenu ON ModuleMenu.MenuID=ModuleProduct.MenuID";
        }
        #endregion

        #region 是否已经收藏
        /// <summary>
        /// 是否已经收藏
        /// </summary>
        private static bool Exists(int id, int userId)
        {
            string sql = "SELECT COUNT(CID) FROM MemberCollection WHERE UserID=@UserID AND ID=@ID";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserID",OleDbType.Integer),
                                 new OleDbParameter("@ID",OleDbType.Integer)
                                 };
            parms[0].Value = userId;
            parms[1].Value = id;
            return DBAccess.ScalarBoolean(sql, parms);
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加 商品(ID)加入会员(UserID)的收藏
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Add(ModelModuleProduct model)
        {
            // A product already in the user's favourites is not added a second time; it counts as
            // done.
            if (Exists(model.ID, model.UserID)) return true;
            return DBAccess.Add<ModelModuleProduct>(model, TableName, TableColumnsAdd);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除 多个用逗号分隔(1,2,3)
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 删除 会员自己的收藏
        /// </summary>
        /// <param name="id">收藏编号CID</param>
        /// <param name="userId">会员编号</param>
        /// <returns></returns>
        public static bool DeleteUser(int id, int userId)
        {
            // The UserID condition means a CID of another user's favourite deletes nothing.
            string sql = "DELETE FROM MemberCollection WHERE CID=@CID AND UserID=@UserID";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@CID",OleDbType.Integer),
                                 new OleDbParameter("@UserID",OleDbType.Integer)
                                 };
            parms[0].Value = id;
            parms[1].Value = userId;
            return DBAccess.ExecuteNonQuery(sql, parms);
        }
        #endregion

        #region 列表 查询分页
        /// <summary>
        /// 列表 查询分页
        /// </summary>
        /// <param name="pager"></param>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public static IList<ModelModuleProduct> ListPager(ModelConfigPager pager, string sqlWhere)
        {
            return DBAccess.ListPager<ModelModuleProduct>(SqlLeftJoin(), TableName, TableKey, TableColumnsList, sqlWhere, TableOrderBy, pager);
        }
        #endregion

        #region 总数量
        /// <summary>
        /// 总数量
        /// </summary>
        /// <returns></returns>
        public static int Count(string sqlWhere)
        {
            // Counts over the same join as ListPager, so the product columns in sqlWhere work the
            // same in both.
            return DBAccess.Count(SqlLeftJoin(), TableKey, sqlWhere);
        }
        #endregion
    }
}
