/*
 * Reads and writes the site-map XML file behind the admin menu. ListXml loads the file on every
 * call and returns its ModelSiteMaps element. List turns enabled children into ModelSiteMap
 * objects and expands "menu" sources into one entry per module menu. Edit renders a checkbox per
 * child, and Save writes the posted states back to each child's "open" attribute. Edit and Save
 * pair checkboxes with children by the name "input" plus the child's "parm" attribute.
 */
namespace peldarel.start
{
    #region 引用命名
    using System;
    using System.Web;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using peldarel.start.DAL;
    #endregion

    /// <summary>
    /// 站点地图配置
    /// </summary>
    public class ConfigSiteMaps
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        private const string _FileName = "ConfigSiteMap";

        /// <summary>
        /// 获取所有数据节点
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlNode ListXml()
        {
            string filePath = Config.FilePath(_FileName);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(filePath);
            return doc.SelectSingleNode("//ModelSiteMaps");
        }
        /// <summary>
        /// 获取菜单列表
        /// </summary>
        /// <returns></returns>
        public static IList<ModelSiteMap> List()
        {
            IList<ModelSiteMap> list = new List<ModelSiteMap>();
            ModelSiteMap m;
            IList<ModelModuleMenu> listmenu;
            foreach (System.Xml.XmlNode xmlnode in ListXml())
            {
                // The open check and the source check are independent. A child with open false is
                // left out itself, but its "menu" source is still expanded.
                if (UtilsAs.AsBool(UtilsData.XmlAttrText(xmlnode, "open")))
                {
                    m = new ModelSiteMap();
                    m.text = UtilsData.XmlAttrText(xmlnode, "text");
                    m.parent = UtilsData.XmlAttrText(xmlnode, "parent");
                    m.ico = UtilsData.XmlAttrText(xmlnode, "ico");
                    m.parm = UtilsData.XmlAttrText(xmlnode, "parm");
                    m.show = UtilsData.XmlAttrText(xmlnode, "show");
                    list.Add(m);
                }
                if (UtilsData.XmlAttrText(xmlnode, "source") != string.Empty)
                {
                    //数据源
                    switch (UtilsData.XmlAttrText(xmlnode, "source"))
                    {
                        case "menu":
                            listmenu = ModuleMenu.List("", "", "");
                            if (listmenu != null && listmenu.Count > 0)
                            {
                                foreach (ModelModuleMenu item in listmenu)
                                {
                                    m = new ModelSiteMap();
                                    m.text = item.MenuName;
                                    m.parent = "false";
                                    m.ico = string.Empty;
                                    // Example: a menu with module type "news" and id 5 gives parm
                                    // "news&menuid=5". parent is the string "false" because flags
                                    // here are text.
                                    m.parm = item.MenuModuleType + "&menuid=" + item.MenuID.ToString();
                                    list.Add(m);
                                }
                            } break;
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 编辑菜单
        /// </summary>
        /// <returns></returns>
        public static string Edit()
        {
            StringBuilder build = new StringBuilder();
            build.Append("<dl>");
            foreach (System.Xml.XmlNode getitem in ListXml())
            {
                // Children whose parent attribute reads true render as dt headings and the others
                // as dd items. Each checkbox is checked from the child's current open value.
                if (UtilsAs.AsBool(UtilsData.XmlAttrText(getitem, "parent")))
                    build.AppendFormat("<dt >{0}</dt>", MyControls.Checkbox("input" + UtilsData.XmlAttrText(getitem, "parm"), UtilsData.XmlAttrText(getitem, "text"), UtilsAs.AsBool(UtilsData.XmlAttrText(getitem, "open"))));
                else build.AppendFormat("<dd>{0}</dd>", MyControls.Checkbox("input" + UtilsData.XmlAttrText(getitem, "parm"), UtilsData.XmlAttrText(getitem, "text"), UtilsAs.AsBool(UtilsData.XmlAttrText(getitem, "open"))));
            }
            build.Append("</dl>");
            return build.ToString();
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        public static bool Save()
        {
            string filePath = Config.FilePath(_FileName);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(filePath);
            // Every child must already have an "open" attribute, since it is indexed directly. A
            // checkbox missing from the post counts as false, and the value is lowercased to
            // "true" or "false" so AsBool in List and Edit reads it back.
            foreach (System.Xml.XmlNode item in doc.SelectSingleNode("//ModelSiteMaps"))
                item.Attributes["open"].InnerText = UtilsRequest.FormBoolean("input" + UtilsData.XmlAttrText(item, "parm"), false).ToString().ToLower();

            doc.Save(filePath);
            // Returns true whenever the method finishes; a failed load or save throws instead of
            // returning false.
            return true;
        }
    }
}
