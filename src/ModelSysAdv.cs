/*
 * Describes one advertisement as a serializable data object: name, link, link target, image, start
 * date, run length in months, remark, visibility and sort order, plus a language code and the ID
 * of the ad it was synchronised from. Only AdvLanguage has logic, because an empty stored language
 * makes its getter return MyLanguages.AdminGet(); all other members are plain field wrappers.
 * TagReplace.ReplaceSysAdv reads these through reflection, building [field.url] and
 * [field.mobileurl] from AdvHref and the image URLs from AdvImage.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model广告
    /// </summary>
    [Serializable]
    public class ModelSysAdv
    {
        #region AdvID
        private int _AdvID = 0;
        /// <summary>
        /// 广告ID
        /// </summary>
        public int AdvID
        {
            set { _AdvID = value; }
            get { return _AdvID; }
        }
        #endregion

        #region AdvAboutID
        /// <summary>
        /// Defaults to 0 and holds any int as given.
        /// </summary>
        private int _AdvAboutID = 0;
        /// <summary>
        /// 多语言同步的来源广告ID
        /// </summary>
        public int AdvAboutID
        {
            set { _AdvAboutID = value; }
            get { return _AdvAboutID; }
        }
        #endregion

        #region AdvLanguage
        private string _AdvLanguage = string.Empty;
        /// <summary>
        /// 语言(未设置时取后台当前语言)
        /// </summary>
        public string AdvLanguage
        {
            set { _AdvLanguage = value; }
            // Only the exact empty string triggers the fallback. The admin language is fetched on
            // every read and never stored, and a null assignment comes back as null because null
            // is not equal to string.Empty. Serialization keeps the empty field, so the fallback
            // is resolved whenever the copy is read.
            get { return _AdvLanguage != string.Empty ? _AdvLanguage : MyLanguages.AdminGet(); }
        }
        #endregion

        #region AdvName
        private string _AdvName = string.Empty;
        /// <summary>
        /// 广告名称
        /// </summary>
        public string AdvName
        {
            set { _AdvName = value; }
            get { return _AdvName; }
        }
        #endregion

        #region AdvHref
        private string _AdvHref = string.Empty;
        /// <summary>
        /// 链接地址
        /// </summary>
        public string AdvHref
        {
            set { _AdvHref = value; }
            get { return _AdvHref; }
        }
        #endregion

        #region AdvTarget
        private string _AdvTarget = string.Empty;
        /// <summary>
        /// 打开方式
        /// </summary>
        public string AdvTarget
        {
            set { _AdvTarget = value; }
            get { return _AdvTarget; }
        }
        #endregion

        #region AdvImage
        private string _AdvImage = string.Empty;
        /// <summary>
        /// 广告图片
        /// </summary>
        public string AdvImage
        {
            set { _AdvImage = value; }
            get { return _AdvImage; }
        }
        #endregion

        #region AdvDate
        /// <summary>
        /// The start date is plain text; together with AdvMonth it describes the run, but no end
        /// date is computed here.
        /// </summary>
        private string _AdvDate = string.Empty;
        /// <summary>
        /// 投放日期
        /// </summary>
        public string AdvDate
        {
            set { _AdvDate = value; }
            get { return _AdvDate; }
        }
        #endregion

        #region AdvMonth
        /// <summary>
        /// A number of months, 0 by default, with no range enforced.
        /// </summary>
        private int _AdvMonth = 0;
        /// <summary>
        /// 投放月数
        /// </summary>
        public int AdvMonth
        {
            set { _AdvMonth = value; }
            get { return _AdvMonth; }
        }
        #endregion

        #region AdvRemark
        private string _AdvRemark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string AdvRemark
        {
            set { _AdvRemark = value; }
            get { return _AdvRemark; }
        }
        #endregion

        #region AdvOpen
        /// <summary>
        /// New ads default to visible.
        /// </summary>
        private bool _AdvOpen = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool AdvOpen
        {
            set { _AdvOpen = value; }
            get { return _AdvOpen; }
        }
        #endregion

        #region AdvSort
        private int _AdvSort = 0;
        /// <summary>
        /// 排序
        /// </summary>
        public int AdvSort
        {
            set { _AdvSort = value; }
            get { return _AdvSort; }
        }
        #endregion
    }
}
