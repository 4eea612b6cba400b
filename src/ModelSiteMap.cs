/*
 * Holds one site-map entry whose values all map to same-named XML attributes. Flags such as open
 * and parent are kept as text, not bool.
 */
namespace peldarel.start
{
    using System;
    using System.Web;
    using System.Xml.Serialization;

    /// <summary>
    /// Each property carries XmlAttribute, so XML serialization writes it as an attribute of the
    /// element, not as a child element.
    /// </summary>
    [Serializable]
    public class ModelSiteMap
    {
        /// <summary>
        /// 标题
        /// </summary>
        [XmlAttribute("text")]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
        /// <summary>
        /// 是否默认展开
        /// </summary>
        [XmlAttribute("open")]
        public string open
        {
            // ConfigSiteMaps.List never sets open or source, so entries it builds keep the empty
            // default for both.
            get { return _open; }
            set { _open = value; }
        }
        /// <summary>
        /// 父级目录
        /// </summary>
        [XmlAttribute("parent")]
        public string parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        /// <summary>
        /// 图片
        /// </summary>
        [XmlAttribute("ico")]
        public string ico
        {
            get { return _ico; }
            set { _ico = value; }
        }
        /// <summary>
        /// 链接地址
        /// </summary>
        [XmlAttribute("parm")]
        public string parm
        {
            get { return _parm; }
            set { _parm = value; }
        }
        /// <summary>
        /// 数据源
        /// </summary>
        [XmlAttribute("source")]
        public string source
        {
            get { return _source; }
            set { _source = value; }
        }
        /// <summary>
        /// 权限
        /// </summary>
        [XmlAttribute("show")]
        public string show
        {
            get { return _show; }
            set { _show = value; }
        }
        /// <summary>
        /// Every field starts as an empty string, so unset values read as "" rather than null.
        /// </summary>
        private string _text = string.Empty;
        private string _open = string.Empty;
        private string _parent = string.Empty;
        private string _ico = string.Empty;
        private string _parm = string.Empty;
        private string _source = string.Empty;
        private string _show = string.Empty;
    }
}
