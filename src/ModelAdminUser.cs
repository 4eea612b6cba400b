/*
 * Holds one administrator account as plain get/set properties over private fields, with no
 * validation or storage of its own. The account, display-name and password getters trim
 * surrounding whitespace on read, while the other properties return their field unchanged. A new
 * instance starts with ID 0, empty strings, the VIP flag off, the open flag on, and a time text
 * taken when the object is built.
 */
using System;
namespace peldarel.start
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class ModelAdminUser
    {
        /// <summary>
        /// 序列号
        /// </summary>
        public int UserID
        {
            get { return this._userid; }
            set { this._userid = value; }
        }

        /// <summary>
        /// 条目字符串，用于权限分配保存
        /// </summary>
        public string UserItem
        {
            get { return _useritem; }
            set { _useritem = value; }
        }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserAccount
        {
            // The field keeps exactly what was assigned and only the read is trimmed, so assigning
            // " admin " reads back as "admin". UserName and UserPwd behave the same way.
            get { return this._useraccount.Trim(); }
            set { this._useraccount = value; }
        }

        /// <summary>
        /// 显示姓名
        /// </summary>
        public string UserName
        {
            get { return this._username.Trim(); }
            set { this._username = value; }
        }

        /// <summary>
        /// 登陆密码
        /// </summary>
        public string UserPwd
        {
            get { return this._userpwd.Trim(); }
            set { this._userpwd = value; }
        }

        /// <summary>
        /// 所属角色，多个以半角逗号分开
        /// </summary>
        public string UserWork
        {
            get { return this._userwork; }
            set { this._userwork = value; }
        }

        /// <summary>
        /// 权限项，多个以半角逗号分开
        /// </summary>
        public string UserPurview
        {
            get { return this._userpurview; }
            set { this._userpurview = value; }
        }

        /// <summary>
        /// 会员管理
        /// </summary>
        public bool UserVip
        {
            get { return _uservip; }
            set { _uservip = value; }
        }

        /// <summary>
        /// 添加时间
        /// </summary>
        public string UserTime
        {
            get { return this._usertime; }
            set { this._usertime = value; }
        }

        /// <summary>
        /// 帐号开关
        /// </summary>
        public bool UserOpen
        {
            get { return this._useropen; }
            set { this._useropen = value; }
        }


        private int _userid = 0;
        private string _useraccount = string.Empty;
        private string _useritem = string.Empty;
        private string _username = string.Empty;
        private string _userpwd = string.Empty;
        private string _userwork = string.Empty;
        private string _userpurview = string.Empty;
        private bool _uservip = false;
        /// <summary>
        /// Evaluated once per instance at construction. DateTime.ToString formats with the current
        /// culture, so the layout of this text follows the culture of the thread that creates the
        /// object.
        /// </summary>
        private string _usertime = DateTime.Now.ToString();
        private bool _useropen = true;
    }
}
