/*
 * Describes one field rule of a gathering job: because it derives from ModelToolsGather, each rule
 * instance also carries the whole parent job's host, address, HTML strings and flags, and adds its
 * own column, display name, regular expression, result value, configuration, sort order and
 * enabled flag. Properties are plain get/set pairs, so nothing here applies the regex or fills
 * GatherInfoValue; that value is only what a caller assigns.
 */
using System;

namespace peldarel.start
{
	/// <summary>
	/// ModelToolsGatherInfo。
	/// </summary>
    [Serializable]
    public class ModelToolsGatherInfo : ModelToolsGather
	{
        /// <summary>
        /// 规则ID
        /// </summary>
        public int GatherInfoID
        {
            get { return _GatherInfoID; }
            set { _GatherInfoID = value; }
        }
		/// <summary>
		/// 字段
		/// </summary>
        public string GatherInfoColumn
        {
            get { return _GatherInfoColumn; }
            set { _GatherInfoColumn = value; }
        }
        /// <summary>
        /// 字段名
		/// </summary>
        public string GatherInfoName
        {
            get { return _GatherInfoName; }
            set { _GatherInfoName = value; }
        }
		/// <summary>
		/// 采集行正则
		/// </summary>
        public string GatherInfoHtmlRegex
        {
            // Kept apart from the inherited GatherHtmlRegex, so a rule can hold its own pattern
            // while the job-level pattern stays reachable on the same object.
            get { return _GatherInfoHtmlRegex; }
            set { _GatherInfoHtmlRegex = value; }
        }
        /// <summary>
        /// 正则结果
        /// </summary>
        public string GatherInfoValue
        {
            get { return _GatherInfoValue; }
            set { _GatherInfoValue = value; }
        }
		/// <summary>
		/// 采集配置
		/// </summary>
        public string GatherInfoConfig
        {
            get { return _GatherInfoConfig; }
            set { _GatherInfoConfig = value; }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int GatherInfoSort
        {
            get { return _GatherInfoSort; }
            set { _GatherInfoSort = value; }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool GatherInfoOpen
        {
            get { return _GatherInfoOpen; }
            set { _GatherInfoOpen = value; }
        }
		private int _GatherInfoID= 0;
        private string _GatherInfoColumn = string.Empty;
        private string _GatherInfoName = string.Empty;
        private string _GatherInfoHtmlRegex = string.Empty;
        private string _GatherInfoValue = string.Empty;
        private string _GatherInfoConfig = string.Empty;
        private int _GatherInfoSort = 0;
        /// <summary>
        /// Rules default to enabled, matching GatherOpen.
        /// </summary>
        private bool _GatherInfoOpen = true;
	}
}
