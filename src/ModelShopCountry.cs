/*
 * Holds one shipping-country record as a serializable set of properties that DBAccess fills and
 * saves by property name. A new instance has CountryID 0, which DBAccess.Save treats as an insert,
 * and starts enabled with empty name and abbreviation and zero freight.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// 配送国家
    /// </summary>
    [Serializable]
    public class ModelShopCountry
    {
        #region#READ/WRITE
        /// <summary>
        /// 配送国家ID
        /// </summary>
        public int CountryID
        {
            get { return _countryid; }
            set { _countryid = value; }
        }
        /// <summary>
        /// 配送国家名称
        /// </summary>
        public string CountryName
        {
            get { return _countryname; }
            set { _countryname = value; }
        }
        /// <summary>
        /// 国家标志
        /// </summary>
        public string CountryLogogram
        {
            get { return _countrylogogram; }
            set { _countrylogogram = value; }
        }
        /// <summary>
        /// 国际运费
        /// </summary>
        public decimal CountryFreight
        {
            get { return _countryfreight; }
            set { _countryfreight = value; }
        }
        /// <summary>
        /// 开启状态
        /// </summary>
        public bool CountryOpen
        {
            get { return _CountryOpen; }
            set { _CountryOpen = value; }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int CountrySort
        {
            get { return _CountrySort; }
            set { _CountrySort = value; }
        }
        #endregion
        /// <summary>
        /// 配送国家初始化
        /// </summary>
        private int _countryid = 0;
        private string _countryname = string.Empty;
        /// <summary>
        /// New countries start enabled.
        /// </summary>
        private bool _CountryOpen = true;
        private string _countrylogogram = string.Empty;
        /// <summary>
        /// Freight starts at zero with two decimal places of scale.
        /// </summary>
        private decimal _countryfreight = 0.00M;
        private int _CountrySort = 0;
    }
}
