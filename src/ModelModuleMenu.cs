/*
 * Holds the settings of one site section as a serializable data object: display names and images,
 * the directory name that TagReplace.ReplaceMenu passes with MenuID to the URL builders, an RSS
 * switch, the module name, comma-separated field lists for the editors, twelve meta strings, and
 * sort and visibility values. All members except MenuModuleType are plain get/set pairs over
 * private fields with empty, 0, false or true defaults. MenuModuleType is read-only and is
 * recomputed from MenuModuleName on every read, so changing the module name changes the type at
 * once.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model系统栏目
    /// </summary>
    [Serializable]
    public class ModelModuleMenu
    {
        #region MenuID
        /// <summary>
        /// Starts at 0 until assigned; ReplaceMenu hands it together with MenuHtml to
        /// TagUrl.UrlMain and UrlMobileMain for [field.url] and [field.mobileurl].
        /// </summary>
        private int _MenuID = 0;
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int MenuID
        {
            set { _MenuID = value; }
            get { return _MenuID; }
        }
        #endregion

        #region MenuName
        /// <summary>
        /// ReplaceMenu names MenuName as its title property, but it passes no TagParm, so length
        /// truncation never applies to it there.
        /// </summary>
        private string _MenuName = string.Empty;
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string MenuName
        {
            set { _MenuName = value; }
            get { return _MenuName; }
        }
        #endregion

        #region MenuShort
        private string _MenuShort = string.Empty;
        /// <summary>
        /// 栏目短名称
        /// </summary>
        public string MenuShort
        {
            set { _MenuShort = value; }
            get { return _MenuShort; }
        }
        #endregion

        #region MenuImage
        /// <summary>
        /// MenuImage is the image property ReplaceMenu uses for [field.imageurl] and
        /// [field.thumbsurl]. This class has no Images property, so the multi-image fallback in
        /// TagReplace never applies, and an empty MenuImage is passed to ConfigBase as it is.
        /// </summary>
        private string _MenuImage = string.Empty;
        /// <summary>
        /// 栏目图片
        /// </summary>
        public string MenuImage
        {
            set { _MenuImage = value; }
            get { return _MenuImage; }
        }
        #endregion

        #region MenuImageAdv
        private string _MenuImageAdv = string.Empty;
        /// <summary>
        /// 栏目广告图片
        /// </summary>
        public string MenuImageAdv
        {
            set { _MenuImageAdv = value; }
            get { return _MenuImageAdv; }
        }
        #endregion

        #region MenuRemark
        private string _MenuRemark = string.Empty;
        /// <summary>
        /// 栏目说明
        /// </summary>
        public string MenuRemark
        {
            set { _MenuRemark = value; }
            get { return _MenuRemark; }
        }
        #endregion

        #region MenuHtml
        /// <summary>
        /// Changing this value changes every URL ReplaceMenu builds for the section, because it is
        /// passed straight to the URL builders.
        /// </summary>
        private string _MenuHtml = string.Empty;
        /// <summary>
        /// 栏目目录名(用于网址和模板文件名)
        /// </summary>
        public string MenuHtml
        {
            set { _MenuHtml = value; }
            get { return _MenuHtml; }
        }
        #endregion

        #region MenuIsRss
        /// <summary>
        /// Off by default; a new section has RSS switched off until it is set.
        /// </summary>
        private bool _MenuIsRss = false;
        /// <summary>
        /// 是否输出RSS
        /// </summary>
        public bool MenuIsRss
        {
            set { _MenuIsRss = value; }
            get { return _MenuIsRss; }
        }
        #endregion

        #region MenuModuleName
        /// <summary>
        /// This value must equal one of the six names in the MenuModuleType switch exactly
        /// (ordinal, case-sensitive, no extra spaces), or MenuModuleType returns an empty string.
        /// </summary>
        private string _MenuModuleName = string.Empty;
        /// <summary>
        /// 模块名称：单篇文章,文件下载,新闻图片,产品展示,在线留言,人才招聘
        /// </summary>
        public string MenuModuleName
        {
            set { _MenuModuleName = value; }
            get { return _MenuModuleName; }
        }
        #endregion

        #region MenuModuleShow
        /// <summary>
        /// The list is one comma-joined string; nothing in this class splits or validates it.
        /// </summary>
        private string _MenuModuleShow = string.Empty;
        /// <summary>
        /// 信息编辑时显示的字段(逗号分隔)
        /// </summary>
        public string MenuModuleShow
        {
            set { _MenuModuleShow = value; }
            get { return _MenuModuleShow; }
        }
        #endregion

        #region MenuModuleShowText
        /// <summary>
        /// The one-to-one pairing with MenuModuleShow rests on both strings having the same number
        /// of comma-separated items in the same order. The class stores them independently, so
        /// whoever edits one must edit the other.
        /// </summary>
        private string _MenuModuleShowText = string.Empty;
        /// <summary>
        /// 信息编辑时显示字段的文字说明(逗号分隔，与MenuModuleShow一一对应)
        /// </summary>
        public string MenuModuleShowText
        {
            set { _MenuModuleShowText = value; }
            get { return _MenuModuleShowText; }
        }
        #endregion

        #region MenuModuleShowCategory
        /// <summary>
        /// This works like MenuModuleShow, but for the category or resume editor, with its labels
        /// kept by position in MenuModuleShowCategoryText.
        /// </summary>
        private string _MenuModuleShowCategory = string.Empty;
        /// <summary>
        /// 分类(或简历)编辑时显示的字段(逗号分隔)
        /// </summary>
        public string MenuModuleShowCategory
        {
            set { _MenuModuleShowCategory = value; }
            get { return _MenuModuleShowCategory; }
        }
        #endregion

        #region MenuModuleShowCategoryText
        private string _MenuModuleShowCategoryText = string.Empty;
        /// <summary>
        /// 分类(或简历)编辑时显示字段的文字说明(逗号分隔)
        /// </summary>
        public string MenuModuleShowCategoryText
        {
            set { _MenuModuleShowCategoryText = value; }
            get { return _MenuModuleShowCategoryText; }
        }
        #endregion

        #region MenuMetaTitle
        /// <summary>
        /// This is the first of twelve meta strings: title, keywords and description each have a
        /// general value plus List, Info and Search variants, all empty by default. The class
        /// prefers none of them over another, so any fallback from a page-specific value to the
        /// general one is up to the reader.
        /// </summary>
        private string _MenuMetaTitle = string.Empty;
        /// <summary>
        /// 网页标题
        /// </summary>
        public string MenuMetaTitle
        {
            set { _MenuMetaTitle = value; }
            get { return _MenuMetaTitle; }
        }
        #endregion

        #region MenuMetaTitleList
        private string _MenuMetaTitleList = string.Empty;
        /// <summary>
        /// 列表页网页标题
        /// </summary>
        public string MenuMetaTitleList
        {
            set { _MenuMetaTitleList = value; }
            get { return _MenuMetaTitleList; }
        }
        #endregion

        #region MenuMetaTitleInfo
        private string _MenuMetaTitleInfo = string.Empty;
        /// <summary>
        /// 详细页网页标题
        /// </summary>
        public string MenuMetaTitleInfo
        {
            set { _MenuMetaTitleInfo = value; }
            get { return _MenuMetaTitleInfo; }
        }
        #endregion

        #region MenuMetaTitleSearch
        private string _MenuMetaTitleSearch = string.Empty;
        /// <summary>
        /// 搜索页网页标题
        /// </summary>
        public string MenuMetaTitleSearch
        {
            set { _MenuMetaTitleSearch = value; }
            get { return _MenuMetaTitleSearch; }
        }
        #endregion

        #region MenuMetaKeywords
        /// <summary>
        /// Keywords follow the same pattern as the titles, with one general value and three
        /// page-kind variants.
        /// </summary>
        private string _MenuMetaKeywords = string.Empty;
        /// <summary>
        /// 网页关键词
        /// </summary>
        public string MenuMetaKeywords
        {
            set { _MenuMetaKeywords = value; }
            get { return _MenuMetaKeywords; }
        }
        #endregion

        #region MenuMetaKeywordsList
        private string _MenuMetaKeywordsList = string.Empty;
        /// <summary>
        /// 列表页网页关键词
        /// </summary>
        public string MenuMetaKeywordsList
        {
            set { _MenuMetaKeywordsList = value; }
            get { return _MenuMetaKeywordsList; }
        }
        #endregion

        #region MenuMetaKeywordsInfo
        private string _MenuMetaKeywordsInfo = string.Empty;
        /// <summary>
        /// 详细页网页关键词
        /// </summary>
        public string MenuMetaKeywordsInfo
        {
            set { _MenuMetaKeywordsInfo = value; }
            get { return _MenuMetaKeywordsInfo; }
        }
        #endregion

        #region MenuMetaKeywordsSearch
        private string _MenuMetaKeywordsSearch = string.Empty;
        /// <summary>
        /// 搜索页网页关键词
        /// </summary>
        public string MenuMetaKeywordsSearch
        {
            set { _MenuMetaKeywordsSearch = value; }
            get { return _MenuMetaKeywordsSearch; }
        }
        #endregion

        #region MenuMetaDescription
        private string _MenuMetaDescription = string.Empty;
        /// <summary>
        /// 网页说明
        /// </summary>
        public string MenuMetaDescription
        {
            set { _MenuMetaDescription = value; }
            get { return _MenuMetaDescription; }
        }
        #endregion

        #region MenuMetaDescriptionList
        private string _MenuMetaDescriptionList = string.Empty;
        /// <summary>
        /// 列表页网页说明
        /// </summary>
        public string MenuMetaDescriptionList
        {
            set { _MenuMetaDescriptionList = value; }
            get { return _MenuMetaDescriptionList; }
        }
        #endregion

        #region MenuMetaDescriptionInfo
        private string _MenuMetaDescriptionInfo = string.Empty;
        /// <summary>
        /// 详细页网页说明
        /// </summary>
        public string MenuMetaDescriptionInfo
        {
            set { _MenuMetaDescriptionInfo = value; }
            get { return _MenuMetaDescriptionInfo; }
        }
        #endregion

        #region MenuMetaDescriptionSearch
        private string _MenuMetaDescriptionSearch = string.Empty;
        /// <summary>
        /// 搜索页网页说明
        /// </summary>
        public string MenuMetaDescriptionSearch
        {
            set { _MenuMetaDescriptionSearch = value; }
            get { return _MenuMetaDescriptionSearch; }
        }
        #endregion

        #region MenuSort
        /// <summary>
        /// The sort key defaults to 0, so new sections tie until they are given an order.
        /// </summary>
        private int _MenuSort = 0;
        /// <summary>
        /// 排序
        /// </summary>
        public int MenuSort
        {
            set { _MenuSort = value; }
            get { return _MenuSort; }
        }
        #endregion

        #region MenuOpen
        /// <summary>
        /// New sections start visible.
        /// </summary>
        private bool _MenuOpen = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool MenuOpen
        {
            set { _MenuOpen = value; }
            get { return _MenuOpen; }
        }
        #endregion

        #region MenuModuleType
        /// <summary>
        /// 模块类型(由MenuModuleName得出，非数据库字段)：article,file,news,product,message,hr
        /// </summary>
        public string MenuModuleType
        {
            // There is no backing field, so the value cannot be set and is not kept by
            // serialization. Templates can still read it as [field.menumoduletype] through
            // TagReplace's reflection lookup.
            get
            {
                // A C# string switch compares ordinally, so each case matches only the exact
                // stored text; the name listed first, for example, yields article.
                switch (MenuModuleName)
                {
                    case "单篇文章": return "article";
                    case "文件下载": return "file";
                    case "新闻图片": return "news";
                    case "产品展示": return "product";
                    case "在线留言": return "message";
                    case "人才招聘": return "hr";
                    // Any other name, including an empty MenuModuleName, gives string.Empty rather
                    // than an exception.
                    default: return string.Empty;
                }
            }
        }
        #endregion
    }
}
