/*
 * Data access for the admin account table. It builds every query from the column-list constants or
 * from positional OleDb parameters, and hands it to DBAccess to run. Passwords are run through
 * ConfigBase.CDKey before they are stored or compared, so stored values and login input take the
 * same form. Login (Exists), VIP reset (VipInit) and password change (UpdatePwd) use hand-written
 * SQL. Save, listing and toggling go through the generic DBAccess helpers.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;


namespace peldarel.start.DAL
{
	/// <summary>
	///	Admin表数据访问类
	/// </summary>
    public class AdminUser
    {
        public const string TableName = "AdminUser";
        public const string TableKey = "UserID";
        public const string TableOrderBy = "UserID DESC";
        /// <summary>
        /// Insert-only columns: UserTime, UserVip and UserPwd are absent from TableColumnsUpdate,
        /// so Save never changes them on an existing row. UserOpen appears in neither list.
        /// </summary>
        public const string TableColumnsAdd = "UserTime,UserVip,UserPwd,UserAccount,UserName,UserItem,UserPurview";
        public const string TableColumnsUpdate = "UserAccount,UserName,UserItem,UserPurview";
        public const string TableColumns = "UserID,UserAccount,UserPwd,UserName,UserItem,UserTime,UserVip,UserPurview,UserOpen";

        /// <summary>
        /// Returns the UserID that DBAccess.ScalarInt reads for a row whose account and transformed
        /// password both match and whose UserOpen is True. A disabled account is not found even
        /// with the right password.
        /// </summary>
        public static int Exists(string UserAccount, string UserPwd)
        {
            // OleDb binds parameters by position, not by name, so the array order must follow the
            // placeholder order in the SQL.
            OleDbParameter[] parameters = {
					new OleDbParameter("@UserAccount", OleDbType.VarChar,20),
					new OleDbParameter("@UserPwd", OleDbType.VarChar,18)};
            parameters[0].Value = UserAccount;
            parameters[1].Value = ConfigBase.CDKey(UserPwd); //加密初始化密码
            return DBAccess.ScalarInt(string.Format("SELECT UserID FROM AdminUser WHERE UserAccount=@UserAccount and UserPwd=@UserPwd and UserOpen=True"), parameters);
        }

        public static bool VipInit(string UserAccount, string UserPwd)
        {
            OleDbParameter[] parameters = {
					new OleDbParameter("@UserAccount", OleDbType.VarChar,20),
					new OleDbParameter("@UserPwd", OleDbType.VarChar,18)};
            parameters[0].Value = UserAccount;
            parameters[1].Value = ConfigBase.CDKey(UserPwd); //加密初始化密码
            // With an empty password only the account name changes, so the stored password is
            // kept. Either branch updates every row with UserVip=True.
            if (UserPwd == string.Empty)
                return DBAccess.ExecuteNonQuery(string.Format("UPDATE AdminUser SET UserAccount=@UserAccount WHERE UserVip=True"), parameters);
            return DBAccess.ExecuteNonQuery(string.Format("UPDATE AdminUser SET UserAccount=@UserAccount,UserPwd=@UserPwd WHERE UserVip=True"), parameters);
        }

        public static bool UpdatePwd(int UserID, string OldPwd, string NewPwd)
        {
            // The order NewPwd, UserID, OldPwd matches the order of the placeholders in the UPDATE
            // statement below.
            OleDbParameter[] parameters = {
					new OleDbParameter("@NewPwd", OleDbType.VarChar,18),
                    new OleDbParameter("@UserID", OleDbType.Integer,4),
                    new OleDbParameter("@OldPwd", OleDbType.VarChar,18)};
            parameters[0].Value = ConfigBase.CDKey(NewPwd); //加密初始化密码
            parameters[1].Value = UserID;
            parameters[2].Value = ConfigBase.CDKey(OldPwd); //加密初始化密码
            // The WHERE clause includes the old password, so a wrong old password matches no row
            // and nothing is changed.
            return DBAccess.ExecuteNonQuery(string.Format("UPDATE AdminUser SET UserPwd=@NewPwd WHERE UserID=@UserID AND UserPwd=@OldPwd"), parameters);
        }

        public static bool Save(ModelAdminUser model)
        {
            return DBAccess.Save<ModelAdminUser>(model, TableName, TableKey, TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "UserOpen", ids, val);
        }

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        public static ModelAdminUser Entity()
        {
            // Picks the UserVip=True row. The leading "AND" means DBAccess adds this to its own
            // WHERE clause, and with UserID DESC the highest id wins if there are several.
            return DBAccess.Entity<ModelAdminUser>(TableName, TableColumns, "AND UserVip=True", TableOrderBy);
        }

        public static ModelAdminUser Entity(int id)
        {
            return DBAccess.Entity<ModelAdminUser>(TableName, TableKey, TableColumns, id);
        }

        public static IList<ModelAdminUser> ListPager(ModelConfigPager pager, string sqlWhere)
        {
            return DBAccess.ListPager<ModelAdminUser>(TableName, TableKey, TableColumns, sqlWhere, TableOrderBy, pager);
        }

        public static int Count(string sqlWhere)
        {
            return DBAccess.Count(TableName, TableKey, sqlWhere);
        }
    }
}
