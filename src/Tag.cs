/*
 * Renders one template page to the HTTP response by running its text through a fixed chain of
 * regex-driven tag passes. Init reads the template, expands {cms:page} includes, modules and
 * dynamic placeholders, then language text, request variables, info, form, banner/adv, list and
 * paging blocks, and finally {global.*}/{url.*} placeholders before stripping blank lines. Each
 * pass takes the whole string and returns a new one, so a tag produced by an earlier pass can be
 * expanded by a later one but not the reverse. List, paging and attribute blocks share
 * EachTag/EachHtml to cut out an [each] row template and splice rendered rows back in.
 * Cross-request state lives in the cache: the language text table, and the rendered PC index page
 * when IndexCache is positive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using peldarel.start.DAL;
using peldarel.start.Pay;

namespace peldarel.start
{/// <summary>
/// 标签类
/// </summary>
public class Tag
{/// <summary>
 /// 打印标签模板
 /// </summary>
 /// <param name="page">模板名称</param>
 /// <param name="isPc">电脑版,手机版</param>
 public static void Init(string page, bool isPc)
 { //读模板
  // The path is the language-specific template folder for PC or mobile plus the page name; an
  // empty read is treated as a missing page, so an existing but empty template also ends in the
  // 404 message.
  string html = UtilsFile.HtmlCodeReader(MyTemplates.TemplatesPathLanguage(isPc) + page);
  // The pass order below matters: Using runs first so included and module files join the text
  // before the other passes scan it, and Global runs near the end so placeholders brought in by
  // modules or list rows still get replaced. The PC index page is cached under CacheIndex after
  // all passes, only when no entry exists yet; nothing here reads it back.
  if (html != string.Empty)
  {//调用模板
   // Using and Dynamic both scan {cms:page ... /} tags: Using handles include and module and
   // leaves other types in place, so Dynamic can still find dynamic tags afterwards.
   html = Using(html, isPc);
   //动态页面
   html = Dynamic(html);
   //替换语言独具样式
   html = LanguageText(html);
   //替换请求变量
   html = TagCommon.RequestForm(html);
   //替换循环标签
   html = DataInfo(html, isPc);
   //替换表单标签
   html = DataForm(html);
   //替换附属标签
   html = DataList(html);
   //替换列表标签
   html = DataList(html, isPc);
   //分页标签
   html = DataPaging(html, isPc);
   //替换全局标签
   html = Global(html, isPc);
   //清空空格标签
   html = ClearSpace(html);
   //首页缓存
   if (isPc && page == "index.html" && ConfigBase.Entity.IndexCache > 0 && !UtilsCache.Exists("CacheIndex"))
   { UtilsCache.Add("CacheIndex", html, ConfigBase.Entity.IndexCache);
   }
  }
  else
  {//错误提示
   // Both the shown template location and the request URL are HTML-encoded before being written
   // into the error text.
   html = "404错误: " + HttpUtility.HtmlEncode(MyTemplates.Item(isPc) + "\\html\\" + page) + "<br />" + HttpUtility.HtmlEncode(UtilsRequest.Url());
  }
  // Either the rendered page or the 404 text is written, so the response is never left empty by
  // this method.
  UtilsRequest.Write(html);
 }
 #region[方法]
 /// <summary>
 /// Replaces {global.*} placeholders on every platform and {url.*} placeholders on PC only; each
 /// pattern starts with (?i), so placeholder case does not matter, e.g. {Global.Host} is replaced
 /// too.
 /// </summary>
 private static string Global(string temp, bool isPc)
 {//全局地址
  // The base tag points at the template domain for the chosen platform, which makes relative links
  // in the template resolve against it.
  temp = UtilsString.Replace(temp, @"(?i)\{global.base\}", string.Format("<base href=\"{0}\" />", MyTemplates.TemplatesDomain(isPc)));
  // The dot inside these patterns is an unescaped regex dot, so it matches any one character in
  // that position.
  temp = UtilsString.Replace(temp, @"(?i)\{global.host\}", ConfigBase.Entity.Host);
  temp = UtilsString.Replace(temp, @"(?i)\{global.domain\}", ConfigBase.Domain);
  temp = UtilsString.Replace(temp, @"(?i)\{global.domainmobile\}", ConfigBase.DomainMobile);
  //网址标签
  if (isPc)
  {//RSS链接
   // Mobile templates skip this whole branch, so any {url.*} placeholder in them is left as
   // written.
   temp = UtilsString.Replace(temp, @"(?i)\{url.rss\}", TagUrl.UrlRss());
   //通用页面
   string[] array = UtilsString.Split("contact|onlineorder|sitemap|login|register|backpwd|shopcart|shopaddress|shoppayment|shopsuccess", '|');
   // Each name becomes {url.name} mapped to TagUrl.UrlPage(name); for example {url.login} is
   // replaced with UrlPage("login").
   foreach (string page in array)
    temp = UtilsString.Replace(temp, @"(?i)\{url." + page + @"\}", TagUrl.UrlPage(page));
   //会员页面
   temp = UtilsString.Replace(temp, @"(?i)\{url.member\}", TagUrl.UrlMember(string.Empty));
   // The array is reused for the member pages, which take the form {url.member.name}.
   array = UtilsString.Split("index|updateedit|updatepwd|updateaddress|logout|collection|shopindent|shopindentinfo|shopaddress|shopaddressinfo", '|');
   for (int i = 0; i < array.Length; i++)
   {//获取页面名称
    string page = array[i];
    // "index" is skipped because {url.member} above already maps to UrlMember with an empty name,
    // so {url.member.index} itself stays unreplaced.
    if (page != "index")
     temp = UtilsString.Replace(temp, @"(?i)\{url." + "member." + page + @"\}", TagUrl.UrlMember(page));
   }
  }
  //配置参数
  ModelConfigSystem entity = Config.EntityConfigSystem(MyLanguages.Value(string.Empty));
  // Site settings come from the system configuration for the current language, so the same
  // template shows different names and logos per language.
  temp = UtilsString.Replace(temp, @"(?i)\{global.name\}", entity.WebName);
  temp = UtilsString.Replace(temp, @"(?i)\{global.logo\}", ConfigBase.UpfilesDomain() + entity.WebLogo);
  temp = UtilsString.Replace(temp, @"(?i)\{global.logos\}", ConfigBase.UpfilesDomain() + entity.WebLogos);
  temp = UtilsString.Replace(temp, @"(?i)\{global.mobilename\}", entity.MobileName);
  temp = UtilsString.Replace(temp, @"(?i)\{global.mobilelogo\}", ConfigBase.UpfilesDomain() + entity.MobileLogo);
  temp = UtilsString.Replace(temp, @"(?i)\{global.notice\}", entity.Notice);
  temp = UtilsString.Replace(temp, @"(?i)\{global.copyright\}", entity.Copyright);
  temp = UtilsString.Replace(temp, @"(?i)\{global.statistics\}", entity.Statistics);
  temp = UtilsString.Replace(temp, @"(?i)\{global.share\}", entity.Share);
  temp = UtilsString.Replace(temp, @"(?i)\{global.metatitle\}", entity.MetaTitle);
  temp = UtilsString.Replace(temp, @"(?i)\{global.metakeywords\}", entity.MetaKeywords);
  temp = UtilsString.Replace(temp, @"(?i)\{global.metadescription\}", entity.MetaDescription);
  return temp;
 }
 /// <summary>
 /// 载入调用模板页面
 /// </summary>
 private static string Using(string temp, bool isPc)
 {//匹配符合规则
  // The lazy pattern takes the shortest text from "{cms:page" up to the first " /}", so one tag is
  // matched at a time; TagParm.InitHtml then reads type and href from it.
  MatchCollection matches = Regex.Matches(temp, @"(?i)\{cms:page\s.*?(\s/\})");
  String html = string.Empty;
  // Regex.Matches returns an empty collection rather than null, so with no tags the text comes
  // back unchanged.
  if (matches != null && matches.Count > 0)
  { //循环遍历
   TagParm tag;
   foreach (Match match in matches)
   { //处理模块
    tag = new TagParm();
    tag.InitHtml(match.Value);
    switch (tag.type)
    { case "include":
      html = UtilsFile.HtmlCodeReader(MyTemplates.TemplatesPathLanguage(isPc) + "include/" + tag.href);
      // string.Replace swaps every identical copy of the tag, so a tag repeated on the page is
      // filled on the first iteration and later iterations find nothing to replace.
      temp = temp.Replace(match.Value, html);
      break;
     case "module":
      // Module files come from the module/ subfolder and are passed through TagReplace.ReplaceTag
      // with the parsed tag before insertion.
      html = UtilsFile.HtmlCodeReader(MyTemplates.TemplatesPathLanguage(isPc) + "module/" + tag.href);
      html = TagReplace.ReplaceTag(tag, html);
      // Matches are collected before any replacement, so {cms:page} tags inside inserted files are
      // not expanded by this pass; Dynamic still sees dynamic tags among them.
      temp = temp.Replace(match.Value, html);
      break;
    }
   }
  } return temp;
 }
 /// <summary>
 /// 动态页面
 /// </summary>
 private static string Dynamic(string temp)
 {//匹配符合规则
  // Turns {cms:page type dynamic} tags into an empty div whose attr holds the URL built by
  // TagUrl.UrlDynamic from "url=" plus the tag's href.
  MatchCollection matches = Regex.Matches(temp, @"(?i)\{cms:page\s.*?(\s/\})");
  String html = string.Empty;
  if (matches != null && matches.Count > 0)
  { //循环遍历
   TagParm tag;
   foreach (Match match in matches)
   { //处理模块
    tag = new TagParm();
    tag.InitHtml(match.Value);
    // html starts as the matched tag text, so any other type is replaced by itself and remains
    // unchanged.
    html = match.Value;
    switch (tag.type)
    { case "dynamic":
      html = string.Format("<div class=\"DynamicHtml\" attr=\"{0}\" ></div>", TagUrl.UrlDynamic("url=" + tag.href));
      break;
    }
    temp = temp.Replace(match.Value, html);
   }
  } return temp;
 }
 /// <summary>
 /// 语言独具样式
 /// </summary>
 private static string LanguageText(string temp)
 {//匹配符合规则
  // Replaces {lang.key} tags with text for the current language, using a table built from the
  // LanguageText setting and kept in the cache under MyLanguagesText.
  MatchCollection matches = Regex.Matches(temp, @"(?i)\{lang.*?\}");
  if (matches != null && matches.Count > 0)
  {//缓存语言文件
   // The table is rebuilt only when the cache returns nothing or a non-Hashtable value.
   Hashtable hashtable = UtilsCache.Value("MyLanguagesText") as Hashtable;
   if (hashtable == null)
   {//初始化变量
    hashtable = new Hashtable();
    // Each setting line has the form key:text1,text2,... where the n-th text belongs to the n-th
    // language of SysLanguage.List; with languages L1 and L2, "home:A,B" stores "L1-home" as A and
    // "L2-home" as B.
    string[] array = UtilsString.Split(Config.EntityConfigSetting().LanguageText, "\n");
    // The ConfigSetting file path is handed to UtilsCache.Add together with the table.
    string path = Config.FilePath("ConfigSetting");
    string[] parts;
    string[] texts;
    IList<ModelKey> list = SysLanguage.List(string.Empty);
    foreach (string line in array)
    {//切割字符
     parts = line.Split(':');
     // Lines without a colon are skipped; only the first two parts are used, so a text containing
     // a colon is cut at it.
     if (parts.Length < 2) continue;
     texts = parts[1].Split(',');
     // The loop stops at the shorter of the two counts: surplus texts are ignored and a language
     // with no text gets no entry.
     for (int j = 0; j < list.Count && j < texts.Length; j++)
     {//添加文字描述
      // For a duplicate key the first line wins, since later lines are not added.
      if (!hashtable.ContainsKey(list[j].Key + "-" + parts[0]))
       hashtable.Add(list[j].Key + "-" + parts[0], texts[j]);
     }
    }
    UtilsCache.Add("MyLanguagesText", hashtable, path, 4);
   }
   string name = string.Empty;
   string language = MyLanguages.Value(string.Empty);
   foreach (Match match in matches)
   {//获取标签key
    // The key is the text between "{lang." and "}", e.g. {lang.home} gives "home", which is looked
    // up as language plus "-home".
    name = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={lang\.).*?(?=})");
    // An unknown key is replaced with the literal text "not found" rather than left in place.
    if (hashtable.ContainsKey(language + "-" + name))
     temp = temp.Replace(match.Value, hashtable[language + "-" + name].ToString());
    else
     temp = temp.Replace(match.Value, "not found");
   }
  }
  return temp;
 }
 /// <summary>
 /// 清空空格
 /// </summary>
 public static string ClearSpace(string temp)
 {//匹配符合规则
  // The pattern matches a newline, any run of whitespace and then a carriage return; in "a\r\n
  // \r\nb" it matches "\n  \r", leaving "a\r\nb", so whitespace-only lines in CRLF text collapse.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\n\s*\r");
  // With no matches the loop body simply does not run.
  if (matches != null || matches.Count == 0)
  {//循环遍历
   foreach (Match match in matches)
    temp = temp.Replace(match.Value, "");
  }
  return temp;
 }
 /// <summary>
 /// 样式判断
 /// </summary>
 /// <param name="temp">文本值</param>
 /// <param name="term">条件</param>
 public static string IfElse(string temp, bool term)
 {//匹配IF规则
  // Finds the first [if...]...[/if] and [else...]...[/else] blocks and returns only the inner text
  // of one of them, chosen by term.
  string htmlif = UtilsRegex.RegexMatching(temp, @"(?is)\[if+.+?(\[/if\])");
  string html = UtilsRegex.RegexMatching(temp, @"(?is)(?<=\[if[^\]]*\]).*?(?=\[/if\])");
  string htmlelse = UtilsRegex.RegexMatching(temp, @"(?is)\[else+.+?(\[/else\])");
  string htmlnoelse = UtilsRegex.RegexMatching(temp, @"(?is)(?<=\[else[^\]]*\]).*?(?=\[/else\])");
  //验证标签匹配
  if (htmlif == string.Empty && htmlelse == string.Empty) return temp;
  // With neither block the text is returned unchanged; otherwise everything outside the blocks is
  // dropped, e.g. "x[if]A[/if][else]B[/else]y" with true gives "A", and a false term with no else
  // block gives an empty string.
  return term ? html : htmlnoelse;
 }
 #endregion
 #region[列表]
 /// <summary>
 /// 列表标签
 /// </summary>
 public static string DataList(string temp, bool isPc)
 {//匹配符合规则
  // Expands paired {cms:list ...}...{/cms:list} blocks; self-closing list tags were already
  // handled by the single-argument DataList earlier in Init.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\{cms:list\s+.+?(\{/cms:list\})");
  if (matches != null || matches.Count == 0)
  {//初始化变量
   string html = string.Empty;
   TagParm tag;
   foreach (Match match in matches)
   {//处理模块
    // The body starts after the first "}" of the opening tag, so the opening tag's attributes must
    // not contain "}".
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:list\s[^}]*}).*?(?={/cms:list})");
    // A block with an empty body is removed from the page entirely.
    if (!string.IsNullOrEmpty(html))
    {//获取标签属性
     tag = new TagParm();
     // After InitList, a tag whose on flag is false repeats the [each] template (or the whole
     // body) per record; with on set, DataListWith also renders nested {cms:with} blocks per
     // record.
     tag.InitList(match.Value);
     //处理列表
     if (!tag.on) html = EachHtml(html, DataList(tag, EachTag(html)));
     else html = DataListWith(tag, html);
     //替换处理
     temp = temp.Replace(match.Value, html);
    }
    else temp = temp.Replace(match.Value, string.Empty);
   }
  }
  return temp;
 }
 /// <summary>
 /// 循环标签头尾
 /// </summary>
 public static string DataListWith(TagParm tag, string htmlcode)
 {//匹配符合规则
  // Renders a list whose rows contain nested {cms:with} blocks: inner bodies are hidden behind
  // markers while the outer rows render, then each marker is expanded per row with the with tag as
  // its rendered row shows it.
  MatchCollection matches = Regex.Matches(htmlcode, @"(?is)\{cms:with\s+.+?(\{/cms:with\})");
  Dictionary<string, string> dict = new Dictionary<string, string>();
  if (matches != null || matches.Count == 0)
  {//初始化循环
   // i counts every match, including those with empty bodies, so marker numbers follow match
   // position, e.g. the second with block becomes "@@with2@@".
   int i = 1; string html;
   foreach (Match match in matches)
   {//保存内容
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:with\s[^}]*}).*?(?={/cms:with})");
    if (!string.IsNullOrEmpty(html))
    {//替换内容
     // Swapping the body for a marker keeps the outer row replacement from filling the inner
     // placeholders with the outer record; dict keeps the marker-to-body mapping for the second
     // pass.
     htmlcode = htmlcode.Replace(html, "@@with" + i + "@@");
     dict.Add("@@with" + i + "@@", html);
    } i++;
   }
  }
  //列表列表处理
  htmlcode = EachHtml(htmlcode, DataList(tag, EachTag(htmlcode)));
  //匹配符合规则
  matches = Regex.Matches(htmlcode, @"(?is)\{cms:with\s+.+?(\{/cms:with\})");
  // The second pass runs on the rendered outer rows, so each row now carries its own copy of every
  // with tag around a marker.
  TagParm withTag;
  if (matches != null || matches.Count == 0)
  {//初始化循环
   int i = 1; string html;
   foreach (Match match in matches)
   {//保存内容
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:with\s[^}]*}).*?(?={/cms:with})");
    if (!string.IsNullOrEmpty(html))
    {//获取标签属性
     withTag = new TagParm();
     // The with tag's attributes are parsed from the rendered row text, which lets each row's copy
     // drive its own inner query.
     withTag.InitListWith(match.Value);
     // The captured body is the marker left by the first pass, e.g. "@@with1@@", and fetches the
     // original inner body; a body that is not a stored marker makes the dictionary indexer throw.
     html = dict[html];
     //处理列表
     htmlcode = htmlcode.Replace(match.Value, DataList(withTag, html).ToString());
    }
    else htmlcode = htmlcode.Replace(match.Value, string.Empty);
    i++;
   }
  }
  //返回结果
  return htmlcode;
 }
 /// <summary>
 /// 循环标签列表
 /// </summary>
 public static StringBuilder DataList(TagParm tag, string htmlcode)
 {//初始化变量
  // Renders htmlcode once per record of the source chosen by tag.type and concatenates the copies;
  // an empty template or an unknown type yields an empty builder.
  StringBuilder builder = new StringBuilder();
  if (htmlcode != string.Empty)
  { //初始化变量
   // iCount is the 1-based row number handed to each Replace call, so the third record is rendered
   // with 3.
   int iCount = 1;
   switch (tag.type)
   { //热点标签
    case "link":
     // Links are filtered by a fixed "0", language, id and category id, then capped at tag.limit.
     IList<ModelSysLink> SysLinkList = SysLink.List(Common.SqlWhereSysLink("0", tag.language, tag.id, tag.categoryid), tag.limit);
     foreach (ModelSysLink SysLinkEntity in SysLinkList)
      builder.Append(TagReplace.ReplaceSysLink(SysLinkEntity, htmlcode, iCount++));
     break;
    //栏目标签
    case "menu":
     // Ordering comes from DBAccess.SqlOrderByIDIn with the tag's orderby, its ids and the key
     // column, which is MenuID, CategoryID, ID or MsgID depending on the type.
     IList<ModelModuleMenu> MenuList = ModuleMenu.List(Common.SqlWhereMenu(tag.ids), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "MenuID"), tag.limit);
     foreach (ModelModuleMenu MenuEntity in MenuList)
      builder.Append(TagReplace.ReplaceMenu(MenuEntity, htmlcode, iCount++));
     break;
    //分类标签
    case "category":
     IList<ModelModuleCategory> CategoryList = ModuleCategory.List(Common.SqlWhereCategory(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "CategoryID"), tag.limit);
     foreach (ModelModuleCategory CategoryEntity in CategoryList)
      builder.Append(TagReplace.ReplaceCategory(CategoryEntity, htmlcode, iCount++));
     break;
    //文章标签
    case "article":
     IList<ModelModuleArticle> ArticleList = null;
     // For article, news, product and file, hot 0 selects List; any other hot value selects
     // ListHot, which also receives the hot value.
     if (tag.hot == 0)
      ArticleList = ModuleArticle.List(Common.SqlWhereArticle(tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit);
     else
      ArticleList = ModuleArticle.ListHot(Common.SqlWhereArticle(tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit, tag.hot);
     foreach (ModelModuleArticle ArticleEntity in ArticleList)
      builder.Append(TagReplace.ReplaceArticle(tag, ArticleEntity, htmlcode, iCount++));
     break;
    //新闻标签
    case "news":
     IList<ModelModuleNews> NewsList = null;
     if (tag.hot == 0)
      NewsList = ModuleNews.List(Common.SqlWhereNews(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit);
     else
      NewsList = ModuleNews.ListHot(Common.SqlWhereNews(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit, tag.hot);
     foreach (ModelModuleNews NewsEntity in NewsList)
      builder.Append(TagReplace.ReplaceNews(tag, NewsEntity, htmlcode, iCount++));
     break;
    //商品标签
    case "product":
     IList<ModelModuleProduct> ProductList = null;
     if (tag.hot == 0)
      ProductList = ModuleProduct.List(Common.SqlWhereProduct(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit);
     else
      ProductList = ModuleProduct.ListHot(Common.SqlWhereProduct(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit, tag.hot);
     foreach (ModelModuleProduct ProductEntity in ProductList)
      builder.Append(TagReplace.ReplaceProduct(tag, ProductEntity, htmlcode, iCount++));
     break;
    //文件标签
    case "file":
     IList<ModelModuleFile> FileList = null;
     if (tag.hot == 0)
      FileList = ModuleFile.List(Common.SqlWhereFile(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit);
     else
      FileList = ModuleFile.ListHot(Common.SqlWhereFile(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit, tag.hot);
     foreach (ModelModuleFile FileEntity in FileList)
      builder.Append(TagReplace.ReplaceFile(tag, FileEntity, htmlcode, iCount++));
     break;
    //招聘标签
    case "hr":
     IList<ModelModuleHr> HrList = ModuleHr.List(Common.SqlWhereHr(tag.language, tag.menuid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "ID"), tag.limit);
     foreach (ModelModuleHr HrEntity in HrList)
      builder.Append(TagReplace.ReplaceHr(tag, HrEntity, htmlcode, iCount++));
     break;
    //留言标签
    case "message":
     IList<ModelModuleMessage> MessageList = ModuleMessage.List(Common.SqlWhereMessage(tag.menuid, tag.hot, tag.ids, tag.key), DBAccess.SqlOrderByIDIn(tag.orderby, tag.ids, "MsgID"), tag.limit);
     foreach (ModelModuleMessage MessageEntity in MessageList)
      builder.Append(TagReplace.ReplaceMessage(tag, MessageEntity, htmlcode, iCount++));
     break;
    //投票标签
    case "vote":
     IList<ModelSysVote> VoteList = SysVote.List(Common.SqlWhereSysVote(tag.language, tag.id), tag.limit);
     // Votes pass tag.len to the replace call, unlike the other types.
     foreach (ModelSysVote VoteEntity in VoteList)
      builder.Append(TagReplace.ReplaceSysVote(VoteEntity, htmlcode, tag.len, iCount++));
     break;
    //购物车标签
    case "shopcart":
     // The cart list takes no tag filters or limit; its rows come from ShopCart.List().
     IList<ModelShopCart> shopcartlist = ShopCart.List();
     foreach (ModelShopCart shopcartentity in shopcartlist)
      builder.Append(TagReplace.ReplaceShopCart(tag, shopcartentity, htmlcode, iCount++));
     break;
    //支付方式
    case "shoppayment":
     // Payment methods and logistics companies use their fixed where clauses with an empty second
     // argument and no limit.
     IList<ModelShopPayment> shoppaymentlist = ShopPayment.List(Common.SqlWhereShopPayment(), string.Empty);
     foreach (ModelShopPayment shoppaymententity in shoppaymentlist)
      builder.Append(TagReplace.ReplaceShopPayment(shoppaymententity, htmlcode, iCount++));
     break;
    //物流公司
    case "shoplogistics":
     IList<ModelShopLogistics> shoplogisticslist = ShopLogistics.List(Common.SqlWhereShopLogistics(), string.Empty);
     foreach (ModelShopLogistics shoplogisticsentity in shoplogisticslist)
      builder.Append(TagReplace.ReplaceShopLogistics(shoplogisticsentity, htmlcode, iCount++));
     break;
    //订单商品
    case "shopindentproduct":
     // Indent products are looked up by tag.id, while the purchase history below uses the
     // logged-in user id and tag.limit; both render through ReplaceShopIndentProduct.
     IList<ModelShopCart> shopindentproductlist = ShopIndentProduct.List(tag.id);
     foreach (ModelShopCart shopindentproductentity in shopindentproductlist)
      builder.Append(TagReplace.ReplaceShopIndentProduct(tag, shopindentproductentity, htmlcode, iCount++));
     break;
    //最近购买
    case "shopindenthistory":
     IList<ModelShopCart> shopindenthistorylist = ShopIndentProduct.List(UserLogin.UserID, tag.limit);
     foreach (ModelShopCart shopindentproductentity in shopindenthistorylist)
      builder.Append(TagReplace.ReplaceShopIndentProduct(tag, shopindentproductentity, htmlcode, iCount++));
     break;
    //快递地址
    case "shopaddress":
     // Addresses use the fixed SqlWhereShopAddress clause and tag.limit.
     IList<ModelShopAddress> shopaddresslist = ShopAddress.List(Common.SqlWhereShopAddress(), tag.limit);
     foreach (ModelShopAddress shopaddressentity in shopaddresslist)
      builder.Append(TagReplace.ReplaceShopAddress(tag, shopaddressentity, htmlcode, iCount++));
     break;
   }
  } return builder;
 }
 #endregion
 #region[分页]
 /// <summary>
 /// 分页标签
 /// </summary>
 public static string DataPaging(string temp, bool isPc)
 {//匹配符合规则
  // Expands paired {cms:paging} blocks: the [each] section is repeated per record of the current
  // page, and [paging:*] placeholders elsewhere in the body become navigation.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\{cms:paging\s+.+?(\{/cms:paging\})");
  if (matches != null || matches.Count == 0)
  {//初始化变量
   string html = string.Empty;
   TagParm tag;
   foreach (Match match in matches)
   {//处理模块
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:paging\s[^}]*}).*?(?={/cms:paging})");
    if (!string.IsNullOrEmpty(html))
    {//获取标签属性
     tag = new TagParm();
     // InitPaging receives isPc and prepares tag.pager, which the count query, the page query and
     // ReplacePaging all use.
     tag.InitPaging(match.Value, isPc);
     //循环标签处理
     string tagHtml = EachTag(html);
     //循环标签列表
     StringBuilder builder = new StringBuilder();
     // Each case builds one where clause and uses it both for the count and for the page query, so
     // RecordCount matches the rows being paged.
     string where = string.Empty; 
     int iCount = 1;
     //标签页面类型
     switch (tag.type)
     {//文章标签
      // RecordCount is set from Count(where) before ListPager is called and before ReplacePaging
      // reads the pager.
      case "article":
       where = Common.SqlWhereArticle(tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleArticle.Count(where);
       //列表判断数据
       IList<ModelModuleArticle> ArticleList = null;
       if (tag.hot == 0)
        ArticleList = ModuleArticle.ListPager(tag.pager, where, tag.orderby);
       else
        ArticleList = ModuleArticle.ListPagerHot(tag.pager, where, tag.orderby, tag.hot);
       foreach (ModelModuleArticle ArticleEntity in ArticleList)
        builder.Append(TagReplace.ReplaceArticle(tag, ArticleEntity, tagHtml, iCount++));
       break;
      //新闻标签
      case "news":
       where = Common.SqlWhereNews(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleNews.Count(where);
       //列表判断数据
       IList<ModelModuleNews> NewsList = null;
       if (tag.hot == 0)
        NewsList = ModuleNews.ListPager(tag.pager, where, tag.orderby);
       else
        NewsList = ModuleNews.ListPagerHot(tag.pager, where, tag.orderby, tag.hot);
       foreach (ModelModuleNews NewsEntity in NewsList)
        builder.Append(TagReplace.ReplaceNews(tag, NewsEntity, tagHtml, iCount++));
       break;
      //商品标签
      case "product":
       where = Common.SqlWhereProduct(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleProduct.Count(where);
       //列表判断数据
       IList<ModelModuleProduct> ProductList = null;
       if (tag.hot == 0)
        ProductList = ModuleProduct.ListPager(tag.pager, where, tag.orderby);
       else
        ProductList = ModuleProduct.ListPagerHot(tag.pager, where, tag.orderby, tag.hot);
       foreach (ModelModuleProduct ProductEntity in ProductList)
        builder.Append(TagReplace.ReplaceProduct(tag, ProductEntity, tagHtml, iCount++));
       break;
      //文件标签
      case "file":
       where = Common.SqlWhereFile(tag.mode, tag.language, tag.menuid, tag.categoryid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleFile.Count(where);
       //列表判断数据
       IList<ModelModuleFile> FileList = null;
       if (tag.hot == 0)
        FileList = ModuleFile.ListPager(tag.pager, where, tag.orderby);
       else
        FileList = ModuleFile.ListPagerHot(tag.pager, where, tag.orderby, tag.hot);
       foreach (ModelModuleFile FileEntity in FileList)
        builder.Append(TagReplace.ReplaceFile(tag, FileEntity, tagHtml, iCount++));
       break;
      //招聘标签
      case "hr":
       where = Common.SqlWhereHr(tag.language, tag.menuid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleHr.Count(where);
       //分页数据
       IList<ModelModuleHr> HrList = ModuleHr.ListPager(tag.pager, where, tag.orderby);
       foreach (ModelModuleHr HrEntity in HrList)
        builder.Append(TagReplace.ReplaceHr(tag, HrEntity, tagHtml, iCount++));
       break;
      //留言标签
      case "message":
       where = Common.SqlWhereMessage(tag.menuid, tag.hot, tag.ids, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ModuleMessage.Count(where);
       //分页数据
       IList<ModelModuleMessage> MessageList = ModuleMessage.ListPager(tag.pager, where, tag.orderby);
       foreach (ModelModuleMessage MessageEntity in MessageList)
        builder.Append(TagReplace.ReplaceMessage(tag, MessageEntity, tagHtml, iCount++));
       break;
      //购物车订单
      case "shopindent":
       where = Common.SqlWhereShopIndent(tag.id, tag.key);
       //设置分页信息
       tag.pager.RecordCount = ShopIndent.Count(where);
       //分页数据
       IList<ModelShopIndent> shopindentlist = ShopIndent.ListPager(tag.pager, where, tag.orderby);
       foreach (ModelShopIndent shopindententity in shopindentlist)
        builder.Append(TagReplace.ReplaceShopIndent(tag, shopindententity, tagHtml, iCount++));
       break;
      //购物车收货地址
      case "shopaddress":
       where = Common.SqlWhereShopAddress();
       //设置分页信息
       tag.pager.RecordCount = ShopAddress.Count(where);
       //分页数据
       IList<ModelShopAddress> shopaddresslist = ShopAddress.ListPager(tag.pager, where);
       foreach (ModelShopAddress shopaddressentity in shopaddresslist)
        builder.Append(TagReplace.ReplaceShopAddress(tag, shopaddressentity, tagHtml, iCount++));
       break;
      //收藏列表
      case "membercollection":
       where = Common.SqlWhereMemberCollection(tag.key);
       //设置分页信息
       tag.pager.RecordCount = MemberCollection.Count(where);
       //分页数据
       IList<ModelModuleProduct> collectionlist = MemberCollection.ListPager(tag.pager, where);
       foreach (ModelModuleProduct collectionentity in collectionlist)
        builder.Append(TagReplace.ReplaceProduct(tag, collectionentity, tagHtml, iCount++));
       break;
     }//返回分页HTML
     // ReplacePaging returns an empty string when navigation is hidden; EachHtml then finds no
     // [each] block and the result is the rows alone, without the surrounding markup.
     html = ReplacePaging(tag.pager, html, isPc);
     //替换字符串
     temp = temp.Replace(match.Value, EachHtml(html, builder));
    }
    else temp = temp.Replace(match.Value, string.Empty);
   }
  }
  return temp;
 }
 #endregion
 #region[通用]
 /// <summary>
 /// 热点标签列表
 /// </summary>
 public static string DataList(string temp)
 {//匹配符合规则
  // Expands self-closing {cms:list ... /} tags for banners and adverts; any other type is replaced
  // with an empty string.
  MatchCollection matches = Regex.Matches(temp, @"(?i)\{cms:list.*?(\s/\})");
  if (matches != null && matches.Count > 0)
  {//循环遍历
   TagParm tag;
   StringBuilder builder;
   foreach (Match match in matches)
   { //初始化变量
    tag = new TagParm();
    tag.InitTag(match.Value);
    builder = new StringBuilder();
    //处理模块
    switch (tag.type)
    {//轮换图片
     // Banners come either from the tag's own comma-separated images, hrefs and texts attributes
     // or, when images is empty, from system links filtered by language, id and topid.
     case "banner":
      IList<ModelSysLink> BannerList = new List<ModelSysLink>();
      // isFromTag decides how links are written: tag values are used as given with tag.target,
      // while database rows go through TagUrl.UrlSystem and ConfigBase.Image and use each link's
      // own target.
      bool isFromTag = false;
      if (tag.images != string.Empty)
      {//初始化变量
       string[] bannerhrefs = tag.hrefs.Split(',');
       string[] bannerimages = tag.images.Split(',');
       string[] bannertexts = tag.texts.Split(',');
       //加入到数组
       ModelSysLink BannerEntity;
       // The entry count follows the images list; images "a.jpg,b.jpg" with hrefs "x" give two
       // entries, the second with an empty href and text.
       for (int i = 0; i < bannerimages.Length; i++)
       {//MODEL对象赋值
        BannerEntity = new ModelSysLink();
        BannerEntity.LinkText = i < bannertexts.Length ? bannertexts[i] : string.Empty;
        BannerEntity.LinkImage = bannerimages[i];
        BannerEntity.LinkHref = i < bannerhrefs.Length ? bannerhrefs[i] : string.Empty;
        BannerList.Add(BannerEntity);
       } isFromTag = true;
      }
      else
      {//执行SQL语句
       BannerList = SysLink.List(Common.SqlWhereSysLink("0", tag.language, tag.id, tag.topid), tag.limit);
      }
      //列表为空时处理
      if (null != BannerList && BannerList.Count > 0)
      {//只有一个时
       // A single banner renders as one plain linked image with no slider markup or script.
       if (BannerList.Count == 1)
       {//链接的样式
        if (!isFromTag)
         builder.AppendFormat("<a href=\"{0}\" target=\"{1}\" ><img src=\"{2}\" alt=\"{3}\" /></a>"
          , TagUrl.UrlSystem(BannerList[0].LinkHref, tag.pc)
          , BannerList[0].LinkTarget, ConfigBase.Image(BannerList[0].LinkImage), BannerList[0].LinkText);
        else
         builder.AppendFormat("<a href=\"{0}\" target=\"{1}\" ><img src=\"{2}\" alt=\"{3}\" /></a>"
          , BannerList[0].LinkHref, tag.target, BannerList[0].LinkImage, BannerList[0].LinkText);
       }
       else
       {//多个处理
        // Several banners produce the slider structure: an outer div with class slideBox, a .hd
        // list of indicators, a .bd list of slides and a script call.
        builder.AppendFormat("<div id=\"SuperSlide{0}\" class=\"slideBox\" >", tag.mode);
        builder.Append("<div class=\"hd\" >"); builder.Append("<ul>");
        switch (tag.mode)
        {//数字列表
         // Modes "1" and "11" number the indicators 1 to n; every other mode writes one empty li
         // per banner.
         case "1":
         case "11":
          for (int i = 1; i <= BannerList.Count; i++) builder.AppendFormat("<li>{0}</li>", i);
          break;
         default:
          foreach (ModelSysLink BannerEntity in BannerList) builder.Append("<li></li>"); break;
        } builder.Append("</ul>");
        builder.Append("</div>"); builder.Append("<div class=\"bd\" >");
        builder.AppendFormat("<ul style=\"height:{0};\" >", tag.height);
        if (!isFromTag)
        {//链接的样式
         foreach (ModelSysLink BannerEntity in BannerList)
          builder.AppendFormat("<li ><a href=\"{0}\" target=\"{1}\" title=\"{3}\" ><img src=\"{2}\" alt=\"{3}\" /></a></li>"
           , TagUrl.UrlSystem(BannerEntity.LinkHref, tag.pc), BannerEntity.LinkTarget, ConfigBase.Image(BannerEntity.LinkImage), BannerEntity.LinkText, tag.height);
        }
        else
        {//链接的样式
         foreach (ModelSysLink BannerEntity in BannerList)
          builder.AppendFormat("<li ><a href=\"{0}\" target=\"{1}\" title=\"{3}\" ><img src=\"{2}\" alt=\"{3}\" /></a></li>"
           , BannerEntity.LinkHref, tag.target, BannerEntity.LinkImage, BannerEntity.LinkText, tag.height);
        } builder.Append("</ul>"); builder.Append("</div>");
        // The on flag adds prev and next arrow links inside the slider.
        if (tag.on) //显示左右箭头
        { builder.Append("<a class=\"prev\" href=\"javascript:void(0)\"></a>"); builder.Append("<a class=\"next\" href=\"javascript:void(0)\"></a>"); }
        builder.Append("</div>");
        builder.Append("<script type=\"text/javascript\">");
        // The options are autoPlay plus the raw text of tag.parm, so parm must be valid object
        // members such as effect:"fold"; the call selects by the slideBox class, not by the
        // SuperSlide id.
        builder.Append("jQuery(\".slideBox\").slide({ mainCell:\".bd ul\",autoPlay: true," + tag.parm + " });");
        builder.Append("</script>");
       }
      }
      // With no banners the builder is empty and the tag disappears from the page.
      temp = temp.Replace(match.Value, builder.ToString());
      break;
     //滚动广告
     case "adv":
      // Adverts are filtered by language and ids, capped at tag.limit, and each is written as a
      // linked image.
      IList<ModelSysAdv> AdvList = SysAdv.List(Common.SqlWhereSysAdv(tag.language, tag.ids), tag.limit);
      if (null != AdvList && AdvList.Count > 0)
      {//链接的样式
       foreach (ModelSysAdv AdvEntity in AdvList)
        builder.AppendFormat("<a href=\"{0}\" target=\"{1}\"  ><img src=\"{2}\" alt=\"{3}\" /></a>"
         , TagUrl.UrlSystem(AdvEntity.AdvHref, tag.pc), AdvEntity.AdvTarget, ConfigBase.Image(AdvEntity.AdvImage), AdvEntity.AdvName);
      } temp = temp.Replace(match.Value, builder.ToString());
      break;
     default:
      temp = temp.Replace(match.Value, builder.ToString());
      break;
    }
   }
  }
  return temp;
 }
 /// <summary>
 /// 格式化TAG
 /// </summary>
 public static string EachTag(string htmlcode)
 {//匹配HTML标签
  // Returns the inner text of the first [each ...]...[/each] block; without one the whole body
  // serves as the row template, e.g. "<li>x</li>" is used as it is.
  string html = UtilsRegex.RegexMatching(htmlcode, @"(?is)(?<=\[each[^\]]*\]).*?(?=\[/each\])");
  return html != string.Empty ? html : htmlcode;
 }
 /// <summary>
 /// 格式化HTML
 /// </summary>
 public static string EachHtml(string htmlcode, StringBuilder builder)
 {//匹配HTML内容
  // When there are rows and an [each] block, only the block is swapped for the rows and the
  // surrounding markup stays; otherwise the result is the row text alone, which is empty when
  // there are no rows.
  string html = UtilsRegex.RegexMatching(htmlcode, @"(?is)\[each+.+?(\[/each\])");
  //替换字符串
  if (builder.ToString() != string.Empty && html != string.Empty)
   htmlcode = htmlcode.Replace(html, builder.ToString());
  else htmlcode = builder.ToString();
  return htmlcode;
 }
 /// <summary>
 /// 替换分页HTML
 /// </summary>
 public static string ReplacePaging(ModelConfigPager pager, string htmlcode, bool isPC)
 {//处理分页参数
  // Navigation is dropped when ShowPager is false and there is a single page; otherwise hrefs
  // supplies the first, previous, next and last page links at indexes 0 to 3.
  if (!pager.ShowPager && pager.PageCount == 1) return string.Empty;
  IList<string> hrefs = UtilsPager.GetPagerHref(pager);
  //电脑和手机的处理
  if (isPC)
  {//初始化分页HTML
   // PC output uses the numbered links and the page-select markup from UtilsPager; the mobile
   // branch builds simpler prev/next links itself.
   string numberhtml = UtilsPager.GetNumberHtml(pager);
   string selecthtml = UtilsPager.GetInputSelectHtml(pager);
   //显示提示信息文本
   string infohtml = string.Empty;
   // CustomHtml tokens are filled from the pager; "Total %RecordCount%, page
   // %PageIndex%/%PageCount%" with 45 records on page 2 of 5 gives "Total 45, page 2/5".
   if (pager.ShowCustomHtml)
   {//初始化变量
    infohtml = pager.CustomHtml;
    infohtml = infohtml.Replace("%RecordCount%", pager.RecordCount.ToString());
    infohtml = infohtml.Replace("%PageSize%", pager.PageSize.ToString());
    infohtml = infohtml.Replace("%PageIndex%", pager.PageIndex.ToString());
    infohtml = infohtml.Replace("%PageCount%", pager.PageCount.ToString());
   }
   //替换标签
   htmlcode = htmlcode.Replace("[paging:left]", "<div class=\"PagerLeft\" >" + infohtml + "</div>");
   htmlcode = htmlcode.Replace("[paging:center]", "<div class=\"PagerCenter\" >" + numberhtml + "</div>");
   htmlcode = htmlcode.Replace("[paging:right]", "<div class=\"PagerRight\" >" + selecthtml + "</div>");
   //替换变量
   htmlcode = htmlcode.Replace("[paging:recordcount]", pager.RecordCount.ToString());
   htmlcode = htmlcode.Replace("[paging:pagesize]", pager.PageSize.ToString());
   htmlcode = htmlcode.Replace("[paging:pageindex]", pager.PageIndex.ToString());
   htmlcode = htmlcode.Replace("[paging:pagecount]", pager.PageCount.ToString());
   htmlcode = htmlcode.Replace("[paging:firsthref]", hrefs[0]);
   htmlcode = htmlcode.Replace("[paging:prevhref]", hrefs[1]);
   htmlcode = htmlcode.Replace("[paging:nexthref]", hrefs[2]);
   htmlcode = htmlcode.Replace("[paging:lasthref]", hrefs[3]);
  }
  else
  {//手机使用替换
   // Mobile navigation uses only the previous and next links with the pager's PrevText and
   // NextText.
   htmlcode = htmlcode.Replace("[paging:left]", string.Format("<div class=\"PagerLeft\" ><a href=\"{0}\" >{1}</a></div>", hrefs[1], pager.PrevText));
   // The centre shows index and count, e.g. page 2 of 5 gives "2<span>/</span>5".
   htmlcode = htmlcode.Replace("[paging:center]", string.Format("<div class=\"PagerCenter\" >{0}<span>/</span>{1}</div>", pager.PageIndex, pager.PageCount));
   htmlcode = htmlcode.Replace("[paging:right]", string.Format("<div class=\"PagerRight\" ><a href=\"{0}\" >{1}</a></div>", hrefs[2], pager.NextText));
  }
  // Both platforms append a hidden input whose value is "CmsPageCount=" plus the page count, e.g.
  // "CmsPageCount=5".
  htmlcode = htmlcode + "<input type='hidden' value=\"CmsPageCount=" + pager.PageCount + "\" />";
  return htmlcode;
 }
 #endregion
 #region[详细]
 /// <summary>
 /// 循环标签详细
 /// </summary>
 public static string DataInfo(string temp, bool isPC)
 {//匹配符合规则
  // Expands paired {cms:info} blocks that show one record, filled with row number 0; news,
  // product, file, category and service bodies then get their [attr] blocks expanded by DataAttr.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\{cms:info\s+.+?(\{/cms:info\})");
  if (matches != null || matches.Count == 0)
  {//初始化变量
   string html = string.Empty;
   TagParm tag;
   foreach (Match match in matches)
   {//处理模块
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:info\s[^}]*}).*?(?={/cms:info})");
    if (!string.IsNullOrEmpty(html))
    {//获取标签属性
     tag = new TagParm();
     tag.InitInfo(match.Value);
     //标签页面类型
     switch (tag.type)
     {
      // An article with an id of 0 or less is looked up by menu and language instead of by id.
      case "article": html = TagReplace.ReplaceArticle(tag, tag.id <= 0 ? ModuleArticle.Entity(tag.menuid, MyLanguages.Value(tag.language)) : ModuleArticle.Entity(tag.id), html, 0); break;
      // DataAttr runs on the already-filled body; with total set to 1 the record's hit counter is
      // updated, so rendering this tag writes to the database.
      case "news": html = TagReplace.ReplaceNews(tag, ModuleNews.Entity(tag.id), html, 0); html = DataAttr(tag, html);
       //点击数
       if (tag.total == 1) ModuleNews.UpdateTotal(tag.id); break;
      case "product": html = TagReplace.ReplaceProduct(tag, ModuleProduct.Entity(tag.id), html, 0); html = DataAttr(tag, html);
       //点击数
       if (tag.total == 1) ModuleProduct.UpdateTotal(tag.id); break;
      case "file": html = TagReplace.ReplaceFile(tag, ModuleFile.Entity(tag.id), html, 0); html = DataAttr(tag, html);
       //点击数
       if (tag.total == 1) ModuleFile.UpdateTotal(tag.id); break;
      case "hr": html = TagReplace.ReplaceHr(tag, ModuleHr.Entity(tag.id), html, 0); break;
      case "category": html = TagReplace.ReplaceCategory(ModuleCategory.Entity(tag.id), html, 0); html = DataAttr(tag, html); break;
      case "menu": html = TagReplace.ReplaceMenu(ModuleMenu.Entity(tag.id), html, 0); break;
      // Votes pass 0 for the decimal argument where the list path passes tag.len.
      case "vote": html = TagReplace.ReplaceSysVote(SysVote.Entity(tag.id), html, 0.00M, 0); break;
      case "service": html = TagReplace.ReplaceService(tag, Config.EntityConfigService(MyLanguages.Value(tag.language)), html); html = DataAttr(tag, html); break;
      case "adv": html = TagReplace.ReplaceSysAdv(SysAdv.Entity(tag.id), html); break;
      // After member fields are filled, IfElse keeps the [if] part for a logged-in member and the
      // [else] part otherwise; with neither block the filled body stays.
      case "member":
       html = TagReplace.ReplaceMember(html);
       html = IfElse(html, UserLogin.IsLoginMember()); break;
      // The branch is chosen by whether the cart has items before the cart placeholders in the
      // chosen part are filled.
      case "shopcart": IList<ModelShopCart> cartlist = ShopCart.List();
       html = IfElse(html, cartlist.Count > 0); html = TagReplace.ReplaceShopCart(cartlist, html); break;
      case "shopindent": ModelShopIndent shopindententity = ShopIndent.EntityUser(tag.id);
       html = TagReplace.ReplaceShopIndent(shopindententity, html); break;
      // Handles the payment return page: an order number in out_trade_no loads the user's indent,
      // and for an alipay payment the notify_id and sign are checked with the payment's user name
      // and password before the state is set.
      case "shopresult":
       // An empty indent is the fallback, so the body still renders when no order number is given.
       ModelShopIndent indentEntity = new ModelShopIndent(); string alipay_out_trade_no = string.Empty;
       if (UtilsRequest.QueryString("out_trade_no") != string.Empty) { alipay_out_trade_no = UtilsRequest.QueryString("out_trade_no"); }
       if (alipay_out_trade_no != string.Empty)
       { //根据订单编号查询出订单对象
        indentEntity = ShopIndent.EntityUser(alipay_out_trade_no);
        // Only an existing indent (IndentID above 0) whose state is 1 or 3 is updated.
        if (indentEntity.IndentID > 0 && (indentEntity.IndentState == 1 || indentEntity.IndentState == 3))
        { //根据支付方式ID，查询支付方式实体
         ModelShopPayment paymententity = ShopPayment.Entity(indentEntity.PaymentID); string result = string.Empty;
         switch (paymententity.PaymentInterface)
         { //支付宝方式
          case "alipay":
           // A verified request with trade_status TRADE_FINISHED or TRADE_SUCCESS sets state 2;
           // any other status or a failed check sets state 3.
           if (AliPay.Verify(UtilsRequest.QueryString("notify_id"), UtilsRequest.QueryString("sign"), paymententity.PaymentUserName, paymententity.PaymentPassword))
           { //进行订单状态处理
            if (UtilsRequest.QueryString("trade_status") == "TRADE_FINISHED" || UtilsRequest.QueryString("trade_status") == "TRADE_SUCCESS")
             indentEntity.IndentState = 2;
            else
             indentEntity.IndentState = 3;
           }
           else indentEntity.IndentState = 3;
           break;
         }
         // The state is written back for every payment interface; for one other than alipay it is
         // the state that was loaded.
         ShopIndent.UpdateState(indentEntity.IndentID, indentEntity.IndentState);
        }
       }
       html = TagReplace.ReplaceShopIndent(indentEntity, html);
       break;
     }//替换字符串
     // The matched block is replaced by the filled body, or by the unchanged body for an unknown
     // type.
     temp = temp.Replace(match.Value, html);
    }
    else temp = temp.Replace(match.Value, string.Empty);
   }
  }
  return temp;
 }
 /// <summary>
 /// 循环标签属性
 /// </summary>
 private static string DataAttr(TagParm infoTag, string temp)
 {//匹配符合规则
  // Expands [attr ...]...[/attr] blocks inside an already rendered info body: prev and next show
  // the neighbouring record, split and images repeat a row per list value, and string shows its
  // body only when parm is set.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\[attr+.+?(\[/attr\])");
  if (matches != null || matches.Count == 0)
  {//初始化变量
   string html = string.Empty;
   string eachhtml = string.Empty;
   string attrhtml = string.Empty;
   string temphtml;
   TagParm tag;
   string[] array;
   foreach (Match match in matches)
   {//处理模块
    // html is the whole attr body, eachhtml its full [each] block and attrhtml the row template
    // inside that block.
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<=\[attr[^\]]*\]).*?(?=\[/attr\])");
    eachhtml = UtilsRegex.RegexMatching(html, @"(?is)\[each+.+?(\[/each\])");
    attrhtml = UtilsRegex.RegexMatching(html, @"(?is)(?<=\[each[^\]]*\]).*?(?=\[/each\])");
    if (!string.IsNullOrEmpty(html))
    {//获取标签属性
     tag = new TagParm();
     tag.InitAttr(match.Value);
     //初始化变量
     temphtml = string.Empty; StringBuilder builder = new StringBuilder();
     //循环显示的多少
     int iCount = 1;
     // Unknown attr types remove the block, while prev or next under an info type without a case
     // leave the body unfilled.
     switch (tag.type)
     {//上一篇
      case "prev":
       // The neighbour query follows the outer info tag's type, pivots on the attr tag's id and
       // filters by its menu, category and language.
       switch (infoTag.type)
       {//处理模块
        case "news": html = TagReplace.ReplaceAttr(ModuleNews.EntityPrev(tag.id, Common.WhereMenuID("ModuleNews", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        case "product": html = TagReplace.ReplaceAttr(ModuleProduct.EntityPrev(tag.id, Common.WhereMenuID("ModuleProduct", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        case "file": html = TagReplace.ReplaceAttr(ModuleFile.EntityPrev(tag.id, Common.WhereMenuID("ModuleFile", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        // Categories filter the parent by CategoryTopID and language by the CategoryLanguage
        // column.
        case "category": html = TagReplace.ReplaceAttr(ModuleCategory.EntityPrev(tag.id, Common.WhereMenuID("ModuleCategory", tag.menuid) +
         DBAccess.WhereIntEquals("CategoryTopID", tag.categoryid) + Common.WhereLanguage("CategoryLanguage", MyLanguages.Value(tag.language))), html); break;
        default: break;
       } break;
      //下一篇
      case "next":
       switch (infoTag.type)
       {//处理模块
        case "news": html = TagReplace.ReplaceAttr(ModuleNews.EntityNext(tag.id, Common.WhereMenuID("ModuleNews", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        case "product": html = TagReplace.ReplaceAttr(ModuleProduct.EntityNext(tag.id, Common.WhereMenuID("ModuleProduct", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        case "file": html = TagReplace.ReplaceAttr(ModuleFile.EntityNext(tag.id, Common.WhereMenuID("ModuleFile", tag.menuid) +
         Common.WhereCategoryID(tag.categoryid) + Common.WhereLanguage("Language", MyLanguages.Value(tag.language))), html); break;
        case "category": html = TagReplace.ReplaceAttr(ModuleCategory.EntityNext(tag.id, Common.WhereMenuID("ModuleCategory", tag.menuid) +
         DBAccess.WhereIntEquals("CategoryTopID", tag.categoryid) + Common.WhereLanguage("CategoryLanguage", MyLanguages.Value(tag.language))), html); break;
        default: break;
       } break;
      //图片批量
      case "split":
      case "images":
       // An empty parm removes the block; otherwise parm is split on commas and each value fills
       // one copy of the row template.
       if (tag.parm != string.Empty)
       {//循环遍历处理
        array = tag.parm.Split(',');
        foreach (string str in array)
        { //能显示的才显示
         // Empty values are skipped and the index counts only rendered rows, so "a.jpg,,b.jpg"
         // yields indexes 1 and 2.
         if (str != string.Empty)
         {//替换关键字
          temphtml = attrhtml;
          temphtml = temphtml.Replace("[attr.text]", str);
          temphtml = temphtml.Replace("[attr.index]", iCount.ToString());
          // [attr.thumbs] and [attr.image] run the value through ConfigBase.ImageThumbs and
          // ConfigBase.Image, while [attr.text] inserts it unchanged.
          temphtml = temphtml.Replace("[attr.thumbs]", ConfigBase.ImageThumbs(str));
          temphtml = temphtml.Replace("[attr.image]", ConfigBase.Image(str));
          //添加结果
          builder.Append(temphtml); iCount++;
         }
        }
        //替换结果
        html = html.Replace(eachhtml, builder.ToString());
       } else html = string.Empty; break;
      // A string tag keeps its inner body untouched when parm has a value and is removed
      // otherwise.
      case "string":
       if (tag.parm == string.Empty) html = string.Empty; break;
      default:
       html = string.Empty; break;
     }//替换字符串
     temp = temp.Replace(match.Value, html);
    }
    else temp = temp.Replace(match.Value, string.Empty);
   }
  }
  return temp;
 }
 #endregion
 #region[表单]
 /// <summary>
 /// 循环标签表单
 /// </summary>
 public static string DataForm(string temp)
 {//匹配符合规则
  // Expands paired {cms:form} blocks by replacing [form.*] placeholders with input markup and
  // wrapping the body in a form posting to TagUrl.UrlAction; a type with no case leaves the
  // builder empty and removes the block.
  MatchCollection matches = Regex.Matches(temp, @"(?is)\{cms:form+.+?(\{/cms:form\})");
  if (matches != null || matches.Count == 0)
  {//初始化变量
   string html = string.Empty;
   TagParm tag;
   StringBuilder builder;
   foreach (Match match in matches)
   {//处理模块
    html = UtilsRegex.RegexMatching(match.Value, @"(?is)(?<={cms:form[^}]*}).*?(?={/cms:form})");
    tag = new TagParm();
    tag.InitForm(match.Value);
    if (!string.IsNullOrEmpty(html))
    {//初始化变量
     builder = new StringBuilder();
     //标签页面类型
     switch (tag.type)
     {//搜索表单
      case "search":
       // The search box is prefilled from the key query value, or with the prompt text when empty;
       // the onfocus and onblur handlers compare against that same prompt, so both strings must
       // stay identical.
       string SearchKey = UtilsRequest.QueryString("key");
       if (SearchKey == string.Empty) SearchKey = "请输入搜索关键词";
       html = html.Replace("[form.key]", "<input type=\"text\" id=\"SearchKey\" name=\"SearchKey\" class=\"SearchKey\" " +
        "value=\"" + HttpUtility.HtmlAttributeEncode(SearchKey) + "\" onfocus='if(this.value == \"请输入搜索关键词\"){this.value=\"\";}else{};' onblur='if(this.value==\"\"){this.value=\"请输入搜索关键词\";}' size=\"30\" maxlength=\"30\" />");
       // The category select lists top categories for the tag's menu, preselecting the categoryid
       // query value.
       html = html.Replace("[form.categoryid]", MyControls.SelectCategoryTopID("SearchCategoryID", UtilsRequest.QueryInt("categoryid"), tag.menuid));
       html = html.Replace("[form.submit]", string.Format("<input type=\"submit\" id=\"SearchSubmit\" class=\"SearchSubmit\" onclick=\"\" value=\" {0} \" />", " "));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" >\r\n", TagUrl.UrlAction("search"), tag.type);
       builder.AppendFormat("<input type=\"hidden\" id=\"MenuID\" name=\"MenuID\" value=\"{0}\" />\r\n", tag.menuid);
       builder.Append(html); builder.Append("</form>");
       break;
      //在线留言
      case "onlinemsg":
      // Both message types share these placeholders; the form id is "form" plus the type, and that
      // id is what SubmitOnlineMsg receives.
      case "onlineorder":
       html = html.Replace("[form.title]", "<input type=\"text\" id=\"MsgTitle\" name=\"MsgTitle\" value=\"\" size=\"50\" maxlength=\"100\" />");
       html = html.Replace("[form.product]", "<input type=\"text\" id=\"MsgProduct\" name=\"MsgProduct\" value=\"" + HttpUtility.HtmlAttributeEncode(UtilsRequest.QueryString("title")) + "\" size=\"50\" maxlength=\"100\" />");
       html = html.Replace("[form.company]", "<input type=\"text\" id=\"MsgCompany\" name=\"MsgCompany\" value=\"\" size=\"50\" maxlength=\"100\" />");
       // Validation rules are passed as text; "\\\\S" in these C# literals emits two backslashes,
       // so the rule carries an escaped \S into the page.
       html = html.Replace("[form.user]", MyControls.Text("MsgUserName", string.Empty, string.Empty, 30, "{regex:'[\\\\S]+',msg:'请填写联系人!'}"));
       html = html.Replace("[form.email]", MyControls.Text("MsgEmail", string.Empty, string.Empty, 100, "{regex:'[\\\\S]+',msg:'请填写联系电子邮箱!'}"));
       html = html.Replace("[form.tel]", MyControls.Text("MsgTel", string.Empty, string.Empty, 50, "{regex:'[\\\\S]+',msg:'请填写联系电话/手机!'}"));
       html = html.Replace("[form.mode]", MyControls.Text("MsgMode", string.Empty, string.Empty, 50, "{regex:'[\\\\S]+',msg:'请填写联系方式!'}"));
       html = html.Replace("[form.content]", MyControls.TextArea("MsgContent", string.Empty, string.Empty, "{regex:'[\\\\S]+',msg:'留言内容不能为空!'}"));
       html = html.Replace("[form.submit]", string.Format("<input type=\"button\" id=\"MsgSubmit\" class=\"MsgSubmit\" onclick=\"return SubmitOnlineMsg('form{1}')\" value=\" {0} \" />\r\n", "提 交", tag.type));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       builder.AppendFormat("<input type=\"hidden\" id=\"MenuID\" name=\"MenuID\" value=\"{0}\" />\r\n", tag.menuid);
       builder.Append(html); builder.Append("</form>");
       break;
      //人力资源
      case "hrbio":
       // The CV form uses plain inputs and posts hidden HrID and MenuID values taken from the tag.
       html = html.Replace("[form.bioname]", "<input type=\"text\" id=\"BioName\" name=\"BioName\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.biosex]", "<input type=\"text\" id=\"BioSex\" name=\"BioSex\" value=\"\" maxlength=\"10\" />");
       html = html.Replace("[form.biobirthday]", "<input type=\"text\" id=\"BioBirthday\" name=\"BioBirthday\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.biotel]", "<input type=\"text\" id=\"BioTel\" name=\"BioTel\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.bioemail]", "<input type=\"text\" id=\"BioEmail\" name=\"BioEmail\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.bioeducation]", "<input type=\"text\" id=\"BioEducation\" name=\"BioEducation\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.bioprofessional]", "<input type=\"text\" id=\"BioProfessional\" name=\"BioProfessional\" value=\"\" maxlength=\"30\" />");
       html = html.Replace("[form.bioworkyear]", "<input type=\"text\" id=\"BioWorkYear\" name=\"BioWorkYear\" value=\"\" maxlength=\"10\" />");
       html = html.Replace("[form.bioworkremark]", "<textarea id=\"BioWorkRemark\" name=\"BioWorkRemark\"></textarea>");
       html = html.Replace("[form.submit]", string.Format("<input type=\"button\" id=\"HrBioSubmit\" class=\"HrBioSubmit\" onclick=\"return SubmitHrBio()\" value=\" {0} \" />", "提 交"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" >\r\n", TagUrl.UrlAction("hrbio"), tag.type);
       builder.AppendFormat("<input type=\"hidden\" id=\"HrID\" name=\"HrID\" value=\"{0}\" />\r\n", tag.id);
       builder.AppendFormat("<input type=\"hidden\" id=\"MenuID\" name=\"MenuID\" value=\"{0}\" />\r\n", tag.menuid);
       builder.Append(html); builder.Append("</form>");
       break;
      //调查投票
      case "vote":
       // The vote form posts the tag id as VoteTopID.
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" >\r\n", TagUrl.UrlAction("vote"), tag.type);
       html = html.Replace("[form.submit]", string.Format("<input type=\"button\" id=\"VoteSubmit\" class=\"VoteSubmit\" onclick=\"SubmitVote()\" value=\" {0} \" />\r\n", " "));
       builder.AppendFormat("<input type=\"hidden\" id=\"VoteTopID\" name=\"VoteTopID\" value=\"{0}\" />", tag.id);
       builder.Append(html); builder.Append("</form>");
       break;
      /*商城表单*/
      //购买产品
      case "shopcart":
       // Size and colour are hidden fields with required rules and quantity defaults to 1 with a
       // digits rule; the product loaded by tag.id supplies the ReturnUrl of its detail page.
       html = html.Replace("[form.size]", MyControls.Hidden("CartSize", string.Empty, "{regex:'[\\\\S]+',msg:'请选择尺码'}"));
       html = html.Replace("[form.color]", MyControls.Hidden("CartColor", string.Empty, "{regex:'[\\\\S]+',msg:'请选择颜色'}"));
       html = html.Replace("[form.number]", MyControls.Text("CartNumber", "1", string.Empty, 5, "{regex:'[0-9]+',msg:'请输入购买数量'}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitAddCart()\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       ModelModuleProduct productentity = ModuleProduct.Entity(tag.id);
       builder.AppendFormat("<input type=\"hidden\" id=\"ID\" name=\"ID\" value=\"{0}\" />\r\n", tag.id);
       builder.AppendFormat("<input type=\"hidden\" id=\"ReturnUrl\" name=\"ReturnUrl\" value=\"{0}\" />\r\n", TagUrl.UrlInfoPage(productentity.MenuHtml, productentity.ID));
       builder.Append(html); builder.Append("</form>");
       break;
      //提交订单
      case "shopindent":
       // Address fields are prefilled from the logged-in user's address; [form.copy] becomes the
       // bare call text BillingToShopping(), for use inside a handler attribute in the template.
       ModelShopAddress indentaddressentity = ShopAddress.EntityUser(UserLogin.UserID);
       html = html.Replace("[form.copy]", "BillingToShopping()");
       html = html.Replace("[form.remark]", "<textarea id=\"IndentRemark\" name=\"IndentRemark\"></textarea>");
       html = html.Replace("[form.billingcountry]", MyControls.SelectCountry("BillingCountry", indentaddressentity.BillingCountry));
       html = html.Replace("[form.billingname]", MyControls.Text("BillingName", indentaddressentity.BillingName, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingaddress]", MyControls.Text("BillingAddress", indentaddressentity.BillingAddress, string.Empty, 200, "{}"));
       html = html.Replace("[form.billingzip]", MyControls.Text("BillingZip", indentaddressentity.BillingZip, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingtel]", MyControls.Text("BillingTel", indentaddressentity.BillingTel, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingmobile]", MyControls.Text("BillingMobile", indentaddressentity.BillingMobile, string.Empty, 11, "{}"));
       html = html.Replace("[form.shippingcountry]", MyControls.SelectCountry("ShippingCountry", indentaddressentity.ShippingCountry));
       html = html.Replace("[form.shippingname]", MyControls.Text("ShippingName", indentaddressentity.ShippingName, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingaddress]", MyControls.Text("ShippingAddress", indentaddressentity.ShippingAddress, string.Empty, 200, "{}"));
       html = html.Replace("[form.shippingzip]", MyControls.Text("ShippingZip", indentaddressentity.ShippingZip, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingtel]", MyControls.Text("ShippingTel", indentaddressentity.ShippingTel, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingmobile]", MyControls.Text("ShippingMobile", indentaddressentity.ShippingMobile, string.Empty, 11, "{}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitShopIndent()\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       builder.Append(html); builder.Append("</form>");
       break;
      /*会员表单*/
      //登录
      case "login":
       // Login fields carry format rules and messages; the returnurl query value is
       // attribute-encoded into a hidden ReturnUrl field.
       html = html.Replace("[form.useraccount]", MyControls.Text("UserAccount", string.Empty, string.Empty, 20, "{regex:'[A-Za-z0-9]{4,16}',msg:'请输入登录账户名,格式为4-16位英文数字组合!'}"));
       html = html.Replace("[form.userpwd]", MyControls.TextPwd("UserPwd", string.Empty, 16, "{regex:'[\\\\w]{6,16}',msg:'请输入6-16密码'}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitLogin()\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       builder.AppendFormat("<input type=\"hidden\" id=\"ReturnUrl\" name=\"ReturnUrl\" value=\"{0}\" />\r\n", HttpUtility.HtmlAttributeEncode(UtilsRequest.QueryString("returnurl")));
       builder.Append(html); builder.Append("</form>");
       break;
      //注册账户
      case "register":
       // Registration fields use Reg-prefixed names and rules with empty messages.
       html = html.Replace("[form.useraccount]", MyControls.Text("RegUserAccount", string.Empty, string.Empty, 20, "{regex:'[A-Za-z0-9]{4,16}',msg:''}"));
       html = html.Replace("[form.userpwd]", MyControls.TextPwd("RegUserPwd", string.Empty, 16, "{regex:'[\\\\w]{6,16}',msg:''}"));
       html = html.Replace("[form.userpwdsure]", MyControls.TextPwd("RegUserPwdSure", string.Empty, 16, "{regex:'[\\\\w]{6,16}',msg:''}"));
       html = html.Replace("[form.username]", MyControls.Text("RegUserName", string.Empty, string.Empty, 20, ""));
       html = html.Replace("[form.useremail]", MyControls.Text("RegUserEmail", string.Empty, string.Empty, 50, "{regex:'\\\\w+((-\\\\w+)|(\\\\.\\\\w+))*\\\\@[A-Za-z0-9]+((\\\\.|-)[A-Za-z0-9]+)*\\\\.[A-Za-z0-9]+',msg:''}"));
       html = html.Replace("[form.usermobile]", MyControls.Text("RegUserMobile", string.Empty, string.Empty, 11, "{}"));
       html = html.Replace("[form.userqq]", MyControls.Text("RegUserQQ", string.Empty, string.Empty, 12, "{}"));
       html = html.Replace("[form.usermsn]", MyControls.Text("RegUserMSN", string.Empty, string.Empty, 50, "{}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitRegister()\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       builder.Append(html); builder.Append("</form>");
       break;
      //找回密码
      case "backpwd":
       // The password reset form asks for account, new password twice and email.
       html = html.Replace("[form.useraccount]", MyControls.Text("UserAccount", string.Empty, string.Empty, 20, "{regex:'[A-Za-z0-9]{4,16}',msg:''}"));
       html = html.Replace("[form.userpwd]", MyControls.TextPwd("UserPwd", string.Empty, 16, "{regex:'[\\\\w]{6,16}',msg:''}"));
       html = html.Replace("[form.userpwdsure]", MyControls.TextPwd("UserPwdSure", string.Empty, 16, "{regex:'[\\\\w]{6,16}',msg:''}"));
       html = html.Replace("[form.useremail]", MyControls.Text("UserEmail", string.Empty, string.Empty, 50, "{regex:'\\\\w+((-\\\\w+)|(\\\\.\\\\w+))*\\\\@[A-Za-z0-9]+((\\\\.|-)[A-Za-z0-9]+)*\\\\.[A-Za-z0-9]+',msg:''}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitBackPwd()\" >\r\n", TagUrl.UrlAction(tag.type), tag.type);
       builder.Append(html); builder.Append("</form>");
       break;
      //更新账户
      case "member.updateedit":
       // The account name is shown as a div, not an input; form id and action use
       // "memberupdateedit" rather than the dotted type name.
       ModelMember memberentity = Member.Entity(UserLogin.UserID);
       html = html.Replace("[form.useraccount]", MyControls.Div("UserAccount", memberentity.UserAccount, ""));
       html = html.Replace("[form.username]", MyControls.Text("UserName", memberentity.UserName, "", 20, "{regex:'[\\\\sA-Za-z\\\\u4e00-\\\\u9fa5]{1,20}',msg:'姓名不能为空!'}"));
       html = html.Replace("[form.usermobile]", MyControls.Text("UserMobile", memberentity.UserMobile, "", 11, "{regex:'1[0-9]{10}',msg:'手机号码格式不对!'}"));
       html = html.Replace("[form.useremail]", MyControls.Text("UserEmail", memberentity.UserEmail, "", 50, "{regex:'\\\\w+((-\\\\w+)|(\\\\.\\\\w+))*\\\\@[A-Za-z0-9]+((\\\\.|-)[A-Za-z0-9]+)*\\\\.[A-Za-z0-9]+',msg:'E-Mail邮箱地址格式不对!'}"));
       html = html.Replace("[form.userqq]", MyControls.Text("UserQQ", memberentity.UserQQ, "", 12, "{}"));
       html = html.Replace("[form.usermsn]", MyControls.Text("UserMSN", memberentity.UserMSN, "", 50, "{}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitMemberEdit()\" >\r\n", TagUrl.UrlAction("memberupdateedit"), "memberupdateedit");
       builder.Append(html); builder.Append("</form>");
       break;
      //更新密码
      case "member.updatepwd":
       // The password form loads the current member only to show the account name.
       ModelMember pwdmemberentity = Member.Entity(UserLogin.UserID); 
       html = html.Replace("[form.useraccount]", MyControls.Div("UserAccount", pwdmemberentity.UserAccount, ""));
       html = html.Replace("[form.oldpwd]", MyControls.TextPwd("Oldpwd", "", 16, "{regex:'[\\\\w]{6,16}',msg:'请输入旧密码,格式为6-16位字符'}"));
       html = html.Replace("[form.newpwd]", MyControls.TextPwd("NewPwd", "", 16, "{regex:'[\\\\w]{6,16}',msg:'请输入新密码,格式为6-16位字符'}"));
       html = html.Replace("[form.surepwd]", MyControls.TextPwd("SurePwd", "", 16, "{regex:'[\\\\w]{6,16}',msg:'两次密码不一致,请重新输入'}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitMemberPwd()\" >\r\n", TagUrl.UrlAction("memberupdatepwd"), "memberupdatepwd");
       builder.Append(html); builder.Append("</form>");
       break;
      //修改地址
      case "member.shopaddressinfo":
       // The address is loaded by tag.id and its id is posted back as the hidden AID field.
       ModelShopAddress shopaddressentity = ShopAddress.EntityUser(tag.id);
       html = html.Replace("[form.copy]", "BillingToShopping()");
       html = html.Replace("[form.isdef]", MyControls.Checkbox("IsDef", "设为默认地址", shopaddressentity.IsDef));
       html = html.Replace("[form.billingcountry]", MyControls.SelectCountry("BillingCountry", shopaddressentity.BillingCountry));
       html = html.Replace("[form.billingname]", MyControls.Text("BillingName", shopaddressentity.BillingName, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingaddress]", MyControls.Text("BillingAddress", shopaddressentity.BillingAddress, string.Empty, 200, "{}"));
       html = html.Replace("[form.billingzip]", MyControls.Text("BillingZip", shopaddressentity.BillingZip, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingtel]", MyControls.Text("BillingTel", shopaddressentity.BillingTel, string.Empty, 20, "{}"));
       html = html.Replace("[form.billingmobile]", MyControls.Text("BillingMobile", shopaddressentity.BillingMobile, string.Empty, 11, "{}"));
       html = html.Replace("[form.shippingcountry]", MyControls.SelectCountry("ShippingCountry", shopaddressentity.ShippingCountry));
       html = html.Replace("[form.shippingname]", MyControls.Text("ShippingName", shopaddressentity.ShippingName, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingaddress]", MyControls.Text("ShippingAddress", shopaddressentity.ShippingAddress, string.Empty, 200, "{}"));
       html = html.Replace("[form.shippingzip]", MyControls.Text("ShippingZip", shopaddressentity.ShippingZip, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingtel]", MyControls.Text("ShippingTel", shopaddressentity.ShippingTel, string.Empty, 20, "{}"));
       html = html.Replace("[form.shippingmobile]", MyControls.Text("ShippingMobile", shopaddressentity.ShippingMobile, string.Empty, 11, "{}"));
       builder.AppendFormat("<form id=\"form{1}\" method=\"post\" action=\"{0}\" onsubmit=\"return SubmitMemberAddress()\" >\r\n", TagUrl.UrlAction("memberupdateaddress"), "memberupdateaddress");
       builder.AppendFormat("<input type=\"hidden\" id=\"AID\" name=\"AID\" value=\"{0}\" />\r\n", tag.id); builder.Append(html); builder.Append("</form>");
       break;
      //搜索订单
      case "member.shopindent":
       // Member indent and collection searches use GET forms to the member pages, prefilled from
       // the id and key query values.
       html = html.Replace("[form.select]", MyControls.SelectIndentSearch("id", UtilsRequest.QueryString("id")));
       html = html.Replace("[form.key]", "<input type=\"text\" id=\"key\" name=\"key\" value=\"" + HttpUtility.HtmlAttributeEncode(UtilsRequest.QueryString("key")) + "\" size=\"50\" maxlength=\"100\" />");
       html = html.Replace("[form.submit]", string.Format("<input type=\"submit\" id=\"BtnShopIndent\" class=\"SearchSubmit\" value=\" {0} \" />", "搜索"));
       builder.AppendFormat("<form method=\"get\" action=\"{0}\" >\r\n", TagUrl.UrlMember("shopindent"));
       builder.Append(html); builder.Append("</form>");
       break;
      //搜索收藏
      case "member.collection":
       html = html.Replace("[form.key]", "<input type=\"text\" id=\"key\" name=\"key\" value=\"" + HttpUtility.HtmlAttributeEncode(UtilsRequest.QueryString("key")) + "\" size=\"50\" maxlength=\"100\" />");
       html = html.Replace("[form.submit]", string.Format("<input type=\"submit\" id=\"BtnCollection\" class=\"SearchSubmit\" value=\" {0} \" />", "搜索"));
       builder.AppendFormat("<form method=\"get\" action=\"{0}\" >\r\n", TagUrl.UrlMember("collection"));
       builder.Append(html); builder.Append("</form>");
       break;
     }//替换字符串
     // The whole block, tag included, is replaced with the built form.
     temp = temp.Replace(match.Value, builder.ToString());
    }
    else temp = temp.Replace(match.Value, string.Empty);
   }
  }
  return temp;
 }
 /// <summary>
 /// 解析控件标签
 /// </summary>
 private static string DataControl(string htmlcode, DataRow dr, TagAttr attr)
 {/*标签属性*/ ModelModuleMenu menuEntity = ModuleMenu.Entity(attr.menuid);
  //匹配符合规则
  MatchCollection matches = Regex.Matches(htmlcode, @"(?i)\{cms:control.*?(\s/\})");
  // Replaces self-closing {cms:control ... /} tags with form controls; TagControls reads the tag
  // and data row, its _type picks a MyControls builder, and an unknown type inserts the raw _val.
  if (matches != null && matches.Count > 0)
  {//循环遍历
   TagControls control;
   foreach (Match match in matches)
   {//初始化变量
    // _id, _val, _class, _max, _attr and the other fields used below all come from this parsed
    // control.
    control = new TagControls(match.Value, dr);
    //获取需要值
    string html = string.Empty;
    switch (control._type)
    {
     //隐藏域
     case "hide": html = MyControls.Hide(control._id, control._val); break;
     case "hidden": html = MyControls.Hidden(control._id, control._val, control._attr); break;
     //文本
     case "div": html = MyControls.Div(control._id, control._val, control._class); break;
     case "text": html = MyControls.Text(control._id, control._val, control._class, control._max, control._attr); break;
     case "textarea": html = MyControls.TextArea(control._id, control._val, control._class, control._attr); break;
     // The editor flag is always true here; textdate and textdatetime differ only in the flag
     // passed to TextDate.
     case "editor": html = MyControls.TextEditor(control._id, control._val, true); break;
     case "textpwd": html = MyControls.TextPwd(control._id, control._class, control._max, control._attr); break;
     case "textdate": html = MyControls.TextDate(control._id, control._val, false); break;
     case "textdatetime": html = MyControls.TextDate(control._id, control._val, true); break;
     case "textcolor": html = MyControls.TextColor(control._id, control._val, control._about); break;
     case "image": html = MyControls.Image(control._id, control._val); break;
     case "images": html = MyControls.Images(control._id, control._val, control._index); break;
     // A file control with a value becomes a textarea; an empty one shows an image preview from
     // the row column named by _about.
     case "file":
      if (control._val != string.Empty)
      {//控件处理中包含编辑器
       html = MyControls.TextArea(control._id, control._val, control._class, control._attr);
      }
      else
      {//图片预览
       html = string.Format("<img style='max-width:100%' src='{0}' />", UtilsData.RowValue(dr, control._about));
      }
      break;
     // Source, textareaedit and checkbox leave html empty, so those tags are removed.
     case "source": break;
     case "textareaedit": break;
     //其他处理
     case "radio": html = MyControls.Radio(control._id, control._val); break;
     case "checkbox": break;
     case "btn": html = MyControls.Btn(control._id, control._val, control._class, control._click); break;
     // Selects are chosen by the control id, not its type, each id mapping to a MyControls select
     // builder.
     case "select":
      switch (control._id)
      {//系统命令
       case "MenuModuleName": html = MyControls.SelectMenuModuleName(control._id, control._val); break;
       case "MenuID": html = MyControls.SelectMenuID(control._id, UtilsAs.AsInt(control._val)); break;
       case "CategoryID": html = MyControls.SelectCategoryID(control._id, UtilsAs.AsInt(control._val), attr.menuid); break;
       case "CategoryTopID": html = MyControls.SelectCategoryTopID(control._id, UtilsAs.AsInt(control._val), attr.menuid); break;
       case "BrandID": html = MyControls.SelectBrandID(control._id, UtilsAs.AsInt(control._val), attr.menuid); break;
       case "BrandTopID": html = MyControls.SelectBrandTopID(control._id, UtilsAs.AsInt(control._val), attr.menuid); break;
       case "LinkTopID": html = MyControls.SelectLinkTopID(control._id, UtilsAs.AsInt(control._val)); break;
       case "LinkType": html = MyControls.SelectLinkType(control._id, UtilsAs.AsInt(control._val)); break;
       case "AdvTarget":
       case "LinkTarget": html = MyControls.SelectTarget(control._id, control._val); break;
       case "MenuUrl": html = MyControls.SelectMenuUrl(control._about); break;
       case "SystemUrl": html = MyControls.SelectSystemUrl(control._about); break;
       case "UrlType": html = MyControls.SelectUrlType(control._id, control._val); break;
       case "VoteTopID": html = MyControls.SelectVoteTopID(control._id, UtilsAs.AsInt(control._val)); break;
       case "GatherID": html = MyControls.SelectGatherID(control._id, UtilsAs.AsInt(control._val)); break;
       // TemplatesItem lists PC templates (true) and TemplatesMobileItem mobile ones (false).
       case "TemplatesItem": html = MyControls.SelectTemplates(control._id, control._val, true); break;
       case "TemplatesMobileItem": html = MyControls.SelectTemplates(control._id, control._val, false); break;
       case "IndentState": html = MyControls.SelectIndentState(control._id, UtilsAs.AsInt(control._val)); break;
       case "BillingCountry":
       case "ShippingCountry": html = MyControls.SelectCountry(control._id, control._val); break;
       case "LogisticsName": html = MyControls.SelectShopLogistics(control._id, control._val); break;
       // These ids use int.Parse, which throws on an empty or non-numeric value; the ids above
       // convert through UtilsAs.AsInt instead.
       case "LogisticsID": html = MyControls.SelectShopLogisticsID(control._id, int.Parse(control._val)); break;
       case "PaymentID": html = MyControls.SelectShopPaymentID(control._id, int.Parse(control._val)); break;
       case "CurrencyID": html = MyControls.SelectShopCurrencyID(control._id, int.Parse(control._val)); break;
       case "CountryID": html = MyControls.SelectCountryID(control._id, int.Parse(control._val)); break;
       case "PaymentInterface": html = MyControls.SelectPaymentInterface(control._id, control._val); break;
       // A select id with no case produces an empty string, removing the tag.
       default: html = string.Empty; break;
      } break;
     default: html = control._val; break;
    }//替换字符串
    // Every identical copy of the control tag receives the same markup.
    htmlcode = htmlcode.Replace(match.Value, html);
   }
  } return htmlcode;
 }
 #endregion
}
}
