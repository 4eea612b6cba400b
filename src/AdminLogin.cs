/*
 * Handles the login page's AJAX requests. type=login tries an admin login and writes an empty
 * string on success or an error text on failure, while type=logout signs the admin out. Failed
 * attempts are counted per client IP in the cache, and reaching the configured limit calls
 * SaveConfigBase(3) and returns the lock message.
 */
using System;
using peldarel.start.DAL;
using peldarel.start;

namespace peldarel.start
{
    //后台登录页
    public class AdminLogin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //非回发
            if (!this.IsPostBack)
            {
                string type = UtilsRequest.QueryString("type");
                switch (type)
                {
                    //登录
                    case "login":
                        UtilsRequest.Write(this.AjaxLogin());
                        break;
                    //退出登录
                    case "logout":
                        UserLogin.Logout("admin");
                        break;
                }
            }
        }
        //登录
        string AjaxLogin()
        {
            if (!UserLogin.AdminLogin())
            {
                // Failures are counted only when IPLockedCount is above zero, so zero or less
                // disables counting.
                if (ConfigBase.Entity.IPLockedCount > 0)
                {
                    //如果IP失败次数达到设置，则关存数据为失败次数
                    UtilsCache.Add("IPLocked" + UtilsRequest.IP(), this.IPLockedCount() + 1);
                    int count = this.IPLockedCount();
                    if (count > 0)
                    {
                        // With a limit of 3, the third failure gives 3 >= 3, so SaveConfigBase(3)
                        // runs; if that save fails, the plain error text is returned.
                        if (ConfigBase.Entity.IPLockedCount > 0 && count >= ConfigBase.Entity.IPLockedCount)
                        {
                            if (Config.SaveConfigBase(3))
                            {
                                return "登录超限,IP锁定!";
                            }
                        }
                    }
                }
                return "登录失败,账户/密码错误!";
            }
            return string.Empty;
        }

        //判断密钥是否填写
        void CDKeyInit()
        {
            //判断正确密钥
            if (ConfigBase.CDKeyTech())
            {
                if (Config.SaveConfigBase(2))
                {
                    UtilsRequest.Redirect("login.aspx");
                }
            }
            //判断密钥
            if (!ConfigBase.CDKeyValidate())
            {
                UtilsRequest.Write("密钥错误!");
            }
        }

        //IP失败多少次
        int IPLockedCount()
        {
            // A missing cache entry counts as zero failures.
            int count = 0;
            if (UtilsCache.Exists("IPLocked" + UtilsRequest.IP()))
            {
                //读取IP失败次数
                count = UtilsAs.AsInt(UtilsCache.Value("IPLocked" + UtilsRequest.IP()).ToString());
            }
            return count;
        }
    }
}
