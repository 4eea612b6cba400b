/*
 * Supplies site-wide configuration, image URLs, host-key checks, IP blocking and 301 redirects,
 * all built on one cached ModelConfigBase. Entity loads that object from the ConfigBase file on a
 * cache miss and stores it under one cache key, so every other member reads the same instance
 * through Entity. Domain and the image helpers turn configured hosts into URL prefixes. The CDKey
 * methods hash a host name and compare the result with the stored key. IPValidate and Url301 act
 * on the current request, writing output or ending the response.
 */
using System;
using System.Text;

namespace peldarel.start
{
    /// <summary>
    /// 基础配置文件https://msdn.microsoft.com/zh-cn/library/1dht9d14(v=vs.110).aspx
    /// </summary>
    public class ConfigBase
    {
        /// <summary>
        /// 缓存名称
        /// </summary>
        private const string _CacheName = "ConfigWebSite";
        /// <summary>
        /// 移动版路径
        /// </summary>
        public const string _MobilePath = "m/";
        /// <summary>
        /// 上传附件的目录名称
        /// </summary>
        public const string _UpFiles = "upfiles";
        /// <summary>
        /// CDKEY密钥默认值
        /// </summary>
        public const string _CDKEYDefault = "YOUR_CDKEY_DEFAULT";
        #region CURD
        /// <summary>
        /// 域名
        /// </summary>
        public static string Domain
        {
            get
            {
                // Read through Entity on each call, so it reflects whatever configuration is
                // cached at that moment.
                return ConfigBase.Entity.Domain;
            }
        }
        /// <summary>
        /// 移动端域名
        /// </summary>
        public static string DomainMobile
        {
            get
            {
                return ConfigBase.Entity.MobileDomain;
            }
        }
        /// <summary>
        /// 配置对象
        /// </summary>
        public static ModelConfigBase Entity
        {
            get
            {
                ModelConfigBase model = new ModelConfigBase();
                // The cache is checked first, so the configuration file is read only when nothing
                // is stored under the cache key.
                model = UtilsCache.Value(_CacheName) as ModelConfigBase;
                if (model == null)
                {
                    // The same path is used to load the object and is handed to UtilsCache.Add
                    // along with it.
                    string file = Config.FilePath("ConfigBase");//缓存依赖文件
                    model = UtilsData.SerializerLoad(typeof(ModelConfigBase), file) as ModelConfigBase;
                    // A missing or unreadable file still yields a default object, so callers of
                    // Entity never receive null; that default is added to the cache like a loaded
                    // one.
                    if (model == null) model = new ModelConfigBase();
                    UtilsCache.Add(_CacheName, model, file);
                }
                return model;
            }
        }
        /// <summary>
        /// 资源文件目录
        /// </summary>
        public static string UpfilesDir()
        {
            // Physical server path of the upload folder, for file-system access rather than URLs.
            return UtilsRequest.MapPath("~/upfiles/");
        }
        /// <summary>
        /// 资源文件根域名
        /// </summary>
        public static string UpfilesDomain()
        {
            // Plain concatenation with no separator added, so the prefix depends on what Domain
            // ends with.
            return ConfigBase.Domain + "upfiles/";
        }
        /// <summary>
        /// 获取一张图片
        /// </summary>
        public static string Image(string image)
        {
            return UtilsFile.Image(ConfigBase.UpfilesDomain(), image);
        }
        /// <summary>
        /// 获取一张缩略图
        /// </summary>
        public static string ImageThumbs(string image)
        {
            return UtilsFile.ImageThumbs(ConfigBase.UpfilesDomain(), image);
        }
        /// <summary>
        /// 获取图片列表中的某一张图片
        /// </summary>
        public static string Image(string imageList, int imageIndex)
        {
            // ImageDefault picks one entry of the list by index, which then goes through the
            // single-image overload so it gets the same upload prefix.
            return ConfigBase.Image(UtilsFile.ImageDefault(imageList, imageIndex));
        }
        /// <summary>
        /// 获取图片列表中的某一张缩略图
        /// </summary>
        public static string ImageThumbs(string imageList, int imageIndex)
        {
            return ConfigBase.ImageThumbs(UtilsFile.ImageDefault(imageList, imageIndex));
        }
        /// <summary>
        /// 获取单张图片(默认取指定的图片,没有时取列表中的某一张图片)
        /// </summary>
        public static string Image(string image, string imageList, int imageIndex)
        {
            // Only an exactly empty string switches to the list entry; a null image goes straight
            // to Image(null).
            return image == string.Empty ? ConfigBase.Image(UtilsFile.ImageDefault(imageList, imageIndex)) : ConfigBase.Image(image);
        }
        /// <summary>
        /// 获取单张缩略图(默认取指定的图片,没有时取列表中的某一张图片)
        /// </summary>
        public static string ImageThumbs(string image, string imageList, int imageIndex)
        {
            return image == string.Empty ? ConfigBase.ImageThumbs(UtilsFile.ImageDefault(imageList, imageIndex)) : ConfigBase.ImageThumbs(image);
        }
        #region 域名授权
        /// <summary>
        /// 生成加密字符串
        /// </summary>
        /// <returns>字符串密钥</returns>
        public static string CDKey()
        {
            // The key is derived from the current request host, so the same site reached through
            // another host name yields a different key.
            string pwd = UtilsRequest.Host();
            return CDKey(pwd);
        }
        /// <summary>
        /// 生成加密字符串
        /// </summary>
        /// <returns>字符串密钥</returns>
        public static string CDKey(string pwd)
        {
            // Uses fixed start and length arguments of 2 and 16, so keys made here can be compared
            // with one another.
            return CDKey(pwd, 2, 16);
        }
        /// <summary>
        /// 生成加密字符串
        /// </summary>
        /// <param name="password">加密字符</param>
        /// <param name="start">截取开始位置</param>
        /// <param name="length">截取长度</param>
        /// <returns>字符串密钥</returns>
        public static string CDKey(string password, int start, int length)
        {
            // Hashes in two stages, first EncryptBase64AndMD5 then MD5 with the start and length
            // arguments, and lowercases the result so comparisons do not depend on case.
            return UtilsSafe.MD5(UtilsSafe.EncryptBase64AndMD5(password), start, length).ToLower();
        }
        /// <summary>
        /// 验证是否授权成功
        /// </summary>
        public static bool CDKeyValidate()
        {
            // Compares the stored key with one freshly derived from the host of this request; this
            // is exact string equality.
            return ConfigBase.Entity.CDKey == CDKey();
        }
        /// <summary>
        /// 是否为测试CDKey
        /// </summary>
        public static bool CDKeyTech()
        {
            string pwdTech = UtilsRequest.QueryString("cdkey");
            // Test mode needs a non-empty cdkey query value whose derived key equals the
            // _CDKEYDefault constant.
            if (pwdTech != string.Empty && CDKey(pwdTech) == ConfigBase._CDKEYDefault)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 显示授权信息
        /// </summary>
        public static void CDKeyWebInfo()
        {
            // Writes nothing unless the test-mode check passes, so normal visitors see no output
            // from this method.
            if (ConfigBase.CDKeyTech())
            {
                StringBuilder strWeb = new StringBuilder();
                strWeb.AppendFormat("域名：{0}<br />", ConfigBase.Entity.Host);
                strWeb.AppendFormat("授权：{0}<br />", ConfigBase.CDKeyValidate()?"正确":"未授权");


                //遍历文件--------------
                System.IO.DirectoryInfo _rootDir = new System.IO.DirectoryInfo(UtilsRequest.MapPath());
                //获取根目录的文件夹
                System.IO.DirectoryInfo[] childrenDirs = _rootDir.GetDirectories();
                // Scans the top-level folders of the site root, comparing lowercased names. For
                // example, with folders "Admins", "bin" and "panel", "admins" is reported
                // directly, "bin" is skipped by the exclusion list, and "panel" is reported only
                // if it contains html/web.config.
                foreach (System.IO.DirectoryInfo d in childrenDirs)
                {
                    if (d.Name.ToLower() == "admins")
                    {
                        strWeb.AppendFormat("后台：{0}<br />", "admins");
                    }
                    else if (",admins,app_data,bin,style,templates,upfiles,web,".IndexOf(","+d.Name.ToLower()+",") == -1)
                    {
                        if (UtilsFile.ExistsFile(UtilsRequest.MapPath("~/" + d.Name.ToLower() + "/") + "html/web.config"))
                        {
                            strWeb.AppendFormat("后台：{0}<br />", d.Name.ToLower());
                            // Stops at the first non-excluded folder that has the file; the
                            // "admins" branch does not stop the loop, so both lines can appear.
                            break;
                        }
                    }
                }

                UtilsRequest.Write(strWeb.ToString());
            }
        }
        #endregion
        /// <summary>
        /// IP验证-不需要引用其它页面
        /// </summary>
        public static void IPValidate()
        {
            // Writes the configured message when the visitor's IP matches the block list but does
            // not end the response; the caller decides what happens next.
            if (ConfigBase.IPValidate(ConfigBase.Entity.IPList, UtilsRequest.IP()))
                UtilsRequest.Write(ConfigBase.Entity.IPText);
        }
        /// <summary>
        /// IP限制
        /// </summary>
        /// <param name="iplist">屏蔽的Ip列表</param>
        /// <param name="ip">验证的IP地址</param>
        public static bool IPValidate(string iplist, string ip)
        {
            // An empty list blocks nobody.
            if (iplist != string.Empty)
            {
                //输出IP
                string[] strip = UtilsString.Split(ip, ".");
                //输出IP段
                string[] stripList = UtilsString.Split(iplist, ",");
                for (int x = 0; x < stripList.Length; x++)
                {
                    //IP段
                    string[] strIPSecond = UtilsString.Split(stripList[x], ".");
                    int n = 0;//验证成功变量
                    for (int y = 0; y < strIPSecond.Length; y++)
                    {
                        //屏蔽多位IP段
                        if (strIPSecond[y] == "*")
                        {
                            return true;
                        }
                        else
                        {
                            // A list entry with more segments than the IP stops matching at the
                            // end of the IP.
                            if (strip.Length > y)
                            {
                                if (strIPSecond[y] == strip[y])
                                {
                                    n++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    //如果IPList的每段IP都匹配
                    if (n == 4)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 输出301跳转
        /// </summary>
        public static void Url301()
        {
            // Does nothing when no redirect hosts are configured.
            if (ConfigBase.Entity.Url301 != string.Empty)
            {
                string strHost = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_HOST"].ToLower();
                // Requests already on the configured host are never redirected, which keeps the
                // redirect from looping.
                if (strHost != ConfigBase.Entity.Host.ToLower())
                {
                    foreach (string strUrl in ConfigBase.Entity.Url301.Split(';'))
                    {
                        // The lowercased request host is compared with each semicolon-separated
                        // entry as written, so entries must be lowercase to match.
                        if (strHost == strUrl)
                        {
                            System.Web.HttpContext.Current.Response.StatusCode = 301;
                            System.Web.HttpContext.Current.Response.Status = "301 Moved Permanently";
                            // The target keeps the lowercased path but not the query string,
                            // because Request.Path does not include it; Response.End then stops
                            // the request.
                            System.Web.HttpContext.Current.Response.AddHeader("Location", "http://" + ConfigBase.Entity.Host.ToLower() + System.Web.HttpContext.Current.Request.Path.ToLower());
                            System.Web.HttpContext.Current.Response.End();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
