namespace peldarel.start
{
    using System.Web;
    using System.Net.Mail;
    using System.Net.Configuration;
    using System.Web.Configuration;
    using System.Data.SqlClient;
    using peldarel.start;
    using System.Threading;
    using System.Web.UI;

    /// <summary>
    /// MailServer。  
    /// </summary>
    public class ConfigEmailSmtp
    {
        #region 辅助方法
        /// <summary>
        /// 文件名,参数类型,参数值,返回类型
        /// </summary>
        public const string _FileName = "ConfigEmailSmtp";

        /// <summary>
        /// 返回实体
        /// </summary>
        public static ModelConfigEmailSmtp Entity()
        {
            // Returns the stored settings object; callers that change it must not assume they hold
            // a private copy.
            return Config.Entity<ModelConfigEmailSmtp>(_FileName);
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        public static bool SaveConfigEmailSmtp()
        {
            //获取接口
            ModelConfigEmailSmtp i = Entity();
            //获取表单里的值
            i = UtilsData.GetEntityForm<ModelConfigEmailSmtp>(i, "SendMode,SmtpSSL,SmtpService,SmtpPort,SmtpEmail,SmtpAccount,SmtpPwd,ToEmail,ToTitle,ToContent,EmailAdmin,SendConfig");
            // Only the fields named in the list above are taken from the form; the rest keep their
            // stored values.
            return UtilsData.SerializerSave(i, Config.FilePath(_FileName));
        }

        /// <summary>
        /// 邮件发送方法
        /// </summary>
        /// <param name="toemail">对方邮箱地址</param>
        /// <param name="title">邮件标题</param>
        /// <param name="content">邮件内容</param>
        public static void SendEmail(string toemail, string title, string content)
        {
            // The recipient, title and body are written onto a fresh copy of the stored settings
            // before it is handed to the worker thread, so the cached settings stay unchanged.
            ModelConfigEmailSmtp i = UtilsData.SerializerT<ModelConfigEmailSmtp>(Config.FilePath(_FileName)) ?? new ModelConfigEmailSmtp();
            i.ToEmail = toemail;
            i.ToTitle = title;
            i.ToContent = content;
            // Sending runs on a new thread so the request is not blocked by the mail server;
            // errors there are caught on that thread and not reported back to the caller.
            Thread Work = new Thread(o => { try { SendEmail(o); } catch (System.Exception) { } });  //启用线程。  
            Work.Start(i);
        }
        /// <summary>
        /// 邮件发送方法
        /// </summary>
        /// <param name="obj">配置对象</param>
        public static void SendEmail(object obj)
        {
            ModelConfigEmailSmtp i = (ModelConfigEmailSmtp)obj;
            // SendMode true uses System.Net.Mail; false uses the JMail COM component with the same
            // settings.
            if (i.SendMode)
            {
                //发件者
                MailAddress fromemail = new MailAddress(i.SmtpEmail);
                //收件者
                MailAddress toemail = new MailAddress(i.ToEmail);
                MailMessage message = new MailMessage(fromemail, toemail);
                message.IsBodyHtml = true;
                message.Subject = i.ToTitle;
                message.Body = i.ToContent;
                SmtpClient smtp = new SmtpClient(i.SmtpService);
                // The Credentials set below are what the server sees (Mono's SmtpClient throws on true).
                smtp.UseDefaultCredentials = false;
                //是否加密
                smtp.EnableSsl = i.SmtpSSL;
                //端口
                smtp.Port = i.SmtpPort;
                // The password is stored encoded and decoded only at send time.
                smtp.Credentials = new System.Net.NetworkCredential(i.SmtpAccount, UtilsSafe.Decode(i.SmtpPwd));
                using (message) using (smtp) smtp.Send(message);
            }
            else
            {
                jmail.Message msg = new jmail.MessageClass();
                // Silent makes JMail report failure through its return value instead of raising
                // errors, and that value is not checked.
                msg.Silent = true;
                msg.Logging = true;
                msg.Charset = "UTF-8";
                msg.ContentType = "text/html";
                msg.AddRecipient(i.ToEmail, "", "");//收件人
                msg.From = i.SmtpEmail;//发件人
                msg.MailServerUserName = i.SmtpAccount;//smtp的用户名
                msg.MailServerPassWord = UtilsSafe.Decode(i.SmtpPwd);//smtp的密码
                msg.Subject = i.ToTitle;//邮件主题
                msg.Body = i.ToContent;//邮件正文
                msg.Send(i.SmtpService, false);//服务器地址
                msg.Close();
            }
            //线程休眠10秒
            Thread.Sleep(10000);
        }
        #endregion
    }
}
