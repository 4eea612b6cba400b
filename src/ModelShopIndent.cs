using System;
namespace peldarel.start
{
    [Serializable]
    public class ModelShopIndent : ModelShopAddress
    {
        /// <summary>
        /// Read-only and recomputed on each read: IndentItem "AB" with IndentID 15 gives "AB15". On
        /// a fresh instance it gives "0", because the empty prefix is followed by the default id.
        /// </summary>
        public string OrderItem
        {
            get { return IndentItem + IndentID.ToString(); }
        }
        #region 订单主表的Public属性
        public int IndentID
        {
            get { return _indentid; }
            set { _indentid = value; }
        }
        public string IndentItem
        {
            get { return _indentitem; }
            set { _indentitem = value; }
        }
        public int IndentState
        {
            get { return _indentstate; }
            set { _indentstate = value; }
        }
        /// <summary>
        /// Order, payment and receiving times are plain strings with no parsing or format check, so
        /// any text set is returned as is and an unset time reads as empty.
        /// </summary>
        public string IndentTime
        {
            get { return _indenttime; }
            set { _indenttime = value; }
        }
        public string IndentPaymentTime
        {
            get { return _indentpaymenttime; }
            set { _indentpaymenttime = value; }
        }
        public string IndentReceivingTime
        {
            get { return _indentreceivingtime; }
            set { _indentreceivingtime = value; }
        }
        public string IndentIP
        {
            get { return _IndentIP; }
            set { _IndentIP = value; }
        }
        public string IndentRemark
        {
            get { return _IndentRemark; }
            set { _IndentRemark = value; }
        }
        public string IndentBackRemark
        {
            get { return _IndentBackRemark; }
            set { _IndentBackRemark = value; }
        }
        /// <summary>
        /// 金额--订单总金额(币种汇率对应的金额)
        /// </summary>
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        /// <summary>
        /// 金额--订单原总金额(币种汇率对应的金额)
        /// </summary>
        public decimal AmountFormerly
        {
            get { return _amountformerly; }
            set { _amountformerly = value; }
        }
        /// <summary>
        ///金额--商品总计(币种汇率对应的金额)
        /// </summary>
        public decimal AmountProduct
        {
            get { return _amountproduct; }
            set { _amountproduct = value; }
        }
        /// <summary>
        /// Starts at 1 rather than 0, so an order built without setting it reports one item.
        /// </summary>
        public int AmountNumber
        {
            get { return _amountnumber; }
            set { _amountnumber = value; }
        }
        public string CargoReceipt
        {
            get { return _cargoreceipt; }
            set { _cargoreceipt = value; }
        }
        public string ProductName
        {
            get { return _productname; }
            set { _productname = value; }
        }
        public string ProductDesc
        {
            get { return _productdesc; }
            set { _productdesc = value; }
        }
        /// <summary>
        /// The coupon code is stored as text only; DiscountWeb is not computed from it here.
        /// </summary>
        public string CouponNumber
        {
            get { return _CouponNumber; }
            set { _CouponNumber = value; }
        }
        /// <summary>
        /// 金额--网站默认货币的物流金额
        /// </summary>
        public decimal CostWeb
        {
            get { return _costweb; }
            set { _costweb = value; }
        }
        /// <summary>
        /// 金额--国家的物流金额
        /// </summary>
        public decimal CostCountry
        {
            get { return _costcountry; }
            set { _costcountry = value; }
        }
        /// <summary>
        /// 金额--会员选择的物流金额(币种汇率对应的金额?)
        /// </summary>
        public decimal CostLogistics
        {
            get { return _costlogistics; }
            set { _costlogistics = value; }
        }
        /// <summary>
        /// 金额--网站默认货币的折扣金额
        /// </summary>
        public decimal DiscountWeb
        {
            get { return _discountweb; }
            set { _discountweb = value; }
        }
        /// <summary>
        /// 金额--产生的收付款手续费
        /// </summary>
        public decimal DiscountPayment
        {
            get { return _discountpayment; }
            set { _discountpayment = value; }
        }
        /// <summary>
        /// 金额--选择的币种的汇率
        /// </summary>
        public decimal CurrencyExchangeRate
        {
            // Starts at 0.00 and is never applied inside this class; Amount, AmountProduct and the
            // other amounts are kept exactly as assigned, not multiplied by this rate.
            get { return _CurrencyExchangeRate; }
            set { _CurrencyExchangeRate = value; }
        }
        /// <summary>
        /// 金额--货币单位的符号
        /// </summary>
        public string CurrencySymbol
        {
            get { return _CurrencySymbol; }
            set { _CurrencySymbol = value; }
        }
        /// <summary>
        /// LogisticsName and PaymentName are stored separately from LogisticsID and PaymentID;
        /// setting an id does not look up or change the name.
        /// </summary>
        public string LogisticsName
        {
            get { return _LogisticsName; }
            set { _LogisticsName = value; }
        }
        public string PaymentName
        {
            get { return _PaymentName; }
            set { _PaymentName = value; }
        }
        public int CurrencyID
        {
            get { return _CurrencyID; }
            set { _CurrencyID = value; }
        }
        public int LogisticsID
        {
            get { return _LogisticsID; }
            set { _LogisticsID = value; }
        }
        public int PaymentID
        {
            get { return _PaymentID; }
            set { _PaymentID = value; }
        }
        #endregion
        #region
        /// <summary>
        /// 订单状态(中文)
        /// </summary>
        public string IndentStateCN
        {
            get { return IndentState == 0 ? string.Empty : Copyright._IndentState[IndentState - 1]; }
        }
        #endregion
        #region 订单主表的实体定义
        /// <summary>
        /// Numeric fields default to zero and strings to string.Empty, so unset text properties
        /// read as empty rather than null.
        /// </summary>
        private int _indentid = 0;
        private string _indentitem = string.Empty;
        private int _indentstate = 0;
        private string _indenttime = string.Empty;
        private string _indentpaymenttime = string.Empty;
        private string _indentreceivingtime = string.Empty;
        private string _IndentIP = string.Empty;
        private string _IndentRemark = string.Empty; //订单备注
        private string _IndentBackRemark = string.Empty;
        private decimal _amount = 0.00M;
        private decimal _amountformerly = 0.00M;
        private decimal _amountproduct = 0.00M;
        private int _amountnumber = 1;
        private string _cargoreceipt = string.Empty;
        private string _productname = string.Empty;
        private string _productdesc = string.Empty;
        private string _CouponNumber = string.Empty;
        private decimal _costweb = 0M;
        private decimal _costcountry = 0M;
        private decimal _costlogistics = 0M;
        private decimal _discountweb = 0M;
        private decimal _discountpayment = 0M;
        private string _PaymentName = string.Empty;
        private string _LogisticsName = string.Empty;
        private string _CurrencySymbol = string.Empty;
        private decimal _CurrencyExchangeRate = 0.00M;
        private int _PaymentID = 0;
        private int _LogisticsID = 0;
        private int _CurrencyID = 0;
        #endregion
    }
}
