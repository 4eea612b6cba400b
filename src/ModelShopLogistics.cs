/*
 * Holds one logistics (shipping method) record as a serializable set of properties that DBAccess
 * maps by name. A new instance has ID 0, which DBAccess.Save treats as an insert, empty texts,
 * zero cost and sort, and starts disabled.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// 物流信息
    /// </summary>
    [Serializable]
    public class ModelShopLogistics
    {
        #region#READ/WRITE
        /// <summary>
        /// 物流ID
        /// </summary>
        public int LogisticsID
        {
            get { return _logisticsid; }
            set { _logisticsid = value; }
        }
        /// <summary>
        /// 物流名称
        /// </summary>
        public string LogisticsName
        {
            get { return _logisticsname; }
            set { _logisticsname = value; }
        }
        /// <summary>
        /// 物流费用
        /// </summary>
        public decimal LogisticsCost
        {
            get { return _logisticscost; }
            set { _logisticscost = value; }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int LogisticsSort
        {
            get { return _logisticssort; }
            set { _logisticssort = value; }
        }
        /// <summary>
        /// 说明
        /// </summary>
        public string LogisticsRemark
        {
            get { return _logisticsremark; }
            set { _logisticsremark = value; }
        }
        /// <summary>
        /// 快递公司图像
        /// </summary>
        public string LogisticsImage
        {
            get { return _logisticsimage; }
            set { _logisticsimage = value; }
        }
        /// <summary>
        /// 开启
        /// </summary>
        public bool LogisticsOpen
        {
            get { return _logisticsopen; }
            set { _logisticsopen = value; }
        }
        /// <summary>
        /// 物流公司接口
        /// </summary>
        public string LogisticsInterface
        {
            get { return _LogisticsInterface; }
            set { _LogisticsInterface = value; }
        }
        #endregion
        /// <summary>
        /// 物流初始化
        /// </summary>
        private int _logisticsid = 0;
        private string _logisticsname = "";
        /// <summary>
        /// The cost starts at zero.
        /// </summary>
        private decimal _logisticscost = 0M;
        private int _logisticssort = 0;
        private string _logisticsremark = "";
        private string _logisticsimage = "";
        /// <summary>
        /// New entries start disabled, whereas the country and currency models start enabled.
        /// </summary>
        private bool _logisticsopen = false;
        private string _LogisticsInterface = string.Empty;
    }
}
