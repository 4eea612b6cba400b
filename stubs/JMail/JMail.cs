// Stand-in for the w3 JMail COM component (Dimac w3 JMail 4.x, interop namespace "jmail").
// The real component is a Windows COM server and cannot be had here; this stand-in provides only
// the members ConfigEmailSmtp.cs calls, and hands the message on to System.Net.Mail.SmtpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace jmail
{
    /// <summary>
    /// JMail 邮件对象接口(只含 ConfigEmailSmtp 用到的成员)
    /// </summary>
    public interface Message
    {
        /// <summary>为true时发送出错不抛出异常,只由Send返回false</summary>
        bool Silent { get; set; }
        /// <summary>是否记录日志(此替代品中只保存该值)</summary>
        bool Logging { get; set; }
        /// <summary>主题和正文的字符集,如 "UTF-8"</summary>
        string Charset { get; set; }
        /// <summary>正文类型,如 "text/html"</summary>
        string ContentType { get; set; }
        /// <summary>发件人地址</summary>
        string From { get; set; }
        /// <summary>SMTP登录用户名</summary>
        string MailServerUserName { get; set; }
        /// <summary>SMTP登录密码</summary>
        string MailServerPassWord { get; set; }
        /// <summary>主题</summary>
        string Subject { get; set; }
        /// <summary>正文</summary>
        string Body { get; set; }
        /// <summary>添加收件人</summary>
        /// <param name="emailAddress">收件人地址</param>
        /// <param name="recipientName">收件人名称</param>
        /// <param name="pgpKey">PGP密钥(不使用)</param>
        void AddRecipient(string emailAddress, string recipientName, string pgpKey);
        /// <summary>发送邮件</summary>
        /// <param name="mailServer">SMTP服务器,"host" 或 "host:port"(默认端口25)</param>
        /// <param name="enque">是否放入队列(此替代品总是立即发送)</param>
        bool Send(string mailServer, bool enque);
        /// <summary>关闭对象</summary>
        void Close();
    }

    /// <summary>
    /// JMail 邮件对象(用 System.Net.Mail.SmtpClient 发送)
    /// </summary>
    public class MessageClass : Message
    {
        private readonly List<MailAddress> _recipients = new List<MailAddress>();

        public bool Silent { get; set; }
        public bool Logging { get; set; }
        public string Charset { get; set; } = "UTF-8";
        public string ContentType { get; set; } = "text/plain";
        public string From { get; set; } = string.Empty;
        public string MailServerUserName { get; set; } = string.Empty;
        public string MailServerPassWord { get; set; } = string.Empty;
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;

        public void AddRecipient(string emailAddress, string recipientName, string pgpKey)
        {
            _recipients.Add(string.IsNullOrEmpty(recipientName) ? new MailAddress(emailAddress) : new MailAddress(emailAddress, recipientName));
        }

        public bool Send(string mailServer, bool enque)
        {
            try
            {
                string host = (mailServer ?? string.Empty).Trim();
                int port = 25;
                int colon = host.LastIndexOf(':');
                if (colon > -1)
                {
                    port = int.Parse(host.Substring(colon + 1));
                    host = host.Substring(0, colon);
                }
                Encoding encoding = Encoding.GetEncoding(string.IsNullOrEmpty(Charset) ? "UTF-8" : Charset);
                using (MailMessage message = new MailMessage())
                using (SmtpClient smtp = new SmtpClient(host, port))
                {
                    message.From = new MailAddress(From);
                    foreach (MailAddress to in _recipients) message.To.Add(to);
                    message.Subject = Subject;
                    message.Body = Body;
                    message.SubjectEncoding = encoding;
                    message.BodyEncoding = encoding;
                    message.IsBodyHtml = (ContentType ?? string.Empty).IndexOf("html", StringComparison.OrdinalIgnoreCase) > -1;
                    if (!string.IsNullOrEmpty(MailServerUserName))
                        smtp.Credentials = new NetworkCredential(MailServerUserName, MailServerPassWord);
                    smtp.Send(message);
                }
                return true;
            }
            catch (Exception)
            {
                if (!Silent) throw;
                return false;
            }
        }

        public void Close()
        {
            _recipients.Clear();
        }
    }
}
