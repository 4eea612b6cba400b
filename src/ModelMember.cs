/*
 * Carries one member account: ID, login name, contact channels, a stored password string,
 * registration time and IP, an enabled flag and a counter. Every property is a simple get/set pair
 * over a private field, and the defaults come from field initializers that run for each new
 * instance. UserTime is the only default that is not a constant, so two instances created at
 * different moments already differ in that value before anything is assigned.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model会员
    /// </summary>
    [Serializable]
    public class ModelMember
    {
        #region UserID
        /// <summary>
        /// Starts at 0, and nothing in this class assigns a real ID.
        /// </summary>
        private int _UserID = 0;
        /// <summary>
        /// 会员ID
        /// </summary>
        public int UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }
        #endregion

        #region UserAccount
        private string _UserAccount = string.Empty;
        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserAccount
        {
            set { _UserAccount = value; }
            get { return _UserAccount; }
        }
        #endregion

        #region UserEmail
        private string _UserEmail = string.Empty;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string UserEmail
        {
            set { _UserEmail = value; }
            get { return _UserEmail; }
        }
        #endregion

        #region UserMobile
        private string _UserMobile = string.Empty;
        /// <summary>
        /// 手机号码
        /// </summary>
        public string UserMobile
        {
            set { _UserMobile = value; }
            get { return _UserMobile; }
        }
        #endregion

        #region UserPwd
        /// <summary>
        /// Kept as an opaque string that this class never transforms or compares.
        /// </summary>
        private string _UserPwd = string.Empty;
        /// <summary>
        /// 登录密码(ConfigBase.CDKey加密后的值)
        /// </summary>
        public string UserPwd
        {
            set { _UserPwd = value; }
            get { return _UserPwd; }
        }
        #endregion

        #region UserName
        private string _UserName = string.Empty;
        /// <summary>
        /// 姓名
        /// </summary>
        public string UserName
        {
            set { _UserName = value; }
            get { return _UserName; }
        }
        #endregion

        #region UserQQ
        private string _UserQQ = string.Empty;
        /// <summary>
        /// QQ
        /// </summary>
        public string UserQQ
        {
            set { _UserQQ = value; }
            get { return _UserQQ; }
        }
        #endregion

        #region UserMSN
        private string _UserMSN = string.Empty;
        /// <summary>
        /// MSN
        /// </summary>
        public string UserMSN
        {
            set { _UserMSN = value; }
            get { return _UserMSN; }
        }
        #endregion

        #region UserTime
        /// <summary>
        /// Taken from DateTime.Now when the object is constructed and formatted with the current
        /// culture's default pattern, so the text depends on the server's locale settings. An
        /// assigned value replaces it verbatim.
        /// </summary>
        private string _UserTime = DateTime.Now.ToString();
        /// <summary>
        /// 注册时间
        /// </summary>
        public string UserTime
        {
            set { _UserTime = value; }
            get { return _UserTime; }
        }
        #endregion

        #region UserIP
        private string _UserIP = string.Empty;
        /// <summary>
        /// 注册IP
        /// </summary>
        public string UserIP
        {
            set { _UserIP = value; }
            get { return _UserIP; }
        }
        #endregion

        #region UserOpen
        /// <summary>
        /// New members start enabled, because the default is true.
        /// </summary>
        private bool _UserOpen = true;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool UserOpen
        {
            set { _UserOpen = value; }
            get { return _UserOpen; }
        }
        #endregion

        #region UserTotal
        /// <summary>
        /// Starts at 0 and is plain storage; nothing here increments it.
        /// </summary>
        private int _UserTotal = 0;
        /// <summary>
        /// 统计数(只在新增时写入)
        /// </summary>
        public int UserTotal
        {
            set { _UserTotal = value; }
            get { return _UserTotal; }
        }
        #endregion
    }
}
