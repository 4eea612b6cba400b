/*
 * Turns the attributes of the {cms:page}, {cms:list}, {cms:with}, {cms:paging}, {cms:form} and
 * {cms:info} tags, plus the bracketed [attr] tag, into public fields. Each Init method pulls
 * attributes with the same regex form, converts numeric and boolean ones through UtilsAs, and
 * writes only the fields it reads. Every other field keeps its prior value, so one instance reused
 * for several tags carries values across calls. InitPaging alone also builds a pager from
 * configuration, chooses its URL from menuid or the request, and then lets tag attributes change
 * the pager's settings.
 */
using System.Text.RegularExpressions;
namespace peldarel.start
{
    /// <summary>
    /// 标签数据参数
    /// </summary>
    public class TagParm
    {
        //====================================================================通用参数    
        /// <summary>
        /// data链接/文件URL
        /// </summary>
        public string href = string.Empty;
        /// <summary>
        /// data数据类型
        /// </summary>
        public string type = string.Empty;
        /// <summary>
        /// data数据语言
        /// </summary>
        public string language = string.Empty;
        /// <summary>
        /// data数据ID
        /// </summary>
        public int id = 0;
        /// <summary>
        /// data顶级ID
        /// </summary>
        public int topid = 0;
        /// <summary>
        /// data指定id多个以半角逗号分开),{s:ids} JavaScript可用{s:ids|split|var:ids}分割便于js使用
        /// </summary>
        public string ids = string.Empty;
        /// <summary>
        /// data栏目id
        /// </summary>
        public int menuid = 0;
        /// <summary>
        /// data二级栏目id
        /// </summary>
        public int categoryid = 0;
        /// <summary>
        /// data数据限制
        /// </summary>
        public string limit = string.Empty;
        /// <summary>
        /// data固顶
        /// </summary>
        public int hot = 0;
        /// <summary>
        /// data排序方式
        /// </summary>
        public string orderby = string.Empty;
        /// <summary>
        /// data是否PC使用
        /// </summary>
        public bool pc = true;
        /// <summary>
        /// data模式
        /// </summary>
        public string mode = string.Empty;
        /// <summary>
        /// data样式
        /// </summary>
        public string style = string.Empty;
        /// <summary>
        /// data高度
        /// </summary>
        public string height = string.Empty;
        /// <summary>
        /// data随机时间/自动时间间隔
        /// </summary>
        public string time = string.Empty;
        /// <summary>
        /// data数据参数
        /// </summary>
        public string parm = string.Empty;
        /// <summary>
        /// data开关
        /// </summary>
        public bool on = false;
        /// <summary>
        /// data多播文本（需要KEY配对）
        /// </summary>
        public string texts = string.Empty;
        /// <summary>
        /// data多播链接（需要KEY配对）
        /// </summary>
        public string hrefs = string.Empty;
        /// <summary>
        /// data多播图片（需要KEY配对）
        /// </summary>
        public string images = string.Empty;
        /// <summary>
        /// data打开方式
        /// </summary>
        public string target = string.Empty;
        /// <summary>
        /// data特殊参数
        /// </summary>
        public string key = string.Empty;
        /// <summary>
        /// data标题字数
        /// </summary>
        public int len = 0;
        /// <summary>
        /// data标题补充
        /// </summary>
        public string lenstr = string.Empty;
        /// <summary>
        /// data总数量
        /// </summary>
        public int total = 0;
        /// <summary>
        /// data分页
        /// </summary>
        public ModelConfigPager pager = null;

