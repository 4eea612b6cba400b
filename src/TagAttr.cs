/*
 * Reads the attributes of a {cms:list} or {cms:info} template tag into public fields. Each
 * attribute is extracted by regex and passed to UtilsAs together with the same-named value from
 * the current request's query string. List fills the list fields and builds a pager; Info fills
 * only type, id, key, menuid and categoryid, so the fields it skips keep whatever an earlier call
 * or the initializers left.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace peldarel.start
{
    /// <summary>
    /// peldarel.start：标签支持属性
    /// </summary>
    public class TagAttr
    {
        public void List(string htmlcode)
        {
            // The pattern is case-insensitive and single-line, and its lookbehind needs the tag
            // opener, then any characters except '}', then whitespace and the attribute name. This
            // means an attribute counts only inside an opening tag, and the first list tag that
            // carries it wins. For {cms:list type="news" topid="3"} the match is "news"; a missing
            // attribute gives an empty string.
            this.type = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stype=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("type"));
            // The required leading whitespace keeps \sid= from matching inside topid= or
            // categoryid=. The '=' directly after the name keeps it from matching ids=.
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("id"));
            this.topid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\stopid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("topid"));
            this.ids = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sids=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("ids"));
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\scategoryid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("categoryid"));
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\smenuid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("menuid"));
            this.hot = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\shot=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("hot"));
            this.key = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\skey=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("key"));
            this.orderby = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:list[^}]*\\sorderby=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("orderby"));
            // Unlike the other fields, the pager reads neither htmlcode nor the query string; it
            // always comes from configuration.
            this.pager = Config.EntityConfigPager(MyLanguages.Value(""));
        }

        public void Info(string htmlcode)
        {
            this.type = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\stype=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("type"));
            this.id = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\sid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("id"));
            this.key = UtilsAs.AsString(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\skey=[\"]).*?(?=\")").Value, UtilsRequest.QueryString("key"));
            this.menuid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\smenuid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("menuid"));
            this.categoryid = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:info[^}]*\\scategoryid=[\"]).*?(?=\")").Value, UtilsRequest.QueryInt("categoryid"));
        }

        //====================================================================通用参数
        /// <summary>
        /// 类型
        /// </summary>
        public string type = string.Empty;
        /// <summary>
        /// ID
        /// </summary>
        public int id = 0;
        /// <summary>
        /// 顶级ID
        /// </summary>
        public int topid = 0;
        /// <summary>
        /// 指定id：多个以半角逗号分开
        /// </summary>
        public string ids = string.Empty;
        /// <summary>
        /// 栏目id
        /// </summary>
        public int menuid = 0;
        /// <summary>
        /// 二级栏目id
        /// </summary>
        public int categoryid = 0;
        /// <summary>
        /// 固顶
        /// </summary>
        public int hot = 0;
        /// <summary>
        /// 排序方式
        /// </summary>
        public string orderby = string.Empty;
        /// <summary>
        /// 特殊参数
        /// </summary>
        public string key = string.Empty;
        /// <summary>
        /// 分页
        /// </summary>
        public ModelConfigPager pager = null;
    }
}
