/*
 * Represents both a poll topic and its options in one serializable data object. A row with
 * VoteTopID 0 is a topic, and a row with a positive VoteTopID is an option under that topic. Each
 * option keeps its own VoteTotal, while VoteSum holds the topic-wide total that
 * TagReplace.ReplaceSysVote divides by to print percentages. VoteLanguage falls back to
 * MyLanguages.AdminGet() when it is empty; every other member is a plain field wrapper.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model在线投票
    /// </summary>
    [Serializable]
    public class ModelSysVote
    {
        #region VoteID
        private int _VoteID = 0;
        /// <summary>
        /// 投票ID
        /// </summary>
        public int VoteID
        {
            set { _VoteID = value; }
            get { return _VoteID; }
        }
        #endregion

        #region VoteAboutID
        private int _VoteAboutID = 0;
        /// <summary>
        /// 多语言同步的来源投票ID
        /// </summary>
        public int VoteAboutID
        {
            set { _VoteAboutID = value; }
            get { return _VoteAboutID; }
        }
        #endregion

        #region VoteLanguage
        private string _VoteLanguage = string.Empty;
        /// <summary>
        /// 语言(未设置时取后台当前语言)
        /// </summary>
        public string VoteLanguage
        {
            set { _VoteLanguage = value; }
            // This uses the same fallback as AdvLanguage: only string.Empty triggers AdminGet(),
            // which runs on every read, and null is returned as null.
            get { return _VoteLanguage != string.Empty ? _VoteLanguage : MyLanguages.AdminGet(); }
        }
        #endregion

        #region VoteTopID
        private int _VoteTopID = 0;
        /// <summary>
        /// 所属投票主题ID，为0时是投票主题
        /// </summary>
        public int VoteTopID
        {
            // ReplaceSysVote tests VoteTopID > 0 to decide whether to load the topic's VoteSum
            // through SysVote.Entity or to use this row's own VoteSum.
            set { _VoteTopID = value; }
            get { return _VoteTopID; }
        }
        #endregion

        #region VoteName
        private string _VoteName = string.Empty;
        /// <summary>
        /// 投票主题或选项名称
        /// </summary>
        public string VoteName
        {
            set { _VoteName = value; }
            get { return _VoteName; }
        }
        #endregion

        #region VoteTotal
        /// <summary>
        /// Worked example for ReplaceSysVote: a VoteTotal of 3 with a sum of 12 gives
        /// Math.Round(300 / 12, 2) = 25.
        /// </summary>
        private int _VoteTotal = 0;
        /// <summary>
        /// 票数
        /// </summary>
        public int VoteTotal
        {
            set { _VoteTotal = value; }
            get { return _VoteTotal; }
        }
        #endregion

        #region VoteSelected
        private bool _VoteSelected = false;
        /// <summary>
        /// 是否多选
        /// </summary>
        public bool VoteSelected
        {
            set { _VoteSelected = value; }
            get { return _VoteSelected; }
        }
        #endregion

        #region VoteSort
        private int _VoteSort = 0;
        /// <summary>
        /// 排序
        /// </summary>
        public int VoteSort
        {
            set { _VoteSort = value; }
            get { return _VoteSort; }
        }
        #endregion

        #region VoteOpen
        private bool _VoteOpen = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool VoteOpen
        {
            set { _VoteOpen = value; }
            get { return _VoteOpen; }
        }
        #endregion

        #region VoteSum
        private int _VoteSum = 0;
        /// <summary>
        /// 主题下所有选项的总票数(查询时计算，非数据库字段)
        /// </summary>
        public int VoteSum
        {
            set { _VoteSum = value; }
            get { return _VoteSum; }
        }
        #endregion
    }
}
