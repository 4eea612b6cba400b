/*
 * Carries one gathering job on top of the menu fields inherited from ModelModuleMenu: a name, a
 * host, a start address, start and end HTML strings, a row regular expression, a free-form
 * configuration string, a sort order and an enabled flag. Only the host setter does any work;
 * every other property stores exactly what it is given and returns it unchanged.
 */
using System;

namespace peldarel.start
{
	/// <summary>
	/// ModelToolsGather。
	/// </summary>
    [Serializable]
    public class ModelToolsGather : ModelModuleMenu
	{
        /// <summary>
        /// 采集ID
        /// </summary>
        public int GatherID
        {
            get { return _GatherID; }
            set { _GatherID = value; }
        }
        /// <summary>
        /// 采集名称
        /// </summary>
        public string GatherName
        {
            get { return _GatherName; }
            set { _GatherName = value; }
        }
		/// <summary>
		/// 采集主机
		/// </summary>
        public string GatherHost
        {
            get { return _GatherHost; }
            // The assigned value is passed through UtilsRequest.Host before it is stored, so the
            // getter returns that helper's result rather than the raw input; the field initializer
            // sets the backing field directly and does not go through this step.
            set { _GatherHost = UtilsRequest.Host(value); }
        }
        /// <summary>
        /// 采集地址
        /// </summary>
        public string GatherUrl
        {
            get { return _GatherUrl; }
            set { _GatherUrl = value; }
        }
		/// <summary>
		/// 采集开始垃圾
		/// </summary>
        public string GatherHtmlStart
        {
            get { return _GatherHtmlStart; }
            set { _GatherHtmlStart = value; }
        }
        /// <summary>
        /// 采集结束垃圾
        /// </summary>
        public string GatherHtmlEnd
        {
            get { return _GatherHtmlEnd; }
            set { _GatherHtmlEnd = value; }
        }
		/// <summary>
		/// 采集行正则
		/// </summary>
        public string GatherHtmlRegex
        {
            get { return _GatherHtmlRegex; }
            set { _GatherHtmlRegex = value; }
        }
		/// <summary>
		/// 采集配置
		/// </summary>
        public string GatherConfig
        {
            get { return _GatherConfig; }
            set { _GatherConfig = value; }
        }
        /// <summary>
        /// 排序
		/// </summary>
        public int GatherSort
        {
            get { return _GatherSort; }
            set { _GatherSort = value; }
        }
		/// <summary>
		/// 是否启用
		/// </summary>
        public bool GatherOpen
        {
            get { return _GatherOpen; }
            set { _GatherOpen = value; }
        }
		private int _GatherID=0;
		private string _GatherName= string.Empty;
		private string _GatherHost= string.Empty;
        private string _GatherUrl = string.Empty;
        private string _GatherHtmlStart = string.Empty;
        private string _GatherHtmlEnd = string.Empty;
        private string _GatherHtmlRegex = string.Empty;
        private string _GatherConfig = string.Empty;
		private int _GatherSort=0;
		/// <summary>
		/// Gather jobs default to enabled, unlike payment methods, which default to disabled.
		/// </summary>
		private bool _GatherOpen = true;
	}
}
