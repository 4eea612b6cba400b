using System.Configuration;
using System.Reflection;

namespace peldarel.start
{
    /// <summary>
    /// Copyright
    /// </summary>
    public class Copyright
    {

        /// <summary>
        /// 系统目录(除此之外均为自定义模型目录)
        /// </summary>
        public const string _SystemDir = ",admins,app_data,bin,style,templates,upfiles,web,";
        /// <summary>
        /// 系统保留文件
        /// </summary>
        public const string _SystemFile = ",ajax.aspx,checkout.aspx,default.aspx,web.config,robots.txt,remark.txt,favicon.ico,";
        /// <summary>
        /// 系统文件名
        /// </summary>
        public const string _SystemPage = "contact|onlineorder|sitemap|login|register|backpwd|shopcart|shopaddress|shoppayment|shopsuccess";
        /// <summary>
        /// 会员中心导航页
        /// </summary>
        public const string _MemberPage = "index|updateedit|updatepwd|updateaddress|logout|collection|shopindent|shopindentinfo|shopaddress|shopaddressinfo";
        /// <summary>
        /// 默认的搜索词
        /// </summary>
        public const string _SearchKey = "请输入搜索关键词";
        /// <summary>
        /// 技术支持
        /// </summary>
        public static readonly string _TechName = ConfigurationManager.ConnectionStrings["TechName"].ToString();
        /// <summary>
        /// Read from the same connectionStrings section as _TechName; AssemblyWeb returns this
        /// value unchanged.
        /// </summary>
        public static readonly string _TechUrl = ConfigurationManager.ConnectionStrings["TechUrl"].ToString();
        /// <summary>
        /// 订单状态
        /// </summary>
        public static readonly string[] _IndentState = { "等待付款", "付款成功", "付款失败", "订单取消", "已发货", "订单完成" };
        /// <summary>
        /// 支付接口
        /// </summary>
        public static readonly string[] _PaymentInterface = { "alipay" };

        #region#AssemblyAttributes
        /// <summary>
        /// 程序集名称
        /// </summary>
        public static string AssemblyTitle()
        {
            // Passing false skips inherited attributes, so only attributes declared on this
            // assembly are returned.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            // When no title attribute is declared, the title falls back to the assembly file name
            // without its extension, taken from CodeBase. For example, a CodeBase ending in
            // /bin/Site.dll gives Site.
            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                return titleAttribute.Title;
            } return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }
        /// <summary>
        /// 公司名称
        /// </summary>
        public static string AssemblyCompany()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            // Unlike AssemblyTitle there is no fallback: the first element is cast directly, so
            // the assembly must declare AssemblyCompanyAttribute.
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }
        /// <summary>
        /// 产品名称
        /// </summary>
        public static string AssemblyProduct()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // Like AssemblyCompany, this assumes the product attribute is present.
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }
        /// <summary>
        /// 产品版本
        /// </summary>
        public static string AssemblyVersion()
        {
            // Returned as a constant; the assembly's version attributes are not read.
            return "1.0.0";
        }
        /// <summary>
        /// 是否为正式授权
        /// </summary>
        public static string AssemblyVip()
        {
            // The first label is returned when ConfigBase.CDKeyValidate returns true, the second
            // otherwise.
            return ConfigBase.CDKeyValidate() ? "商用版" : "免费版";
        }
        /// <summary>
        /// 产品版权
        /// </summary>
        public static string AssemblyCopyright()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }
        /// <summary>
        /// 产品网站
        /// </summary>
        public static string AssemblyWeb()
        {
            return _TechUrl;
        }
        #endregion
    }
}
