/*
 * Builds an RSS 2.0 feed by hand as text. The channel header comes from the cached site
 * configuration and the system configuration for the current language. Items come from every menu
 * flagged for RSS, loaded through the DAL call for that menu's module. Product and file lists are
 * copied into news-typed lists so that one loop writes every item.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace peldarel.start
{
    /// <summary>
    /// 前台rss文件
    /// </summary>
    public partial class WebRss : WebBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            /* 
             * 2.0规范
             * <rss version="2.0">
             * <channel>
             * <title>频道名称（是唯一必选值）</title>
             * <link>频道连接</link>
             * <description>描述（是唯一必选值）</description>
             * <language>语言</language>
             * <copyright>版权申明</copyright>
             * <managingEditor>Email地址(编辑部Email)</managingEditor>
             * <webMaster>Email地址(技术人员Email)</webMaster>
             * <pubDate>发表日期</pubDate>
             * <lastBuildDate>最后编辑日期</lastBuildDate>
             * <category>分类</category>
             * <generator>软件名称（说明制作这个RSS文件的软件）</generator>
             * <docs>文档</docs>
             * <cloud>
             * <image>
             *      <title></title>
             *      <url></url>
             *      <link>图片的超级链接URL(当讯息读取器（MessageReader）要显示这个图片时，它要在这个图片外围加建一个〈a href〉超级链接，使用以下语法，将玩家读取器（FriendReader）指引到某个超级链接)</link>
             *      <width>图片宽度（最大144)</width>
             *      <heigth>图片高度（最大400)</heigth>
             *      <description></description>
             * </image>
             * <rating>分级</rating>
             * <textInput>
             *      <title>文字</title>
             *      <description>说明</description>
             *      <name>名称</name>
             *      <link>连接</link>
             * </textInput>
             * <skipHours>跳过小时</skipHours>
             * <skipDays>跳过天</skipDays>
             * <item>
             *  (1)必须包含<title>或<description> (2)app和rss所产生的子项目元素有所不同
             *  <title>讯息标题 (频道部分所能包含的子元素)</title>
             *  <link>讯息连接</link>
             *  <description>说明</description>
             *  <category domain="外部URL">(用来识别此讯息所属的种类)</category>
             *  <comments>指向讯息评语的URL</comments>
             *  <enclosure url="外部URL" length="档案所占之位元数" type="档案的MIME类型" />(#010讯息所附加的多媒体档案，附加档案的类型可以是声讯、影像，或是任何型态的多媒体档案)
             *  <guid isPermaLink="false">用来辨识讯息的唯一值 (isPermaLink的值为true，RSS便会将<guid>所指定的值解读成是一个URL，可以透过该URL找到讯息的全文)</guid>
             *  <pubDate>发表日期</pubDate>
             *  <source url="外部URL">来源。(可以用来参考不同的讯息作者或频道)</source>
             * </item>
             * <channel>
             *  
             */
            if (!Page.IsPostBack)
            {
                StringBuilder strRss = new StringBuilder();
                strRss.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + "\r\n");
                strRss.Append("<rss version=\"2.0\">" + "\r\n");
                strRss.Append("    <channel>" + "\r\n");
                // The channel title is the configured host followed by ":RSS Feed".
                strRss.AppendFormat("      <title>{0}:{1}</title>" + "\r\n", ConfigBase.Entity.Host,"RSS Feed");
                strRss.AppendFormat("      <link>{0}</link>" + "\r\n", ConfigBase.Entity.Domain);
                strRss.AppendFormat("      <language>{0}</language>" + "\r\n", MyLanguages.Value(string.Empty));
                strRss.AppendFormat("      <copyright>RSS Feed By {0}</copyright>" + "\r\n", ConfigBase.Entity.Host);
                // The description uses the MetaDescription of the system configuration for the
                // current language and is wrapped in CDATA, so markup in it does not break the
                // XML.
                strRss.AppendFormat("      <description><![CDATA[{0}]]></description>" + "\r\n", Config.EntityConfigSystem(MyLanguages.Value(string.Empty)).MetaDescription);
                IList<ModelModuleNews> listNews;
                // All menus are listed and filtered here, so the menu flag alone decides which
                // sections appear in the feed.
                foreach (ModelModuleMenu entityMenu in DAL.ModuleMenu.List(DAL.Common.SqlWhereMenu(""), "", ""))
                {
                    if (entityMenu.MenuIsRss == true)
                    {
                        // Starts empty, so a flagged menu whose module name matches no case adds
                        // no items.
                        listNews = new List<ModelModuleNews>();
                        switch (entityMenu.MenuModuleName)
                        {
                            case "新闻图片":
                                listNews = DAL.ModuleNews.List(DAL.Common.SqlWhereNews("", "", entityMenu.MenuID, 0, 0, "", ""), "", "");
                                break;
                            case "产品展示":
                                // The List<ModelModuleNews> constructor accepts these lists only
                                // because their items are ModelModuleNews or a type derived from
                                // it.
                                listNews = new List<ModelModuleNews>(DAL.ModuleProduct.List(DAL.Common.SqlWhereProduct("", "", entityMenu.MenuID, 0, 0, "", ""), "", ""));
                                break;
                            case "文件下载":
                                listNews = new List<ModelModuleNews>(DAL.ModuleFile.List(DAL.Common.SqlWhereFile("", "", entityMenu.MenuID, 0, 0, "", ""), "", ""));
                                break;
                        }
                        foreach (ModelModuleNews entityNews in listNews)
                        {
                            // The item's id is written as an attribute on the item element.
                            strRss.AppendFormat("        <item id=\"{0}\">" + "\r\n", entityNews.ID);
                            // Title, description and author are wrapped in CDATA; link and
                            // category are written as they are, without escaping.
                            strRss.AppendFormat("              <title><![CDATA[{0}]]></title>" + "\r\n", entityNews.Title);
                            strRss.AppendFormat("              <link>{0}</link>" + "\r\n", TagUrl.UrlInfo(entityNews.MenuHtml, entityNews.ID));
                            strRss.AppendFormat("              <description><![CDATA[{0}]]></description>" + "\r\n", entityNews.MetaDescription);
                            strRss.AppendFormat("              <author><![CDATA[{0}]]></author>" + "\r\n", entityNews.Author);
                            strRss.AppendFormat("              <category>{0}</category>" + "\r\n", entityMenu.MenuName);
                            // The date is written as it is stored, with no conversion to an RSS
                            // date format.
                            strRss.AppendFormat("              <pubDate>{0}</pubDate>" + "\r\n", entityNews.Date);
                            strRss.Append("        </item>" + "\r\n");
                        }
                    }
                }
                strRss.Append("    </channel>" + "\r\n");
                strRss.Append("</rss>" + "\r\n");
                // Written only on the first request, not on a postback.
                UtilsRequest.Write(strRss.ToString());
            }
        }
    }
}
