/*
 * Reads and writes rows of the Member table through DBAccess, and column-list constants decide
 * which fields each generic call inserts, updates or selects. The login lookup and the three
 * password updates build their own parameterized OleDb SQL. Every password value, whether stored
 * or compared, first passes through ConfigBase.CDKey, so a lookup can only match values that were
 * written in that same transformed form. The remaining methods pass the table name, key and column
 * lists to DBAccess helpers for saving, toggling, deleting, loading one row, paging and counting.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 会员数据操作类
    /// </summary>
    public class Member
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "Member";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "UserID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "UserID DESC";
        /// <summary>
        /// 数据表字段(Json用)
        /// </summary>
        public const string TableColumnsJson = "Member.UserID as UserID,UserAccount,UserEmail,UserMobile,UserName,";
        /// <summary>
        /// 数据表字段(添加)
        /// </summary>
        public const string TableColumnsAdd = "UserAccount,UserEmail,UserMobile,UserPwd,UserName,UserQQ,UserMSN,UserTime,UserIP,UserOpen,UserTotal";
        /// <summary>
        /// 数据表字段(修改)
        /// </summary>
        public const string TableColumnsUpdate = "UserAccount,UserEmail,UserMobile,UserName,UserQQ,UserMSN";
        /// <summary>
        /// 数据表字段(全部)
        /// </summary>
        public const string TableColumns = TableKey + "," + TableColumnsAdd;
        #endregion

        #region 连接表
        /// <summary>
        /// 连接表 前台用
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public static string SqlLeftJoin(string tableName)
        {
            // Passes the caller's table, with Member's name and UserID key, to
            // DBAccess.SqlLeftJoin. ShopAddress uses the result as its FROM source so that Member
            // columns can be selected alongside address rows. Those are the columns in
            // TableColumnsJson, which ends in a comma so that another column list can follow it
            // directly.
            return DBAccess.SqlLeftJoin(tableName, TableName, TableKey);
        }
        #endregion

        #region 查询用户
        /// <summary>
        /// 查询用户
        /// </summary>
        /// <param name="UserAccount"></param>
        /// <param name="UserPwd"></param>
        /// <returns></returns>
        public static int Exists(string UserAccount, string UserPwd)
        {
            // The single login value is compared with the account, email and mobile columns, so
            // any one of the three identifies the user. Rows whose UserOpen is false never match,
            // even with the right password.
            string sql = "SELECT UserID FROM Member WHERE (UserAccount=@UserAccount OR UserEmail=@UserAccount OR UserMobile=@UserAccount) and UserPwd=@UserPwd and UserOpen=True";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserAccount",OleDbType.VarChar,50),
                                 new OleDbParameter("@UserPwd",OleDbType.VarChar,18)
                                 };
            parms[0].Value = UserAccount;
            // The raw password goes through ConfigBase.CDKey before the comparison because the
            // UpdatePwd overloads write stored UserPwd values through the same call.
            parms[1].Value = ConfigBase.CDKey(UserPwd);
            // The result is whatever DBAccess.ScalarInt yields for the UserID selected from a
            // matching open member.
            return DBAccess.ScalarInt(sql, parms);
        }
        #endregion

        #region 重置密码为123456
        /// <summary>
        /// 重置密码为123456
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static bool UpdatePwd(int UserID)
        {
            // OleDb matches parameters to placeholders by position, so the password parameter must
            // stay first and the UserID second, the order in which @NewPwd and @UserID appear in
            // the statement.
            string sql = "UPDATE Member SET UserPwd=@NewPwd WHERE UserID=@UserID";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserPwd",OleDbType.VarChar,18),
                                 new OleDbParameter("@UserID",OleDbType.Integer)
                                 };
            // The fixed reset value 123456 is stored in its CDKey form so that Exists and the
            // old-password check in the next overload match it when the user later types 123456.
            parms[0].Value = ConfigBase.CDKey("123456");
            parms[1].Value = UserID;
            return DBAccess.ExecuteNonQuery(sql, parms);
        }
        #endregion

        #region 输入原密码，修改为新密码
        /// <summary>
        /// 输入原密码，修改为新密码
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="OldPwd">原密码</param>
        /// <param name="NewPwd">新密码</param>
        /// <returns></returns>
        public static bool UpdatePwd(int UserID, string OldPwd, string NewPwd)
        {
            // Requiring UserPwd=@OldPwd in the WHERE clause means a wrong old password matches no
            // row, and the stored password stays unchanged.
            string sql = "UPDATE Member SET UserPwd=@NewPwd WHERE UserID=@UserID AND UserPwd=@OldPwd";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@NewPwd",OleDbType.VarChar,18),
                                 new OleDbParameter("@UserID",OleDbType.Integer),
                                 new OleDbParameter("@OldPwd",OleDbType.VarChar,18)
                                 };
            // Both the new and the old value go through CDKey. The three values are set in the
            // order NewPwd, UserID, OldPwd to follow the order of the placeholders in the SQL.
            parms[0].Value = ConfigBase.CDKey(NewPwd);
            parms[1].Value = UserID;
            parms[2].Value = ConfigBase.CDKey(OldPwd);
            return DBAccess.ExecuteNonQuery(sql, parms);
        }
        #endregion

        #region 修改密码
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="UserEmail"></param>
        /// <param name="UserAccount"></param>
        /// <param name="UserPwd"></param>
        /// <returns></returns>
        public static bool UpdatePwd(string UserEmail, string UserAccount, string UserPwd)
        {
            // No old password is checked here. The row is found by account and email together, so
            // both must belong to the same member for the new password to be written.
            string sql = "UPDATE Member SET UserPwd=@UserPwd WHERE UserAccount=@UserAccount AND UserEmail=@UserEmail";
            OleDbParameter[] parms = {
                                 new OleDbParameter("@UserPwd",OleDbType.VarChar,18),
                                 new OleDbParameter("@UserAccount",OleDbType.VarChar,20),
                                 new OleDbParameter("@UserEmail",OleDbType.VarChar,50)
                                 };
            parms[0].Value = ConfigBase.CDKey(UserPwd);
            parms[1].Value = UserAccount;
            parms[2].Value = UserEmail;
            return DBAccess.ExecuteNonQuery(sql, parms);
        }
        #endregion

        #region 添加 修改
        /// <summary>
        /// 添加 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Save(ModelMember model)
        {
            // The add list includes UserPwd, UserTime, UserIP, UserOpen and UserTotal, but the
            // update list holds only the six profile fields. Edits through Save therefore leave
            // those five columns out of the columns passed.
            return DBAccess.Save<ModelMember>(model, TableName, TableKey, TableColumnsAdd, TableColumnsUpdate);
        }
        #endregion

        #region 更新 开启
        /// <summary>
        /// 更新 开启
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="val">是、否</param>
        /// <returns></returns>
        public static bool UpdateOpen(string ids, bool val)
        {
            // Writes the UserOpen flag for the comma-separated ids. Exists only accepts members
            // whose UserOpen is True, so this flag decides whether they can log in.
            return DBAccess.UpdateOpen(TableName, TableKey, "UserOpen", ids, val);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 多个用逗号分隔(1,2,3)
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }
        #endregion

        #region 实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ModelMember Entity(int id)
        {
            // Reads TableColumns, which is UserID followed by the full add list, so the loaded
            // model includes the stored UserPwd value.
            return DBAccess.Entity<ModelMember>(TableName, TableKey, TableColumns, id);
        }
        #endregion

        #region 列表 查询分页
        /// <summary>
        /// 列表 查询分页
        /// </summary>
        /// <param name="pager"></param>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public static IList<ModelMember> ListPager(ModelConfigPager pager, string sqlWhere)
        {
            // Rows are ordered by UserID DESC, so the highest ids come first. sqlWhere is
            // forwarded unchanged.
            return DBAccess.ListPager<ModelMember>(TableName, TableKey, TableColumns, sqlWhere, TableOrderBy, pager);
        }
        #endregion

        #region 总数量
        /// <summary>
        /// 总数量
        /// </summary>
        /// <returns></returns>
        public static int Count(string sqlWhere)
        {
            // Uses the same table and key as ListPager, so the same sqlWhere gives a total that
            // matches the paged rows.
            return DBAccess.Count(TableName, TableKey, sqlWhere);
        }
        #endregion
    }
}
