namespace peldarel.start
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Serialized to the ConfigShopCost file; every property name must appear in the form field
    /// list in SaveConfigShopCost to be editable.
    /// </summary>
    [Serializable]
    public class ModelConfigShopCost : IConfig
    {
        /// <summary>
        /// 默认货币类型
        /// </summary>
        public int CurrencyID
        {
            get { return _CurrencyID; }
            set { _CurrencyID = value; }
        }
        /// <summary>
        /// 默认国家配置
        /// </summary>
        public int CountryID
        {
            get { return _CountryID; }
            set { _CountryID = value; }
        }
        /// <summary>
        /// 默认结算方式
        /// </summary>
        public int PaymentID
        {
            get { return _PaymentID; }
            set { _PaymentID = value; }
        }
        /// <summary>
        /// 默认物流方式
        /// </summary>
        public int LogisticsID
        {
            get { return _LogisticsID; }
            set { _LogisticsID = value; }
        }
        /// <summary>
        /// 最低消费
        /// </summary>
        public decimal LowestCurrency
        {
            get { return _LowestCurrency; }
            set { _LowestCurrency = value; }
        }
        /// <summary>
        /// 会员登录后查看价格
        /// </summary>
        public bool IsLogin
        {
            get { return _IsLogin; }
            set { _IsLogin = value; }
        }
        /// <summary>
        /// 保留小数位
        /// </summary>
        public int ReservedDecimal
        {
            // Number of decimal places kept in prices; defaults to 2.
            get { return _ReservedDecimal; }
            set { _ReservedDecimal = value; }
        }
        /// <summary>
        /// 计算模式
        /// </summary>
        public bool ComputeMode
        {
            get { return _ComputeMode; }
            set { _ComputeMode = value; }
        }
        /// <summary>
        /// 会员优惠
        /// </summary>
        public bool CostOpen
        {
            get { return _CostOpen; }
            set { _CostOpen = value; }
        }
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        public bool ModemCostClose
        {
            get { return _ModemCostClose; }
            set { _ModemCostClose = value; }
        }
        /// <summary>
        /// 优惠政策
        /// </summary>
        public bool DiscountOpen
        {
            get { return _DiscountOpen; }
            set { _DiscountOpen = value; }
        }
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        public bool ModemDiscountClose
        {
            get { return _ModemDiscountClose; }
            set { _ModemDiscountClose = value; }
        }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public bool CostRebateMethod
        {
            // CostRebateMethod and DiscountRebateMethod default to true; which method each value
            // means is decided by the pricing code.
            get { return _CostRebateMethod; }
            set { _CostRebateMethod = value; }
        }
        /// <summary>
        /// 满免金额
        /// </summary>
        public decimal CostFree
        {
            get { return _CostFree; }
            set { _CostFree = value; }
        }
        /// <summary>
        /// 优惠额度
        /// </summary>
        public decimal Cost
        {
            get { return _Cost; }
            set { _Cost = value; }
        }
        /// <summary>
        /// 会员自动升级
        /// </summary>
        public bool CostGather
        {
            get { return _CostGather; }
            set { _CostGather = value; }
        }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public bool DiscountRebateMethod
        {
            get { return _DiscountRebateMethod; }
            set { _DiscountRebateMethod = value; }
        }
        /// <summary>
        /// 满免金额
        /// </summary>
        public decimal DiscountFree
        {
            get { return _DiscountFree; }
            set { _DiscountFree = value; }
        }
        /// <summary>
        /// 优惠折扣
        /// </summary>
        public int Discount
        {
            // Stored as a whole number rather than a decimal fraction.
            get { return _Discount; }
            set { _Discount = value; }
        }
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        public string ModemCostArea
        {
            // ModemCostArea and ModemCost are text lists of excluded regions and member groups,
            // applied only when ModemCostClose is true.
            get { return _ModemCostArea; }
            set { _ModemCostArea = value; }
        }
        /// <summary>
        /// 屏蔽会员组
        /// </summary>
        public string ModemCost
        {
            get { return _ModemCost; }
            set { _ModemCost = value; }
        }
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        public string ModemDiscountArea
        {
            // The discount exclusions work the same way, governed by ModemDiscountClose.
            get { return _ModemDiscountArea; }
            set { _ModemDiscountArea = value; }
        }
        /// <summary>
        /// 屏蔽会员组
        /// </summary>
        public string ModemDiscount
        {
            get { return _ModemDiscount; }
            set { _ModemDiscount = value; }
        }

        /// <summary>
        /// 默认货币类型
        /// </summary>
        private int _CurrencyID = 0;
        /// <summary>
        /// 默认国家配置
        /// </summary>
        private int _CountryID = 0;
        /// <summary>
        /// 默认结算方式
        /// </summary>
        private int _PaymentID = 0;
        /// <summary>
        /// 默认物流方式
        /// </summary>
        private int _LogisticsID = 0;
        /// <summary>
        /// 最低消费
        /// </summary>
        private decimal _LowestCurrency = 0;
        /// <summary>
        /// 会员登录后查看价格
        /// </summary>
        private bool _IsLogin = false;
        /// <summary>
        /// 保留小数位
        /// </summary>
        private int _ReservedDecimal = 2;
        /// <summary>
        /// 计算模式
        /// </summary>
        private bool _ComputeMode = true;
        /// <summary>
        /// 会员优惠
        /// </summary>
        private bool _CostOpen = false;
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        private bool _ModemCostClose = true;
        /// <summary>
        /// 优惠政策
        /// </summary>
        private bool _DiscountOpen = false;
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        private bool _ModemDiscountClose = true;
        /// <summary>
        /// 优惠方式
        /// </summary>
        private bool _CostRebateMethod = true;
        /// <summary>
        /// 满免金额
        /// </summary>
        private decimal _CostFree = 0;
        /// <summary>
        /// 优惠额度
        /// </summary>
        private decimal _Cost = 0;
        /// <summary>
        /// 会员自动升级
        /// </summary>
        private bool _CostGather = true;
        /// <summary>
        /// 优惠方式
        /// </summary>
        private bool _DiscountRebateMethod = true;
        /// <summary>
        /// 满免金额
        /// </summary>
        private decimal _DiscountFree = 0;
        /// <summary>
        /// 优惠折扣
        /// </summary>
        private int _Discount = 0;
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        private string _ModemCostArea = string.Empty;
        /// <summary>
        /// 屏蔽会员组
        /// </summary>
        private string _ModemCost = string.Empty;
        /// <summary>
        /// 屏蔽地区
        /// </summary>
        private string _ModemDiscountArea = string.Empty;
        /// <summary>
        /// 屏蔽会员组
        /// </summary>
        private string _ModemDiscount = string.Empty;
    }
}