        /// <summary>
        /// Html初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitHtml(string htmlcode)
        {
            // Only type, href and id are read from the {cms:page} tag. For {cms:page type="about"
            // href="/a.html"} the two strings become "about" and "/a.html", and the absent id
            // reaches UtilsAs.AsInt as an empty string with 0 as its second argument.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:page[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.href = Regex.Match(htmlcode, "(?is)(?<={cms:page[^}]*\\shref=[\"]).*?(?=\")").Value;
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:page[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
        }
        /// <summary>
        /// 列表初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitList(string htmlcode)
        {
            // Each pattern is case-insensitive, matches across line breaks and anchors on the
            // {cms:list opener followed by non-'}' characters and whitespace. The value runs up to
            // the next double quote, and the first list tag carrying the attribute wins. In
            // {cms:list type="news" topid="2" len="20"} type is "news", and \sid= does not match
            // topid= because whitespace must come directly before the name.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.mode = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\smode=[\"]).*?(?=\")").Value;
            // Language is kept as raw text with no fallback, so an absent attribute leaves it
            // empty.
            this.language = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slanguage=[\"]).*?(?=\")").Value;
            // Id and topid pass 0 explicitly, while categoryid, menuid, hot and len below use the
            // single-argument UtilsAs.AsInt overload.
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
            this.topid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stopid=[\"]).*?(?=\")").Value, 0);
            this.ids = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sids=[\"]).*?(?=\")").Value;
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\scategoryid=[\"]).*?(?=\")").Value);
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\smenuid=[\"]).*?(?=\")").Value);
            // Limit is stored as written, not parsed into a number.
            this.limit = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slimit=[\"]).*?(?=\")").Value;
            // The second arguments true here and false for on match the initializers of pc and on.
            this.pc = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\spc=[\"]).*?(?=\")").Value, true);
            this.time = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stime=[\"]).*?(?=\")").Value;
            this.on = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\son=[\"]).*?(?=\")").Value, false);
            this.hot = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\shot=[\"]).*?(?=\")").Value);
            this.orderby = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sorderby=[\"]).*?(?=\")").Value;
            // Len and lenstr are only stored here; no title is shortened in this class.
            this.len = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slen=[\"]).*?(?=\")").Value);
            this.lenstr = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slenstr=[\"]).*?(?=\")").Value;
            this.key = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\skey=[\"]).*?(?=\")").Value;
        }
        /// <summary>
        /// 列表初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitListWith(string htmlcode)
        {
            // Reads the same fields with the same conversions as InitList, but from a {cms:with}
            // tag. A {cms:list} tag in the same htmlcode is ignored by these patterns, and the
            // reverse also holds.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.mode = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\smode=[\"]).*?(?=\")").Value;
            this.language = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\slanguage=[\"]).*?(?=\")").Value;
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
            this.topid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\stopid=[\"]).*?(?=\")").Value, 0);
            this.ids = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\sids=[\"]).*?(?=\")").Value;
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\scategoryid=[\"]).*?(?=\")").Value);
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\smenuid=[\"]).*?(?=\")").Value);
            this.limit = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\slimit=[\"]).*?(?=\")").Value;
            this.pc = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\spc=[\"]).*?(?=\")").Value, true);
            this.time = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\stime=[\"]).*?(?=\")").Value;
            this.on = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\son=[\"]).*?(?=\")").Value, false);
            this.hot = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\shot=[\"]).*?(?=\")").Value);
            this.orderby = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\sorderby=[\"]).*?(?=\")").Value;
            this.len = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\slen=[\"]).*?(?=\")").Value);
            this.lenstr = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\slenstr=[\"]).*?(?=\")").Value;
            this.key = Regex.Match(htmlcode, "(?is)(?<={cms:with[^}]*\\skey=[\"]).*?(?=\")").Value;
        }

        /// <summary>
        /// 列表初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitPaging(string htmlcode, bool isPc)
        {
            // Fields come from the {cms:paging} tag. Topid, ids, limit, pc, mode, len and the
            // multi-item text fields are not touched and keep their earlier values.
            type = Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\stype=[\"]).*?(?=\")").Value;
            language = Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\slanguage=[\"]).*?(?=\")").Value;
            // Menuid and categoryid must be parsed before the pager URL is chosen below, because
            // that choice reads them.
            categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\scategoryid=[\"]).*?(?=\")").Value);
            menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\smenuid=[\"]).*?(?=\")").Value);
            time = Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\stime=[\"]).*?(?=\")").Value;
            hot = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\shot=[\"]).*?(?=\")").Value);
            orderby = Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sorderby=[\"]).*?(?=\")").Value;
            key = Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\skey=[\"]).*?(?=\")").Value;
            id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sid=[\"]).*?(?=\")").Value, 0);

            // Every call replaces any earlier pager with a fresh one from configuration, so
            // overrides from a previous InitPaging do not carry over. The pager has to exist
            // before the URL and attribute steps below write into it.
            pager = Config.EntityConfigPager(MyLanguages.Value(""));
            // Only a positive menuid selects the list-page URL. With menuid 5 and categoryid 0,
            // isPc true calls TagUrl.UrlListPage(5, 0) and false calls TagUrl.UrlMobileListPage(5,
            // 0); either result goes to URLWrite.
            if (menuid > 0)
            {
                if (isPc)
                    pager.URLWrite = TagUrl.UrlListPage(menuid, categoryid);
                else
                    pager.URLWrite = TagUrl.UrlMobileListPage(menuid, categoryid);
            }
            else if (UtilsRequest.QueryString("s") == "shopindent" || UtilsRequest.QueryString("s") == "shoplogistics" || UtilsRequest.QueryString("s") == "shopaddress")
            {
                // Reached only when menuid is 0 or less and the request's s parameter equals one
                // of the three listed values exactly, case included. The result goes to URLAddress
                // rather than URLWrite, and for any other s neither URL property is set here.
                pager.URLAddress = TagUrl.UrlMember(UtilsRequest.QueryString("s"));
            }
            // Each remaining pager setting goes through UtilsAs with the tag attribute first and
            // the pager's current value second, so a tag sets only what it names. For example,
            // pagesize="12" makes PageSize 12, and with no showpager attribute ShowPager is handed
            // its configured value back. These steps run after the URL step and leave URLWrite and
            // URLAddress as chosen.
            pager.ShowPager = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshowpager=[\"]).*?(?=\")").Value, pager.ShowPager);
            pager.PageIndex = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\spageindex=[\"]).*?(?=\")").Value, pager.PageIndex);
            pager.PageSize = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\spagesize=[\"]).*?(?=\")").Value, pager.PageSize);
            pager.NumberCount = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\snumbercount=[\"]).*?(?=\")").Value, pager.NumberCount);
            pager.ShowFirstLastText = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshowfirstlasttext=[\"]).*?(?=\")").Value, pager.ShowFirstLastText);
            pager.ShowPrevNextText = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshowprevnexttext=[\"]).*?(?=\")").Value, pager.ShowPrevNextText);
            pager.ShowCustomHtml = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshowcustomhtml=[\"]).*?(?=\")").Value, pager.ShowCustomHtml);
            pager.ShowNumberHtml = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshownumberhtml=[\"]).*?(?=\")").Value, pager.ShowNumberHtml);
            pager.ShowSelect = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sshowselect=[\"]).*?(?=\")").Value, pager.ShowSelect);
            // Text labels use UtilsAs.AsString, so attributes such as firsttext keep their raw
            // text, including any markup up to the first double quote.
            pager.FirstText = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sfirsttext=[\"]).*?(?=\")").Value, pager.FirstText);
            pager.PrevText = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\sprevtext=[\"]).*?(?=\")").Value, pager.PrevText);
            pager.NextText = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\snexttext=[\"]).*?(?=\")").Value, pager.NextText);
            pager.LastText = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\slasttext=[\"]).*?(?=\")").Value, pager.LastText);
            pager.CustomHtml = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:paging[^}]*\\scustomhtml=[\"]).*?(?=\")").Value, pager.CustomHtml);
        }

        /// <summary>
        /// 标签初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitTag(string htmlcode)
        {
            // Also reads the {cms:list} tag, but takes style, height, parm and the multi-item
            // texts, hrefs, images and target, and skips hot, orderby, len, lenstr and key.
            // Calling it after InitList on the same instance therefore keeps InitList's values for
            // those skipped fields.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.mode = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\smode=[\"]).*?(?=\")").Value;
            this.language = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slanguage=[\"]).*?(?=\")").Value;
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
            this.topid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stopid=[\"]).*?(?=\")").Value, 0);
            this.ids = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sids=[\"]).*?(?=\")").Value;
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\scategoryid=[\"]).*?(?=\")").Value);
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\smenuid=[\"]).*?(?=\")").Value);
            this.limit = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\slimit=[\"]).*?(?=\")").Value;
            this.pc = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\spc=[\"]).*?(?=\")").Value, true);
            this.style = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sstyle=[\"]).*?(?=\")").Value;
            this.height = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sheight=[\"]).*?(?=\")").Value;
            this.parm = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sparm=[\"]).*?(?=\")").Value;
            this.time = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stime=[\"]).*?(?=\")").Value;
            this.on = UtilsAs.AsBool(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\son=[\"]).*?(?=\")").Value, false);
            // Texts, hrefs and images are stored as raw strings; nothing here splits them or
            // checks that their item counts agree.
            this.texts = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stexts=[\"]).*?(?=\")").Value;
            this.hrefs = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\shrefs=[\"]).*?(?=\")").Value;
            this.images = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\simages=[\"]).*?(?=\")").Value;
            this.target = Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\starget=[\"]).*?(?=\")").Value;
        }

        /// <summary>
        /// 数据初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitForm(string htmlcode)
        {
            // Reads type, id and menuid from a {cms:form} tag, pairing each number with 0.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:form[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:form[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:form[^}]*\\smenuid=[\"]).*?(?=\")").Value, 0);
        }
        /// <summary>
        /// 数据初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitInfo(string htmlcode)
        {
            // Reads a {cms:info} tag and, besides the identifiers, takes len, lenstr and total.
            // Unlike TagAttr.Info, it consults no query-string value.
            this.type = Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\stype=[\"]).*?(?=\")").Value;
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\sid=[\"]).*?(?=\")").Value, 0);
            this.len = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\slen=[\"]).*?(?=\")").Value, 0);
            this.lenstr = Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\slenstr=[\"]).*?(?=\")").Value;
            this.key = Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\skey=[\"]).*?(?=\")").Value;
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\smenuid=[\"]).*?(?=\")").Value, 0);
            // Total is taken from the tag as written, not counted from any data.
            this.total = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\stotal=[\"]).*?(?=\")").Value, 0);
        }

        /// <summary>
        /// 字段初始化参数
        /// </summary>
        /// <param name="htmlcode"></param>
        public void InitAttr(string htmlcode)
        {
            // The [attr ...] form uses square brackets, so the '[' is escaped as a regex
            // metacharacter and the lookbehind stops at ']' instead of '}'. For [attr type="text"
            // limit="10"], type becomes "text" and limit "10".
            this.type = Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\stype=[\"]).*?(?=\")").Value;
            this.parm = Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\sparm=[\"]).*?(?=\")").Value;
            this.limit = Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\slimit=[\"]).*?(?=\")").Value;

            // Only type, parm, limit, id, menuid and categoryid are written here; every other
            // field keeps its earlier value.
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\sid=[\"]).*?(?=\")").Value);
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\smenuid=[\"]).*?(?=\")").Value);
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<=\\[attr[^\\]]*\\scategoryid=[\"]).*?(?=\")").Value);
        }
    }
}
