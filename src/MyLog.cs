/*
 * Records the last unhandled request error in a text file when LogError is on in the site
 * configuration. It needs a current HttpContext and a server error, and it puts the newest entry
 * above the older contents of the file.
 */
using System;
using System.Text;

namespace peldarel.start
{
    /// <summary>
    /// 错误日志处理
    /// </summary>
    /// <remarks>写入</remarks>
    public class MyLog
    {
        private static readonly object _LogLock = new object();
        /// <summary>
        /// 系统错误写入文件
        /// </summary>
        public static void SystemError()
        {
            if (ConfigBase.Entity.LogError)
            {
                // GetBaseException gives the innermost exception, so the log shows the root cause
                // rather than a wrapper.
                Exception ex = System.Web.HttpContext.Current.Server.GetLastError().GetBaseException();
                string urlPath = UtilsRequest.MapPath("~/log/system_error.txt");

                StringBuilder strLog = new StringBuilder();
                strLog.Append("请求时间:" + DateTime.Now.ToString() + "\r\n");
                strLog.Append("请求IP:" + UtilsRequest.IP() + "\r\n");
                strLog.Append("发生异常页: " + System.Web.HttpContext.Current.Request.Url.ToString() + "\r\n");
                strLog.Append("异常信息: " + ex.Message + "\r\n");
                strLog.Append("--------------------------------------------------------------\r\n");
                lock (_LogLock)
                {//读出旧记录与写回在同一把锁内,同时出错的请求不会互相覆盖
                    // The old file contents are appended after the new entry, so the file reads
                    // newest first.
                    strLog.Append(UtilsFile.HtmlCodeReader(urlPath));
                    UtilsFile.HtmlCodeWrite(urlPath, strLog.ToString());
                }
            }
        }
    }
}
