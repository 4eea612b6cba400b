using System;
using System.Web;
using System.Web.Security;
namespace peldarel.start
{	
	/// <summary>
	/// COOKIE操作类
	/// </summary>
	public class UtilsCookie
	{
		/// <summary>
		/// 添加Cookie值
		/// </summary>
		/// <param name="cookieName">名称</param>
		/// <param name="val">值</param>
		/// <param name="keepMinutes">保存分钟数</param>
		public static void Add(string cookieName, string val, int keepMinutes)
		{
			HttpCookie cookie = new HttpCookie(cookieName);
			// The value is URL encoded so separators and non-ASCII text survive the cookie header.
			// Value() decodes it on read.
			cookie.Value = HttpUtility.UrlEncode(val);
			// When keepMinutes is zero or negative no expiry is set, which makes this a session
			// cookie.
			if (keepMinutes>0)
				cookie.Expires = DateTime.Now.AddMinutes(keepMinutes);
			HttpContext.Current.Response.Cookies.Add(cookie);
			// 同一请求中随后读取即可取到新值(Mono 的 Response.Cookies 不同步到 Request.Cookies)
			HttpContext.Current.Request.Cookies.Set(cookie);
		}

		/// <summary>
		/// 删除 Cookie
		/// </summary>
		/// <param name="cookieName">Cookie name</param>
		public static void Delete(string cookieName)
		{
			HttpCookie cookie = new HttpCookie(cookieName);
            cookie.Value = string.Empty;
			// A date one year back makes the browser drop the cookie at once.
			cookie.Expires = System.DateTime.Now.AddYears(-1);
			HttpContext.Current.Response.AppendCookie(cookie);
		}

		/// <summary>
		/// Cookie是否存在
		/// </summary>
		/// <param name="cookieName">Cookie name</param>
		/// <returns></returns>
		public static bool Exists(string cookieName)
		{
            return HttpContext.Current.Request.Cookies[cookieName] != null;
		}
		
		/// <summary>
		/// 读取Cookie值
		/// </summary>
		/// <param name="cookieName">Cookie名称</param>
		/// <returns>返回Cookie值</returns>
		public static string Value(string cookieName)
		{
            if (Exists(cookieName))
               return HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies[cookieName].Value);
		    else
               return string.Empty;
		}

        /// <summary>
        /// 登陆成功后的写Cookie
        /// </summary>
        /// <param name="userName">登陆名用作Cookie名称</param>
        /// <param name="val">写入Cookie的值</param>
        /// <param name="keepMinutes">保存分钟数</param>
        public static void SetFormsCookie(string userName, string val, int keepMinutes)
        {
            // The cookie is named after the login name, and it holds only the encoded value.
            Add(userName, UtilsSafe.SetEncode(val), keepMinutes);
            // 登录Cookie不给页面脚本读取
            HttpContext.Current.Response.Cookies[userName].HttpOnly = true;
        }

        /// <summary>
        /// 取出Cookie取出Form密文
        /// </summary>
        /// <param name="userName">登陆名用作Cookie名称</param>
        /// <returns>返回Cookie解密值</returns>
        public static string GetFormsCookie(string userName)
        {
            return UtilsSafe.SetDecode(Value(userName));
        }

        /// <summary>
        /// 登陆成功后的写Cookie
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="roles"></param>
        /// <param name="keepMinutes"></param>
        /// <param name="isPersistent"></param>
        public static void SetFormsCookie(string userName, string roles, int keepMinutes, bool isPersistent)
        {
            // A zero lifetime falls back to 120 minutes, so the ticket and the cookie never expire
            // at the moment they are issued.
            if (keepMinutes == 0)
                keepMinutes = 120;
            HttpContext context = HttpContext.Current;
            // This call writes the standard forms cookie first. The encrypted ticket cookie added
            // under the same name then replaces it in the response.
            FormsAuthentication.SetAuthCookie(userName, isPersistent);
            // The roles string rides in the ticket's user data, and the ticket expiry matches the
            // cookie expiry set below for a persistent login; otherwise the cookie ends with the browser.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, userName, DateTime.Now, DateTime.Now.AddMinutes(keepMinutes), isPersistent, roles);
            string cookieStr = FormsAuthentication.Encrypt(ticket);
            //加密用户ID和角色到一个Cookie
            HttpCookie ck = new HttpCookie(FormsAuthentication.FormsCookieName, cookieStr);
            ck.HttpOnly = true;
            ck.Secure = FormsAuthentication.RequireSSL;
            if (isPersistent)
                ck.Expires = DateTime.Now.AddMinutes(keepMinutes);
            context.Response.Cookies.Add(ck);
        }

        /// <summary>
        /// 清除FormCookies的值
        /// </summary>
        public static void ClearFormsCookie()
        {
            // The browser cookie is overwritten with an expired one before SignOut, so the
            // response both expires the cookie and ends the forms session.
            Delete(FormsAuthentication.FormsCookieName);
            FormsAuthentication.SignOut();
        }

    }
}
