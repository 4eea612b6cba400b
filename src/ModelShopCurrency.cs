/*
 * Holds one currency record as a serializable set of properties that DBAccess maps by name, plus a
 * computed three-letter code. A new instance has ID 0, empty texts, exchange rate 1, is enabled
 * and is not the system default. The web namespaces imported here are not used by this class.
 */
using System.Web;
using System.Web.UI;
using System;

namespace peldarel.start
{
    /// <summary>
    /// 货币信息
    /// </summary>
    [Serializable]
    public class ModelShopCurrency
    {
        #region#READ/WRITE
        /// <summary>
        /// 货币ID
        /// </summary>
        public int CurrencyID
        {
            get { return _CurrencyID; }
            set { _CurrencyID = value; }
        }
        /// <summary>
        /// 币种名称
        /// </summary>
        public string CurrencyName
        {
            get { return _CurrencyName; }
            set { _CurrencyName = value; }
        }
        /// <summary>
        /// 币种
        /// </summary>
        public string CurrencyType
        {
            get { return _CurrencyType; }
            set { _CurrencyType = value; }
        }
        /// <summary>
        /// 币种英文简写
        /// </summary>
        public string CurrencyTypeEN
        {
            get
            {
                // Computed from CurrencyType, not stored, and has no setter. Six Chinese currency
                // names map to their ISO 4217 codes. Any other value, including the empty default,
                // gives an empty string.
                switch (CurrencyType)
                {
                    case "美元": return "USD";
                    case "澳元": return "AUD";
                    case "加元": return "CAD";
                    case "欧元": return "EUR";
                    case "英磅": return "GBP";
                    case "人民币": return "CNY";
                    default: return string.Empty;
                }
            }
        }
        /// <summary>
        /// 币种符号
        /// </summary>
        public string CurrencySymbol
        {
            get { return _CurrencySymbol; }
            set { _CurrencySymbol = value; }
        }
        /// <summary>
        /// 汇率
        /// </summary>
        public decimal CurrencyExchangeRate
        {
            get { return _CurrencyExchangeRate; }
            set { _CurrencyExchangeRate = value; }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int CurrencySort
        {
            get { return _CurrencySort; }
            set { _CurrencySort = value; }
        }
        /// <summary>
        /// 开启
        /// </summary>
        public bool CurrencyOpen
        {
            get { return _CurrencyOpen; }
            set { _CurrencyOpen = value; }
        }
        /// <summary>
        /// 国家图像
        /// </summary>
        public string CurrencyImage
        {
            get { return _CurrencyImage; }
            set { _CurrencyImage = value; }
        }
        /// <summary>
        /// 默认系统
        /// </summary>
        public bool CurrencySystem
        {
            get { return _CurrencySystem; }
            set { _CurrencySystem = value; }
        }
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        private int _CurrencyID = 0;
        private string _CurrencyName = string.Empty;
        private string _CurrencyType = string.Empty;
        private string _CurrencySymbol = string.Empty;
        /// <summary>
        /// A new currency's rate starts at 1 rather than 0.
        /// </summary>
        private decimal _CurrencyExchangeRate = 1M;
        private int _CurrencySort = 0;
        private bool _CurrencyOpen = true;
        private string _CurrencyImage = string.Empty;
        private bool _CurrencySystem = false;
    }
}
