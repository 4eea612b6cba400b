/*
 * Holds the settings a pager needs: total record count, page size, current page, display switches
 * and captions, plus two computed values. PageCount and StartIndex are read-only and are worked
 * out again from RecordCount, PageSize and PageIndex on every read, so those three can be set in
 * any order and there is nothing to recompute. StartIndex depends on PageCount: it first clamps
 * the requested page into range and then computes how many records to skip. Captions and the info
 * template are stored exactly as given, and this class performs no substitution.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model分页配置(按语言保存)
    /// </summary>
    [Serializable]
    public class ModelConfigPager : IConfig
    {
        #region RecordCount
        /// <summary>
        /// Nothing checks this against the other values; zero or a negative count makes PageCount
        /// report a single page.
        /// </summary>
        private int _RecordCount = 0;
        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount
        {
            set { _RecordCount = value; }
            get { return _RecordCount; }
        }
        #endregion

        #region PageSize
        /// <summary>
        /// Defaults to 20. A value of zero or less makes PageCount fall back to 1 and makes
        /// StartIndex come out as 0.
        /// </summary>
        private int _PageSize = 20;
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize
        {
            set { _PageSize = value; }
            get { return _PageSize; }
        }
        #endregion

        #region PageIndex
        /// <summary>
        /// One-based. A value outside 1..PageCount is stored as set and stays visible here as, say,
        /// 0 or 99; it is only clamped when StartIndex is read.
        /// </summary>
        private int _PageIndex = 1;
        /// <summary>
        /// 当前页码(从1开始)
        /// </summary>
        public int PageIndex
        {
            set { _PageIndex = value; }
            get { return _PageIndex; }
        }
        #endregion

        #region NumberCount
        /// <summary>
        /// Defaults to 10 numbered links, and nothing here limits it against PageCount.
        /// </summary>
        private int _NumberCount = 10;
        /// <summary>
        /// 显示的数字页码个数
        /// </summary>
        public int NumberCount
        {
            set { _NumberCount = value; }
            get { return _NumberCount; }
        }
        #endregion

        #region ShowPager
        private bool _ShowPager = true;
        /// <summary>
        /// 只有一页时是否仍显示分页
        /// </summary>
        public bool ShowPager
        {
            set { _ShowPager = value; }
            get { return _ShowPager; }
        }
        #endregion

        #region ShowFirstLastText
        private bool _ShowFirstLastText = true;
        /// <summary>
        /// 是否显示首页、尾页
        /// </summary>
        public bool ShowFirstLastText
        {
            set { _ShowFirstLastText = value; }
            get { return _ShowFirstLastText; }
        }
        #endregion

        #region ShowPrevNextText
        private bool _ShowPrevNextText = true;
        /// <summary>
        /// 是否显示上一页、下一页
        /// </summary>
        public bool ShowPrevNextText
        {
            set { _ShowPrevNextText = value; }
            get { return _ShowPrevNextText; }
        }
        #endregion

        #region ShowCustomHtml
        private bool _ShowCustomHtml = true;
        /// <summary>
        /// 是否显示自定义信息(CustomHtml)
        /// </summary>
        public bool ShowCustomHtml
        {
            set { _ShowCustomHtml = value; }
            get { return _ShowCustomHtml; }
        }
        #endregion

        #region ShowNumberHtml
        private bool _ShowNumberHtml = true;
        /// <summary>
        /// 是否显示数字页码
        /// </summary>
        public bool ShowNumberHtml
        {
            set { _ShowNumberHtml = value; }
            get { return _ShowNumberHtml; }
        }
        #endregion

        #region ShowSelect
        private bool _ShowSelect = true;
        /// <summary>
        /// 是否显示跳转页码下拉框
        /// </summary>
        public bool ShowSelect
        {
            set { _ShowSelect = value; }
            get { return _ShowSelect; }
        }
        #endregion

        #region FirstText
        private string _FirstText = "首页";
        /// <summary>
        /// 首页文字
        /// </summary>
        public string FirstText
        {
            set { _FirstText = value; }
            get { return _FirstText; }
        }
        #endregion

        #region PrevText
        private string _PrevText = "上一页";
        /// <summary>
        /// 上一页文字
        /// </summary>
        public string PrevText
        {
            set { _PrevText = value; }
            get { return _PrevText; }
        }
        #endregion

        #region NextText
        private string _NextText = "下一页";
        /// <summary>
        /// 下一页文字
        /// </summary>
        public string NextText
        {
            set { _NextText = value; }
            get { return _NextText; }
        }
        #endregion

        #region LastText
        private string _LastText = "尾页";
        /// <summary>
        /// 尾页文字
        /// </summary>
        public string LastText
        {
            set { _LastText = value; }
            get { return _LastText; }
        }
        #endregion

        #region CustomHtml
        /// <summary>
        /// Default template. The percent-delimited tokens are kept as literal text and are not
        /// replaced in this class.
        /// </summary>
        private string _CustomHtml = "共%RecordCount%条 每页%PageSize%条 第%PageIndex%/%PageCount%页";
        /// <summary>
        /// 自定义信息，可用%RecordCount%、%PageSize%、%PageIndex%、%PageCount%
        /// </summary>
        public string CustomHtml
        {
            set { _CustomHtml = value; }
            get { return _CustomHtml; }
        }
        #endregion

        #region URLWrite
        /// <summary>
        /// Empty by default, as is URLAddress below; no format check is applied to either value.
        /// </summary>
        private string _URLWrite = string.Empty;
        /// <summary>
        /// 分页网址格式，{0}为页码
        /// </summary>
        public string URLWrite
        {
            set { _URLWrite = value; }
            get { return _URLWrite; }
        }
        #endregion

        #region URLAddress
        private string _URLAddress = string.Empty;
        /// <summary>
        /// 分页网址(会员中心页面)
        /// </summary>
        public string URLAddress
        {
            set { _URLAddress = value; }
            get { return _URLAddress; }
        }
        #endregion

        #region PageCount
        /// <summary>
        /// 总页数(由RecordCount和PageSize算出，至少为1)
        /// </summary>
        public int PageCount
        {
            get
            {
                // A non-positive size or count yields 1, so an empty result set still counts as
                // one page and the division below never divides by zero.
                if (PageSize <= 0 || RecordCount <= 0) return 1;
                // Integer ceiling division. RecordCount 45 with PageSize 20 gives (45+19)/20 = 3,
                // while RecordCount 40 gives 59/20 = 2, so an exact multiple adds no extra page.
                return (RecordCount + PageSize - 1) / PageSize;
            }
        }
        #endregion

        #region StartIndex
        /// <summary>
        /// 当前页第一条记录之前的记录数，即(PageIndex-1)*PageSize；PageIndex超出1..PageCount时按首页或尾页计算
        /// </summary>
        public int StartIndex
        {
            get
            {
                // The high end is clamped first. PageIndex 5 with 45 records at 20 per page gives
                // PageCount 3, so index becomes 3 and the result is (3-1)*20 = 40.
                int index = PageIndex > PageCount ? PageCount : PageIndex;
                // The low end is clamped next, so PageIndex 0 or a negative value acts as page 1
                // and yields 0. PageCount is always at least 1, so the two clamps never conflict.
                if (index < 1) index = 1;
                return (index - 1) * PageSize;
            }
        }
        #endregion
    }
}
