/*
 * Carries one link entry, plain or image, as get/set properties over private fields, declared
 * against IModel, with separate identifiers for the record, the link and its top-level category.
 * Every property except the language passes straight through to its field. When no language has
 * been stored, the language getter substitutes the result of MyLanguages.AdminGet(), so a freshly
 * built instance reports a language without the caller setting one.
 */
namespace peldarel.start
{
    /// <summary>
    /// 关于+多栏目连接：基本字段信息
    /// </summary>
    public class ModelSysLink : IModel
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public int LinkAboutID
        {
            get { return this._LinkAboutID; }
            set { this._LinkAboutID = value; }
        }

        /// <summary>
        /// 编号ID
        /// </summary>
        public int LinkID
        {
            get { return this._linkid; }
            set { this._linkid = value; }
        }

        /// <summary>
        /// 顶级分类ID
        /// </summary>
        public int LinkTopID
        {
            get { return this._LinkTopID; }
            set { this._LinkTopID = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string LinkText
        {
            get { return this._linktext; }
            set { this._linktext = value; }
        }

        /// <summary>
        /// 简写
        /// </summary>
        public string LinkShort
        {
            get { return _LinkShort; }
            set { _LinkShort = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public string LinkImage
        {
            get { return this._linkimage; }
            set { this._linkimage = value; }
        }

        /// <summary>
        /// 链接
        /// </summary>
        public string LinkHref
        {
            get { return this._linkhref; }
            set { this._linkhref = value; }
        }

        /// <summary>
        /// 打开方式
        /// </summary>
        public string LinkTarget
        {
            get { return this._linktarget; }
            set { this._linktarget = value; }
        }

        /// <summary>
        /// 链接类型：普通链接=0，图片链接=1
        /// </summary>
        public int LinkType
        {
            // Per the summary, 0 marks a plain link and 1 an image link. Nothing here checks the
            // value, so any other integer is stored unchanged.
            get { return this._linktype; }
            set { this._linktype = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string LinkRemark
        {
            get { return this._linkremark; }
            set { this._linkremark = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int LinkSort
        {
            get { return this._linksort; }
            set { this._linksort = value; }
        }

        /// <summary>
        /// 开关
        /// </summary>
        public bool LinkOpen
        {
            get { return _linkopen; }
            set { _linkopen = value; }
        }

        /// <summary>
        /// 语言栏目
        /// </summary>
        public string LinkLanguage
        {
            // The fallback is fetched on every read and never written back, so while the field
            // stays empty the reported language can differ between reads. Only string.Empty
            // triggers it: assigning null makes the getter return null, and assigning "en" returns
            // "en" whatever MyLanguages holds.
            get { return this._linklanguage != string.Empty ? this._linklanguage : MyLanguages.AdminGet(); }
            set { _linklanguage = value; }
        }

        private int _linkid = 0;
        private int _LinkTopID = 0;
        private string _linktext = string.Empty;
        private string _LinkShort = string.Empty;
        private string _linkimage = string.Empty;
        private string _linkhref = string.Empty;
        private string _linktarget = string.Empty;
        private string _linkremark = string.Empty;
        private int _linktype = 0;
        private int _linksort = 0;
        /// <summary>
        /// New links start switched on, so LinkOpen has to be set to false explicitly to switch one
        /// off.
        /// </summary>
        private bool _linkopen = true;
        private string _linklanguage = string.Empty;
        private int _LinkAboutID = 0;
    }
}
