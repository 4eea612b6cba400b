/*
 * Reads and writes ShopAddress rows, where each row holds a billing and a shipping address owned
 * by a UserID. UpdateIsDef, Delete(int) and EntityUser add the logged-in user from
 * UserLogin.UserID to their conditions, while Entity, Delete(string) and Update do not. Paging and
 * counting select from the Member join, so member fields come back with each address. TableColumns
 * is AID plus the update list, so reads do not return UserID.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 数据操作类
    /// </summary>
    public class ShopAddress
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "ShopAddress";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "AID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "AID ASC";
        /// <summary>
        /// 数据表字段(添加)
        /// </summary>
        public const string TableColumnsAdd = "UserID,IsDef,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile";
        /// <summary>
        /// 数据表字段(修改)
        /// </summary>
        public const string TableColumnsUpdate = "IsDef,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile";

        /// <summary>
        /// 数据表字段(全部)
        /// </summary>
        public const string TableColumns = TableKey + "," + TableColumnsUpdate;
        #endregion

        #region 查询用户信息是否存在
        /// <summary>
        /// 查询用户信息是否存在
        /// </summary>
        public static bool Exists(int UserID)
        {
            string sql = "SELECT UserID FROM ShopAddress WHERE UserID=@UserID";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserID",OleDbType.Integer)
                                 };
            parms[0].Value = UserID;

            // The result is DBAccess.ScalarBoolean's reading of this query, which returns a row
            // only when the user has at least one saved address.
            return DBAccess.ScalarBoolean(sql, parms);
        }
        #endregion

        #region 添加 修改
        /// <summary>
        /// 添加 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Save(ModelShopAddress model)
        {
            // UserID is in the add list but not in the update list, so an address keeps the owner
            // it was created with.
            return DBAccess.Save<ModelShopAddress>(model, TableName, TableKey, TableColumnsAdd, TableColumnsUpdate);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Update(ModelShopAddress model)
        {
            // Updates the row whose key is model.AID, using only the update columns, so UserID is
            // not changed.
            return DBAccess.Update<ModelShopAddress>(model, TableName, TableKey, TableColumnsUpdate, model.AID);
        }
        #endregion

        #region 修改 设置为false
        /// <summary>
        /// 修改 设置为false
        /// </summary>
        /// <returns></returns>
        public static bool UpdateIsDef()
        {
            // Clears IsDef on every address of the logged-in user in one statement. The user id is
            // formatted into the SQL text, so an empty parameter array is passed.
            return DBAccess.ExecuteNonQuery(string.Format("UPDATE {0} SET IsDef=False WHERE UserID={1}", TableName, UserLogin.UserID), new OleDbParameter[0]);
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
        /// 删除 SQL注入过滤
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Delete(int id)
        {
            // The condition fragment starts with AND and pairs the address id with the logged-in
            // user's id, so an id that belongs to another user deletes nothing.
            return DBAccess.Delete(TableName, string.Format("AND AID={0} AND UserID={1}", id, UserLogin.UserID));
        }
        #endregion

        #region 实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ModelShopAddress EntityUser(int id)
        {
            StringBuilder sqlWhere = new StringBuilder();
            // The two WhereIntEquals fragments are appended in turn, which limits the lookup to
            // the logged-in user's address with this AID. TableOrderBy orders any matches by AID.
            sqlWhere.Append(DBAccess.WhereIntEquals("UserID", UserLogin.UserID));
            sqlWhere.Append(DBAccess.WhereIntEquals(TableKey, id));
            return DBAccess.Entity<ModelShopAddress>(TableName, TableColumns, sqlWhere.ToString(), TableOrderBy);
        }
        #endregion

        #region 实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ModelShopAddress Entity(int id)
        {
            // Loads by AID alone, without the owner condition that EntityUser applies.
            return DBAccess.Entity<ModelShopAddress>(TableName, TableKey, TableColumns, id);
        }
        #endregion

        #region 列表 记录所有
        /// <summary>
        /// 列表 记录所有
        /// </summary>
        public static IList<ModelShopAddress> List(string sqlWhere, string limit)
        {
            return DBAccess.List<ModelShopAddress>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }
        #endregion

        #region 列表 查询分页
        /// <summary>
        /// 列表 查询分页
        /// </summary>
        /// <param name="pager"></param>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public static IList<ModelShopAddress> ListPager(ModelConfigPager pager, string sqlWhere)
        {
            // Member.TableColumnsJson ends with a comma, so the combined list reads "Member.UserID
            // as UserID,UserAccount,UserEmail,UserMobile,UserName,AID,IsDef,...".
            string columns = Member.TableColumnsJson + TableColumns;

            // The FROM source is ShopAddress joined to Member, so sqlWhere may refer to Member
            // columns as well as address columns.
            return DBAccess.ListPager<ModelShopAddress>(Member.SqlLeftJoin(TableName), TableName, TableKey, columns, sqlWhere, TableOrderBy, pager);
        }
        #endregion

        #region 总数量
        /// <summary>
        /// 总数量
        /// </summary>
        /// <returns></returns>
        public static int Count(string sqlWhere)
        {
            // Uses the same joined source as ListPager, so for a given sqlWhere the total matches
            // the paged rows.
            return DBAccess.Count(Member.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }
        #endregion
    }
}
