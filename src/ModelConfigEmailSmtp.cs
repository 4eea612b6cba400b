namespace peldarel.start
{
    #region 引用命名
    using System;
    using System.Web;
    using System.Xml.Serialization;
    #endregion

    /// <summary>
    /// Serialized to the ConfigEmailSmtp file; the property names must match the field list read in
    /// SaveConfigEmailSmtp.
    /// </summary>
    [Serializable]
    public class ModelConfigEmailSmtp : IConfig
    {
        #region 字段赋值

        /// <summary>
        /// 发送方式
        /// </summary>
        public bool SendMode
        {
            // Defaults to true, so a new configuration sends through System.Net.Mail.
            get { return _sendMode; }
            set { _sendMode = value; }
        }
        /// <summary>
        /// 是否需要验证SSL加密
        /// </summary>
        public bool SmtpSSL
        {
            get { return _smtpSSL; }
            set { _smtpSSL = value; }
        }

        /// <summary>
        /// SMTP服务器
        /// </summary>
        public string SmtpService
        {
            get { return _smtpService; }
            set { _smtpService = value; }
        }
        /// <summary>
        /// SMTP服务器端口SmtpPort
        /// </summary>
        public int SmtpPort
        {
            // Defaults to 25, the standard unencrypted SMTP port.
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }
        /// <summary>
        /// 发件人邮箱
        /// </summary>
        public string SmtpEmail
        {
            get { return _smtpEmail; }
            set { _smtpEmail = value; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string SmtpAccount
        {
            get { return _smtpAccount; }
            set { _smtpAccount = value; }
        }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string SmtpPwd
        {
            get { return _smtpPwd; }
            set { _smtpPwd = value; }
        }
        /// <summary>
        /// 收件人地址
        /// </summary>
        public string ToEmail
        {
            // ToEmail, ToTitle and ToContent hold the message being sent; they are filled in per
            // call by SendEmail.
            get { return _ToEmail; }
            set { _ToEmail = value; }
        }
        /// <summary>
        /// 收件人标题
        /// </summary>
        public string ToTitle
        {
            get { return _ToTitle; }
            set { _ToTitle = value; }
        }
        /// <summary>
        /// 收件人内容
        /// </summary>
        public string ToContent
        {
            get { return _ToContent; }
            set { _ToContent = value; }
        }
        /// <summary>
        /// 邮件接收人帐户
        /// </summary>
        public string EmailAdmin
        {
            get { return _EmailAdmin; }
            set { _EmailAdmin = value; }
        }
        /// <summary>
        /// 发送配置
        /// </summary>
        public string SendConfig
        {
            get { return _SendConfig; }
            set { _SendConfig = value; }
        }

        //字段变量
        //--------------------BEGIN--------------------
        /// <summary>
        /// 发送方式
        /// </summary>
        private bool _sendMode = true;
        /// <summary>
        /// SMTP服务器
        /// </summary>
        private string _smtpService = "";
        /// <summary>
        /// 用户名
        /// </summary>
        private string _smtpAccount = "";
        /// <summary>
        /// SMTP服务器端口
        /// </summary>
        private int _smtpPort = 25;
        /// <summary>
        /// 用户密码
        /// </summary>
        private string _smtpPwd = "";
        /// <summary>
        /// 发件人邮箱
        /// </summary>
        private string _smtpEmail = "";
        /// <summary>
        /// 是否需要验证SSL加密
        /// </summary>
        private bool _smtpSSL = false;


        /// <summary>
        /// 对方邮箱地址
        /// </summary>
        private string _ToEmail = "";
        /// <summary>
        /// 邮件标题
        /// </summary>
        private string _ToTitle = "";
        /// <summary>
        /// 邮件内容
        /// </summary>
        private string _ToContent = "";
        /// <summary>
        /// 接收帐户
        /// </summary>
        private string _EmailAdmin = string.Empty;
        /// <summary>
        /// 发送配置
        /// </summary>
        private string _SendConfig = string.Empty;
        //--------------------END--------------------


        #endregion
    }
}
