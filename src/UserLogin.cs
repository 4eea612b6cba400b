/*
 * Tracks which administrator and which member is signed in for the current request, each with its
 * own cookie and its own HttpContext.Items slot keyed by the cookie name. A login method checks
 * the credentials, writes the cookie and seeds the slot. On first read the private entity
 * properties parse the id from the cookie, load the record and accept it only if it is enabled and
 * the cookie matches a value rebuilt from the stored password. Logout deletes the cookie and puts
 * an empty model in the slot.
 */
namespace peldarel.start
{
    #region 引用命名
    using System;
    using System.Web;
    using peldarel.start.DAL;
    #endregion

    /// <summary>
    /// 登录状态(管理员、会员)
    /// Cookie 值为 "编号|校验码"，校验码 = ConfigBase.CDKey(编号|数据库中的密码)，读取时重新计算校验；
    /// 改密码或禁用账户后原 Cookie 失效
    /// </summary>
    public class UserLogin
    {
        /// <summary>
        /// 管理员Cookie名称
        /// </summary>
        private const string _CookieNameAdmin = "myloginadmin";
        /// <summary>
        /// 会员Cookie名称
        /// </summary>
        private const string _CookieNameMember = "myloginmember";

        #region 管理员
        /// <summary>
        /// 当前登录的管理员(未登录时编号为0)，每次请求只校验一次
        /// </summary>
        private static ModelAdminUser EntityAdmin
        {
            get
            {
                // After the first read the slot holds a non-null model, including the empty one
                // for a visitor who is not logged in, so the cookie parse and database lookup run
                // at most once per request.
                ModelAdminUser entity = HttpContext.Current.Items[_CookieNameAdmin] as ModelAdminUser;
                if (entity == null)
                {
                    entity = new ModelAdminUser();
                    int id = CookieID(_CookieNameAdmin);
                    if (id > 0)
                    {
                        ModelAdminUser user = AdminUser.Entity(id);
                        // Three checks must all pass: the loaded record carries the cookie's id,
                        // the account is enabled, and the whole cookie text equals the value
                        // rebuilt from the stored password. Any failure leaves the empty model,
                        // whose id is 0.
                        if (user.UserID == id && user.UserOpen && CookieValue(_CookieNameAdmin) == CookieText(id, user.UserPwd))
                            entity = user;
                    }
                    HttpContext.Current.Items[_CookieNameAdmin] = entity;
                }
                return entity;
            }
        }
        /// <summary>
        /// 管理员编号(未登录为0)
        /// </summary>
        public static int AdminID
        {
            get { return EntityAdmin.UserID; }
        }
        /// <summary>
        /// 是否超级管理员
        /// </summary>
        public static bool AdminIsVip
        {
            get { return EntityAdmin.UserVip; }
        }
        /// <summary>
        /// 管理员是否登录
        /// </summary>
        public static bool IsLoginAdmin()
        {
            return AdminID > 0;
        }
        /// <summary>
        /// 管理员登录(表单 UserAccount、UserPwd)
        /// </summary>
        public static bool AdminLogin()
        {
            string account = UtilsRequest.FormString("UserAccount");
            string pwd = UtilsRequest.FormString("UserPwd");
            if (account == string.Empty || pwd == string.Empty) return false;
            // Exists gives the matching id, or zero or below when the pair does not match. The
            // record is then reloaded so the checksum is built from the password as stored, which
            // is what EntityAdmin compares against.
            int id = AdminUser.Exists(account, pwd);
            if (id <= 0) return false;
            ModelAdminUser user = AdminUser.Entity(id);
            if (user.UserID != id) return false;
            UtilsCookie.SetFormsCookie(_CookieNameAdmin, CookieText(id, user.UserPwd), 0);
            // Seeding the slot makes IsLoginAdmin true for the rest of this request, without
            // waiting for the cookie to be read on a later request.
            HttpContext.Current.Items[_CookieNameAdmin] = user;
            return true;
        }
        #endregion

