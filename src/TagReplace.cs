/*
 * Fills template placeholders of the form [prefix.name] from data objects, with one public method
 * per kind of record and one private engine, Field, that does the work. Each public method picks
 * the prefix (field, attr or tag), the model, the optional TagParm, the loop index, which property
 * counts as the title and which as the image, and a lookup for computed names such as url or
 * percent. Field resolves every match in a fixed order: computed value, index, image URLs, then a
 * reflection read through Value, leaving unknown placeholders untouched. InfoUrl, CategoryUrl and
 * IndentUrl build the computed-name lookups that several methods share.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

using peldarel.start.DAL;

namespace peldarel.start
{
    /// <summary>
    /// 模板字段替换: [field.属性名] 替换为实体的公共属性值(不区分大小写),
    /// 另有 [field.index] [field.url] [field.mobileurl] [field.imageurl] [field.thumbsurl] 等计算值
    /// </summary>
    public class TagReplace
    {
        #region 模块
        /// <summary>
        /// 模块调用: [tag.参数名] 替换为 {cms:page type="module" /} 的标签参数
        /// </summary>
        public static string ReplaceTag(TagParm tag, string html)
        {
            // The TagParm itself is the model, so [tag.x] reads its public property or field x; no
            // title is given, so nothing is truncated.
            return Field(html, "tag", tag, null, 0, null, null, null);
        }
        #endregion

        #region 列表/详细
        /// <summary>
        /// 热点链接
        /// </summary>
        public static string ReplaceSysLink(ModelSysLink m, string html, int index)
        {
            // Computed lookups return null for names they don't handle, which lets Field go on to
            // the entity's own properties. Here the link href feeds both URL variants, with true
            // for url and false for mobileurl.
            return Field(html, "field", m, null, index, "LinkText", "LinkImage", name =>
                name == "url" ? TagUrl.UrlSystem(m.LinkHref, true) : name == "mobileurl" ? TagUrl.UrlSystem(m.LinkHref, false) : null);
        }
        /// <summary>
        /// 栏目
        /// </summary>
        public static string ReplaceMenu(ModelModuleMenu m, string html, int index)
        {
            return Field(html, "field", m, null, index, "MenuName", "MenuImage", name =>
                name == "url" ? TagUrl.UrlMain(m.MenuHtml, m.MenuID) : name == "mobileurl" ? TagUrl.UrlMobileMain(m.MenuHtml, m.MenuID) : null);
        }
        /// <summary>
        /// 分类
        /// </summary>
        public static string ReplaceCategory(ModelModuleCategory m, string html, int index)
        {
            return Field(html, "field", m, null, index, "CategoryName", "CategoryImage", CategoryUrl(m));
        }
        /// <summary>
        /// 单篇文章
        /// </summary>
        public static string ReplaceArticle(TagParm tag, ModelModuleArticle m, string html, int index)
        {
            return Field(html, "field", m, tag, index, "Title", "Image", InfoUrl(m.MenuHtml, m.ID));
        }
        /// <summary>
        /// 新闻
        /// </summary>
        public static string ReplaceNews(TagParm tag, ModelModuleNews m, string html, int index)
        {
            return Field(html, "field", m, tag, index, "Title", "Image", InfoUrl(m.MenuHtml, m.ID));
        }
        /// <summary>
        /// 产品
        /// </summary>
        public static string ReplaceProduct(TagParm tag, ModelModuleProduct m, string html, int index)
        {
            return Field(html, "field", m, tag, index, "Title", "Image", InfoUrl(m.MenuHtml, m.ID));
        }
        /// <summary>
        /// 文件(另有 [field.fileurl] 下载地址)
        /// </summary>
        public static string ReplaceFile(TagParm tag, ModelModuleFile m, string html, int index)
        {
            // The shared detail-page lookup is built once and wrapped, so fileurl is answered
            // first and every other name falls through to it.
            Func<string, string> url = InfoUrl(m.MenuHtml, m.ID);
            return Field(html, "field", m, tag, index, "Title", "Image", name => name == "fileurl" ? TagUrl.UrlFile(m.ID) : url(name));
        }
        /// <summary>
        /// 招聘
        /// </summary>
        public static string ReplaceHr(TagParm tag, ModelModuleHr m, string html, int index)
        {
            // No image property is given, so [field.imageurl] is looked up as an ordinary member
            // and stays unchanged unless the model has a member of that name.
            return Field(html, "field", m, tag, index, "HrTitle", null, InfoUrl(m.MenuHtml, m.HrID));
        }
        /// <summary>
        /// 留言
        /// </summary>
        public static string ReplaceMessage(TagParm tag, ModelModuleMessage m, string html, int index)
        {
            // Without a computed lookup, url and mobileurl are read as ordinary members and are
            // otherwise left as written.
            return Field(html, "field", m, tag, index, "MsgTitle", null, null);
        }
        /// <summary>
        /// 投票(另有 [field.percent] 得票百分比)
        /// </summary>
        /// <param name="sum">总票数,为0时取所属投票主题的总票数</param>
        public static string ReplaceSysVote(ModelSysVote m, string html, decimal sum, int index)
        {
            return Field(html, "field", m, null, index, "VoteName", null, name =>
            {
                if (name != "percent") return null;
                // sum is captured by the lambda, so the first [field.percent] resolves it and
                // later matches in the same template reuse that value; the topic is loaded at most
                // once per call.
                if (sum <= 0) sum = m.VoteTopID > 0 ? SysVote.Entity(m.VoteTopID).VoteSum : m.VoteSum;
                // Example: VoteTotal 1 with a sum of 3 gives Math.Round(33.333…, 2) = 33.33. A sum
                // that is still 0 prints 0 instead of dividing by zero.
                return sum > 0 ? Math.Round(m.VoteTotal * 100M / sum, 2).ToString() : "0";
            });
        }
        /// <summary>
        /// 广告
        /// </summary>
        public static string ReplaceSysAdv(ModelSysAdv m, string html)
        {
            return Field(html, "field", m, null, 0, "AdvName", "AdvImage", name =>
                name == "url" ? TagUrl.UrlSystem(m.AdvHref, true) : name == "mobileurl" ? TagUrl.UrlSystem(m.AdvHref, false) : null);
        }
        /// <summary>
        /// 在线客服
        /// </summary>
        public static string ReplaceService(TagParm tag, ModelConfigService m, string html)
        {
            return Field(html, "field", m, tag, 0, null, null, null);
        }
        /// <summary>
        /// 当前登录会员
        /// </summary>
        public static string ReplaceMember(string html)
        {
            // The current user's entity is loaded on each call. If it is null, Value finds nothing
            // for any name, so only [field.index] changes, to 0.
            return Field(html, "field", Member.Entity(UserLogin.UserID), null, 0, null, null, null);
        }
        /// <summary>
        /// 上一篇/下一篇: [attr.属性名],没有记录时取 [else]…[/else] 的内容,否则为空
        /// </summary>
        public static string ReplaceAttr(ModelModuleCategory m, string html)
        {
            ModelModuleArticle article = m as ModelModuleArticle;
            // ModelModuleArticle derives from ModelModuleCategory, so the same parameter carries
            // either record. An article counts as missing when its ID is 0 or less; any other
            // category counts as missing when it is null or its CategoryID is 0 or less.
            if (article != null ? article.ID <= 0 : (m == null || m.CategoryID <= 0))
            {//没有记录
                string none = Tag.IfElse(html, false);
                // When Tag.IfElse returns the template unchanged, the result is empty rather than
                // the raw [attr.*] markup.
                return none == html ? string.Empty : none;
            }
            // With a record present, Tag.IfElse is called with true before the [attr.*]
            // placeholders are filled.
            html = Tag.IfElse(html, true);
            if (article != null) return Field(html, "attr", m, null, 0, "Title", "Image", InfoUrl(m.MenuHtml, article.ID));
            return Field(html, "attr", m, null, 0, "CategoryName", "CategoryImage", CategoryUrl(m));
        }
        #endregion

        #region 商城
        /// <summary>
        /// 购物车商品
        /// </summary>
        public static string ReplaceShopCart(TagParm tag, ModelShopCart m, string html, int index)
        {
            return Field(html, "field", m, tag, index, "Title", "Image", InfoUrl(m.MenuHtml, m.ID));
        }
        /// <summary>
        /// 购物车合计: [field.count] [field.number] [field.weight] [field.amount] [field.cost] [field.discount] [field.total]
        /// </summary>
        public static string ReplaceShopCart(IList<ModelShopCart> list, string html)
        {
            // Number and amount are computed once, and cost and discount derive from them, so
            // every total placeholder uses the same figures; weight is computed each time
            // [field.weight] appears.
            decimal number = ShopCart.Number(list);
            decimal amount = ShopCart.Amount(list);
            decimal cost = MyShopping.CalculateCost(amount, number);
            decimal discount = MyShopping.CalculateDiscount(amount, number);
            // No model is passed, so names outside the switch find no member and remain as
            // written, except [field.index], which becomes 0.
            return Field(html, "field", null, null, 0, null, null, name =>
            {
                switch (name)
                {
                    case "count": return list.Count.ToString();
                    case "number": return number.ToString();
                    case "weight": return ShopCart.Weight(list).ToString();
                    case "amount": return amount.ToString();
                    case "cost": return cost.ToString();
                    case "discount": return discount.ToString();
                    case "total": return MyShopping.CalculateShopCart(amount, cost, discount).ToString();
                }
                return null;
            });
        }
        /// <summary>
        /// 支付方式
        /// </summary>
        public static string ReplaceShopPayment(ModelShopPayment m, string html, int index)
        {
            return Field(html, "field", m, null, index, "PaymentName", "PaymentImage", null);
        }
        /// <summary>
        /// 物流公司
        /// </summary>
        public static string ReplaceShopLogistics(ModelShopLogistics m, string html, int index)
        {
            return Field(html, "field", m, null, index, "LogisticsName", "LogisticsImage", null);
        }
        /// <summary>
        /// 订单商品
        /// </summary>
        public static string ReplaceShopIndentProduct(TagParm tag, ModelShopCart m, string html, int index)
        {
            return Field(html, "field", m, tag, index, "Title", "Image", InfoUrl(m.MenuHtml, m.ID));
        }
        /// <summary>
        /// 收货地址
        /// </summary>
        public static string ReplaceShopAddress(TagParm tag, ModelShopAddress m, string html, int index)
        {
            // The url is the member page for the address, followed by ?id= and the record's AID.
            return Field(html, "field", m, tag, index, null, null, name =>
                name == "url" ? TagUrl.UrlMember("shopaddressinfo") + "?id=" + m.AID : null);
        }
        /// <summary>
        /// 订单列表
        /// </summary>
        public static string ReplaceShopIndent(TagParm tag, ModelShopIndent m, string html, int index)
        {
            return Field(html, "field", m, tag, index, null, null, IndentUrl(m));
        }
        /// <summary>
        /// 订单详细
        /// </summary>
        public static string ReplaceShopIndent(ModelShopIndent m, string html)
        {
            return Field(html, "field", m, null, 0, null, null, IndentUrl(m));
        }
        #endregion

        #region 方法
        /// <summary>
        /// 内容详细页地址
        /// </summary>
        private static Func<string, string> InfoUrl(string menuHtml, int id)
        {
            return name => name == "url" ? TagUrl.UrlInfo(menuHtml, id) : name == "mobileurl" ? TagUrl.UrlMobileInfo(menuHtml, id) : null;
        }
        /// <summary>
        /// 分类列表页地址
        /// </summary>
        private static Func<string, string> CategoryUrl(ModelModuleCategory m)
        {
            // Category URLs always point to page 1 of the list.
            return name => name == "url" ? TagUrl.UrlList(m.MenuHtml, m.MenuID, m.CategoryID, 1)
                : name == "mobileurl" ? TagUrl.UrlMobileList(m.MenuHtml, m.MenuID, m.CategoryID, 1) : null;
        }
        /// <summary>
        /// 订单地址: 详细页,付款方式页,结算页
        /// </summary>
        private static Func<string, string> IndentUrl(ModelShopIndent m)
        {
            // Answers url, paymenturl and checkouturl, all keyed by IndentID, and returns null
            // otherwise.
            return name => name == "url" ? TagUrl.UrlMember("shopindentinfo") + "?id=" + m.IndentID
                : name == "paymenturl" ? TagUrl.UrlPayment(m.IndentID) : name == "checkouturl" ? TagUrl.UrlCheckout(m.IndentID) : null;
        }
        /// <summary>
        /// 替换 [前缀.名称]: 先取计算值,再取 index/imageurl/thumbsurl,最后取实体的公共属性或字段; 都没有时保留原样
        /// </summary>
        /// <param name="prefix">field, attr 或 tag</param>
        /// <param name="title">标题属性名(tag.len大于0时截取)</param>
        /// <param name="image">图片属性名(用于imageurl/thumbsurl)</param>
        /// <param name="extra">计算值(参数为小写名称,没有时返回null)</param>
        private static string Field(string html, string prefix, object model, TagParm tag, int index, string title, string image, Func<string, string> extra)
        {
            if (string.IsNullOrEmpty(html)) return html;
            // (?i) makes the match case-insensitive, so [FIELD.Title] and [field.title] both
            // match, and \w+ ends the name at the first non-word character.
            return Regex.Replace(html, @"(?i)\[" + prefix + @"\.(\w+)\]", delegate (Match match)
            {
                // Lower-casing here is why every computed lookup compares against lowercase names.
                string name = match.Groups[1].Value.ToLower();
                string value = extra == null ? null : extra(name);
                // Computed values are checked first, so they shadow any model member with the same
                // name, such as a property called Url.
                if (value != null) return value;
                // index is checked before members, so a model property named Index can never be
                // read through this tag.
                if (name == "index") return index.ToString();
                if (image != null && (name == "imageurl" || name == "thumbsurl"))
                {//单图为空时取多图中的封面
                    string img = Value(model, image) ?? string.Empty;
                    string imgs = Value(model, "Images") ?? string.Empty;
                    // ImagesIndex is read by name and converted with UtilsAs.AsInt. A model
                    // without an Images member leaves imgs empty and uses the single image.
                    int imgindex = UtilsAs.AsInt(Value(model, "ImagesIndex"));
                    if (img == string.Empty && imgs != string.Empty)
                        return name == "imageurl" ? ConfigBase.Image(imgs, imgindex) : ConfigBase.ImageThumbs(imgs, imgindex);
                    return name == "imageurl" ? ConfigBase.Image(img) : ConfigBase.ImageThumbs(img);
                }
                value = Value(model, name);
                // Returning match.Value leaves an unknown placeholder in the output exactly as
                // written, including its original case.
                if (value == null) return match.Value;
                // Only the title property is truncated, and only when a TagParm with len above 0
                // is given; for example, len 10 passes the title with 10 and tag.lenstr to
                // UtilsString.SubString.
                if (tag != null && tag.len > 0 && string.Equals(name, title, StringComparison.OrdinalIgnoreCase))
                    value = UtilsString.SubString(value, tag.len, tag.lenstr);
                return value;
            });
        }
        /// <summary>
        /// 读取公共属性或字段的文本值(名称不区分大小写),没有该成员时返回null
        /// </summary>
        private static string Value(object model, string name)
        {
            if (model == null) return null;
            // Properties are searched before fields, so a property wins over a field with the same
            // case-insensitive name; among same-named members, whichever the reflection call lists
            // first is used.
            foreach (PropertyInfo p in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue with no index arguments would throw for
                // them. Convert.ToString turns a null value into an empty string, so a null member
                // clears the placeholder instead of leaving it.
                if (p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(p.GetValue(model, null));
            }
            foreach (FieldInfo f in model.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(f.GetValue(model));
            }
            return null;
        }
        #endregion
    }
}
