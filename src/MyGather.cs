/*
 * Scrapes pages from other sites into local modules, driven by a stored gather rule and its field
 * rules. GatherExe picks a step from the query value ctype. The steps are: expand the rule's URL
 * list, pull detail links out of a list page, preview each field's extracted value, or build an
 * entity by reflection and save it through the DAL. Templates use {值} for the value to keep,
 * {任意匹配项} for anything and {页码} for a page number. CustomString and CustomValue turn one template
 * into a whole-match pattern and a value-only pattern.
 */
using System;
using System.Text;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace peldarel.start
{
    public class MyGather
    {
        /// <summary>
        /// 执行采集程序
        /// </summary>
        public static string GatherExe()
        {
            // The rule id and page url come from the posted form, while ctype comes from the query
            // string; a ctype other than 0 to 3 returns an empty string.
            int id = UtilsRequest.FormInt("id");
            string url = UtilsRequest.FormString("url");
            ModelToolsGather entity = DAL.SysGather.Entity(id);
            string strVal = string.Empty;
            int datatype = UtilsRequest.QueryInt("ctype");
            switch (datatype)
            {
                case 0://网址采集
                    strVal = UrlList(entity.GatherUrl);
                    break;
                case 1://截取字符串
                    // The page is fetched, cut to the region between the rule's start and end
                    // markers, and only then searched for links, so the link pattern never sees
                    // the rest of the page.
                    strVal = UtilsFile.ReaderWebHtml(url);
                    strVal = StartEndString(strVal, entity.GatherHtmlStart, entity.GatherHtmlEnd);
                    strVal = UrlInfoList(strVal, entity.GatherHtmlRegex, url);
                    break;
                case 2://内容采集测试
                case 3://内容采集保存
                    IList<ModelToolsGatherInfo> list = DAL.ToolsGatherInfo.List(id);
                    switch (datatype)
                    {
                        case 2:
                            // Preview writes one bold line per field with its name and target
                            // column, followed by the extracted value; isDown is false, so no
                            // image is downloaded.
                            StringBuilder sb = new StringBuilder();
                            strVal = UtilsFile.ReaderWebHtml(url);
                            foreach (ModelToolsGatherInfo item in list)
                            {
                                sb.AppendFormat("<strong>{0}&nbsp;&nbsp;{1}</strong><br />", item.GatherInfoName, item.GatherInfoColumn);
                                sb.AppendFormat("{0}<br />", UrlInfoData(item, strVal, url, false));
                            }
                            strVal = sb.ToString();
                            break;
                        case 3:
                            // Saving returns an empty string. A module type other than file, news
                            // or product builds and saves nothing. Gather keeps the source url on
                            // each saved entity.
                            switch (entity.MenuModuleType)
                            {
                                case "file":
                                    ModelModuleFile mFile = GatherEntity<ModelModuleFile>(list, url);
                                    mFile.MenuID = entity.MenuID;
                                    mFile.CategoryID = DAL.ModuleCategory.CategoryID(mFile, entity.MenuID);
                                    mFile.Gather = url;
                                    DAL.ModuleFile.Save(mFile);
                                    break;
                                case "news":
                                    ModelModuleNews mImage = GatherEntity<ModelModuleNews>(list, url);
                                    mImage.MenuID = entity.MenuID;
                                    mImage.CategoryID = DAL.ModuleCategory.CategoryID(mImage, entity.MenuID);
                                    mImage.Gather = url;
                                    DAL.ModuleNews.Save(mImage);
                                    break;
                                case "product":
                                    ModelModuleProduct mProduct = GatherEntity<ModelModuleProduct>(list, url);
                                    mProduct.MenuID = entity.MenuID;
                                    mProduct.CategoryID = DAL.ModuleCategory.CategoryID(mProduct, entity.MenuID);
                                    mProduct.Gather = url;
                                    DAL.ModuleProduct.Save(mProduct);
                                    break;
                            }
                            break;
                    }

                    break;
            }
            return strVal;
        }
        /// <summary>
        /// 识别 列表
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string UrlList(string val)
        {
            // Each non-empty line is either a plain URL, of which only the text before the first
            // comma is kept, or a "pattern,from,to" line containing {页码}. Example:
            // "list_{页码}.html,1,3" gives list_1.html, list_2.html and list_3.html. Missing or
            // non-numeric bounds make int.Parse throw, and from greater than to adds nothing.
            string[] lineArr = UtilsString.Split(val, "\n");
            StringBuilder sb = new StringBuilder();
            foreach (string line in lineArr)
            {
                if (line == string.Empty) continue;
                string[] strArr = line.Split(',');
                if (strArr[0].IndexOf("{页码}") == -1) sb.AppendFormat("{0},", strArr[0]);
                else
                {
                    for (int i = int.Parse(strArr[1]); i <= int.Parse(strArr[2]); i++)
                        sb.AppendFormat("{0},", strArr[0].Replace("{页码}", i.ToString()));
                }
            }
            return UtilsString.LastCharClear(sb.ToString());
        }
        /// <summary>
        /// 识别开始字符及结束字符
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <param name="htmlStart"></param>
        /// <param name="htmlEnd"></param>
        /// <returns></returns>
        public static string StartEndString(string htmlStr, string htmlStart, string htmlEnd)
        {
            // Both markers are regex-escaped, so they match literally, and the lookarounds leave
            // them out of the result. (?is) with the lazy .*? spans line breaks, ignores case and
            // stops at the first end marker after the start marker.
            return UtilsRegex.RegexMatching(htmlStr, string.Format(@"(?is)(?<={0}).*?(?={1})", StandardString(htmlStart), StandardString(htmlEnd)));
        }
        /// <summary>
        /// 匹配地址集
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <param name="htmlRegex"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string UrlInfoList(string htmlStr, string htmlRegex, string url)
        {
            // The hashtable holds links already emitted, compared after they are made absolute, so
            // one link written both relatively and absolutely appears once. Every link, the last
            // included, is followed by a comma.
            Hashtable hash = new Hashtable();
            StringBuilder sb = new StringBuilder();
            MatchCollection mc = Regex.Matches(htmlStr, CustomString(htmlRegex));
            if (mc != null && mc.Count > 0)
            {
                string src = string.Empty;
                foreach (Match m in mc)
                {
                    src = UtilsRegex.RegexMatching(m.Value, CustomValue(htmlRegex));
                    if (src != string.Empty)
                    {
                        src = UrlString(url, src);
                        if (!hash.ContainsKey(src))
                        {
                            hash.Add(src, src);
                            sb.Append(src + ",");
                        }
                    }
                }
            }
            return sb.ToString();
        }
        public static string StandardString(string reg)
        {
            return Regex.Escape(reg);
        }
        public static string CustomString(string htmlRegex)
        {
            // Both placeholders become lazy groups and (?is) is prefixed. The rest of the template
            // is not escaped, so regex characters in it keep their regex meaning. Example:
            // href="{值}" becomes (?is)href="(.*?)".
            htmlRegex = htmlRegex.Replace("{值}", "(.*?)");
            htmlRegex = htmlRegex.Replace("{任意匹配项}", "(.*?)");
            return "(?is)" + htmlRegex;
        }
        public static string CustomValue(string htmlRegex)
        {
            // The whole template becomes a lookbehind, and {值} closes it and opens a lookahead, so
            // only the value is matched. Example: href="{值}" becomes (?is)(?<=href=").*?(?="). The
            // template needs exactly one {值} for the parentheses to balance.
            htmlRegex = "(?<=" + htmlRegex + ")";
            htmlRegex = htmlRegex.Replace("{任意匹配项}", "(.*?)");
            htmlRegex = htmlRegex.Replace("{值}", ").*?(?=");
            return "(?is)" + htmlRegex;
        }
        public static string UrlString(string url, string href)
        {
            // Empty links and links that IsHttp accepts come back unchanged. A link starting with
            // / takes the scheme, host and port of url. Any other link is appended to url cut
            // after its last slash, so page host/a/b.html with c.html gives host/a/c.html.
            // Segments such as ../ are left unresolved.
            if (href != string.Empty && !UtilsRequest.IsHttp(href))
            {
                if (href.Substring(0, 1) == "/")
                {//协议与主机取自页面地址
                    href = new Uri(url).GetLeftPart(UriPartial.Authority) + href;
                }
                else
                {
                    url = url.Substring(0, url.LastIndexOf("/") + 1);
                    href = url + href;
                }
            }
            return href;
        }
        public static string UrlInfoData(ModelToolsGatherInfo item, string html, string url, bool isDown)
        {
            // The steps run in a fixed order: cut the value out with the field's template, wrap it
            // in GatherInfoValue with {值} replaced, then apply the config flags. Flags are found
            // by substring, so one config string can hold several, for example "downimage,domain".
            if (html == string.Empty) return string.Empty;
            if (item.GatherInfoHtmlRegex != string.Empty) html = Extraction(html, item.GatherInfoHtmlRegex);
            if (item.GatherInfoValue != string.Empty)
            {
                html = item.GatherInfoValue.Replace("{值}", html);
            }
            if (item.GatherInfoConfig != string.Empty)
            {
                if (item.GatherInfoConfig.IndexOf("domain") > -1) html = GetUrlHref(url, html);
                if (item.GatherInfoConfig.IndexOf("downimage") > -1) html = GetGatherImage(html, isDown);
                if (item.GatherInfoConfig.IndexOf("editor") > -1)
                    html = UtilsRegex.EditorDownImage(html, ConfigBase.Domain, EditorUploader.ImageSavePath + "/" + EditorUploader.ImageDirRole() + "/", isDown);
            }
            return html.Trim();
        }
        public static string Extraction(string htmlStr, string htmlRegex)
        {
            // Alternatives are separated by |, so | cannot act as regex alternation inside a
            // template. They are tried in order, and the first with a non-empty result wins, its
            // matches joined by spaces.
            StringBuilder sb = new StringBuilder();
            string val = string.Empty;
            string[] regArr = htmlRegex.Split('|');
            foreach (string str in regArr)
            {
                string regCustom = CustomString(str);
                string valCustom = CustomValue(str);
                MatchCollection mc = Regex.Matches(htmlStr, regCustom);
                if (mc != null && mc.Count > 0)
                {
                    foreach (Match m in mc)
                        sb.Append(UtilsRegex.RegexMatching(m.Value, valCustom) + " ");
                }
                val = UtilsString.LastCharClear(sb.ToString());
                if (val != string.Empty)
                {
                    break;
                }
            }
            return val;
        }
        public static T GatherEntity<T>(IList<ModelToolsGatherInfo> list, string url)
        {
            // Each field's column must name a public property of T; otherwise GetProperty returns
            // null and reading PropertyType throws. The page is fetched once for all fields, and
            // isDown is true, so images are downloaded.
            T entity = System.Activator.CreateInstance<T>();
            string html = UtilsFile.ReaderWebHtml(url);
            foreach (ModelToolsGatherInfo item in list)
                UtilsData.SetColumnValue<T>(entity, typeof(T).GetProperty(item.GatherInfoColumn).PropertyType.ToString(), item.GatherInfoColumn, UrlInfoData(item, html, url, true));
            UtilsData.SetEntity<T>(entity, "Language", MyLanguages.Value(""));
            return entity;
        }
        /// <summary>
        /// 处理一下a标签和img的地址
        /// </summary>
        /// <param name="url"></param>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string GetUrlHref(string url, string htmlStr)
        {
            // The first pattern takes double-quoted href values preceded somewhere by a letter a.
            // The second takes img src values in double, single or no quotes, with group 2 holding
            // the address and its position.
            MatchCollection mc = Regex.Matches(htmlStr, @"(?is)(?<=a.+?href="").+?(?="")");
            string href = string.Empty;
            for (int i = mc.Count - 1; i >= 0; i--)
            {//从后往前按位置替换,同一地址或互为子串的地址只补全一次
                href = mc[i].Value;
                if (!UtilsRequest.IsHttp(href)) htmlStr = htmlStr.Remove(mc[i].Index, href.Length).Insert(mc[i].Index, UrlString(url, href));
            }

            mc = Regex.Matches(htmlStr, @"(?is)<img\b[^>]*?src=(['""]?)([^'""\s>]+)[^>]*>");
            for (int i = mc.Count - 1; i >= 0; i--)
            {
                href = mc[i].Groups[2].Value;
                if (!UtilsRequest.IsHttp(href)) htmlStr = htmlStr.Remove(mc[i].Groups[2].Index, href.Length).Insert(mc[i].Groups[2].Index, UrlString(url, href));
            }
            return htmlStr;
        }
        public static string GetGatherImage(string str, bool isDown)
        {
            // The input is a comma list of image URLs, and the result is the matching list of new
            // names under /ImageDirRole/. Each name is built from a timestamp, a counter when
            // there are several, and UrlType of the source. Names are returned whether or not
            // isDown downloads the files. "x.jpg," still takes the several-items branch and gets
            // -1.
            if (str == string.Empty) return string.Empty;
            int index = 0;
            string fileRoot = ConfigBase.UpfilesDir();
            string dic = "/" + EditorUploader.ImageDirRole() + "/";
            string fileDic = string.Empty;
            string[] arr = str.Split(',');
            if (arr.Length > 1)
            {
                foreach (string item in arr)
                {
                    if (item != string.Empty)
                    {
                        index++;
                        string fileName = dic + UtilsString.DateYearMonthDayHourMinuteSecondFF() + "-" + index.ToString() + UtilsRequest.UrlType(item);
                        fileDic = fileDic + fileName + ",";
                        if (isDown) UtilsFile.HttpWebFileDown(item, fileRoot, dic, fileName);
                    }
                }
                str = UtilsString.LastCharClear(fileDic);
            }
            else
            {
                fileDic = dic + UtilsString.DateYearMonthDayHourMinuteSecondFF() + UtilsRequest.UrlType(str);
                if (isDown) UtilsFile.HttpWebFileDown(str, fileRoot, dic, fileDic);
                str = fileDic;
            }
            return str;
        }
        public static string CheckBoxGatherConfig(string id, string val)
        {
            // Renders two checkboxes that share the name id, with values 0 and 1;
            // UtilsControl.Checked decides from val which are marked.
            StringBuilder sb = new StringBuilder();
            string[] text = { "手动定时采集", "列表页面采集" };
            for (int i = 0; i < 2; i++)
            {
                sb.AppendFormat(@"<label for='{0}{1}' ><input type='checkbox' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, i, UtilsControl.Checked(i.ToString(), val), text[i]);
            }
            return sb.ToString();
        }
        public static string CheckBoxGatherInfoConfig(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            string[] text = { "是否下载图片", "是否文本编辑", "是否补全域名" };
            // These values are the substrings UrlInfoData looks for in a field's config, so the
            // two must match.
            string[] value = { "downimage", "editor", "domain" };
            for (int i = 0; i < text.Length; i++)
            {
                sb.AppendFormat(@"<label for='{0}{1}' ><input type='checkbox' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, value[i], UtilsControl.Checked(value[i], val), text[i]);
            }
            return sb.ToString();
        }
    }
}