        #region 会员
        /// <summary>
        /// 当前登录的会员(未登录时编号为0)，每次请求只校验一次
        /// </summary>
        private static ModelMember EntityMember
        {
            get
            {
                ModelMember entity = HttpContext.Current.Items[_CookieNameMember] as ModelMember;
                if (entity == null)
                {
                    entity = new ModelMember();
                    int id = CookieID(_CookieNameMember);
                    if (id > 0)
                    {
                        ModelMember user = DAL.Member.Entity(id);
                        // Same three checks as for administrators, against the member records.
                        if (user.UserID == id && user.UserOpen && CookieValue(_CookieNameMember) == CookieText(id, user.UserPwd))
                            entity = user;
                    }
                    HttpContext.Current.Items[_CookieNameMember] = entity;
                }
                return entity;
            }
        }
        /// <summary>
        /// 会员编号(未登录为0)
        /// </summary>
        public static int UserID
        {
            get { return EntityMember.UserID; }
        }
        /// <summary>
        /// 会员是否登录
        /// </summary>
        public static bool IsLoginMember()
        {
            return UserID > 0;
        }
        /// <summary>
        /// 会员登录
        /// </summary>
        /// <param name="account">账户、邮箱或手机</param>
        /// <param name="password">密码(明文)</param>
        public static bool MemberLogin(string account, string password)
        {
            if (account == string.Empty || password == string.Empty) return false;
            int id = DAL.Member.Exists(account, password);
            if (id <= 0) return false;
            ModelMember user = DAL.Member.Entity(id);
            if (user.UserID != id) return false;
            // The checksum uses the reloaded record's password, not the plain text argument, so it
            // matches what EntityMember rebuilds.
            UtilsCookie.SetFormsCookie(_CookieNameMember, CookieText(id, user.UserPwd), 0);
            HttpContext.Current.Items[_CookieNameMember] = user;
            return true;
        }
        #endregion

        #region 退出
        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="type">admin 管理员，member 会员</param>
        public static void Logout(string type)
        {
            // An unknown type does nothing. Replacing the slot with an empty model makes later
            // checks in this request report logged out, because the cached entity would otherwise
            // still be returned.
            switch (type)
            {
                case "admin":
                    UtilsCookie.Delete(_CookieNameAdmin);
                    HttpContext.Current.Items[_CookieNameAdmin] = new ModelAdminUser();
                    break;
                case "member":
                    UtilsCookie.Delete(_CookieNameMember);
                    HttpContext.Current.Items[_CookieNameMember] = new ModelMember();
                    break;
            }
        }
        #endregion

        #region Cookie
        /// <summary>
        /// Cookie值：编号|校验码
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="pwd">数据库中的密码</param>
        private static string CookieText(int id, string pwd)
        {
            // The id appears both in clear and inside the checksum input, so editing the id part
            // without recomputing the checksum makes the comparison fail. For id 15 the value is
            // "15|" followed by CDKey("15|" + password).
            return id.ToString() + "|" + ConfigBase.CDKey(id.ToString() + "|" + pwd);
        }
        /// <summary>
        /// 读取Cookie值
        /// </summary>
        private static string CookieValue(string name)
        {
            // A missing cookie or a null read becomes an empty string, so callers can use IndexOf
            // and compare without null checks.
            return UtilsCookie.Exists(name) ? UtilsCookie.GetFormsCookie(name) ?? string.Empty : string.Empty;
        }
        /// <summary>
        /// Cookie中的编号(没有时为0)
        /// </summary>
        private static int CookieID(string name)
        {
            string val = CookieValue(name);
            int index = val.IndexOf('|');
            // Index -1 means no separator and 0 means an empty id part, and both give 0. For
            // "15|abc" the index is 2 and the id is 15; a non-numeric prefix also parses to 0.
            if (index <= 0) return 0;
            return UtilsAs.AsInt(val.Substring(0, index));
        }
        #endregion
    }
}
