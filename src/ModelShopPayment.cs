/*
 * Describes one payment method on top of the currency fields inherited from ModelShopCurrency: its
 * name, image, interface and account credentials, currency, discount, sort order, remark,
 * agreement text and an enabled flag. Every member is a plain get/set pair over a private field
 * with no validation, so whatever a caller assigns, including null, is stored and returned as is.
 */
using System;
namespace peldarel.start
{
	/// <summary>
	/// ModelShopPayment。
	/// </summary>
    [Serializable]
    public class ModelShopPayment : ModelShopCurrency
	{
        /// <summary>
        /// 支付ID
        /// </summary>
        public int PaymentID
        {
            get { return _paymentID; }
            set { _paymentID = value; }
        }
		/// <summary>
		/// 支付名称
		/// </summary>
        public string PaymentName
        {
            get { return _paymentName; }
            set { _paymentName = value; }
        }
        /// <summary>
        /// 支付图片
        /// </summary>
        public string PaymentImage
        {
            get { return _paymentImage; }
            set { _paymentImage = value; }
        }
		/// <summary>
		/// 支付接口
		/// </summary>
        public string PaymentInterface
        {
            get { return _paymentInterface; }
            set { _paymentInterface = value; }
        }
		/// <summary>
		/// 支付账号
		/// </summary>
        public string PaymentAccount
        {
            get { return _paymentAccount; }
            set { _paymentAccount = value; }
        }
        /// <summary>
        /// 支付账号登录帐户
        /// </summary>
        public string PaymentUserName
        {
            get { return _paymentUserName; }
            set { _paymentUserName = value; }
        }
		/// <summary>
		/// 支付账号登录密码
		/// </summary>
        public string PaymentPassword
        {
            get { return _paymentPassword; }
            set { _paymentPassword = value; }
        }
		/// <summary>
		/// 支付货币种类
		/// </summary>
        public string PaymentCurrency
        {
            // A separate currency string kept alongside the inherited currency fields; nothing in
            // this class links them, so setting one leaves the others unchanged.
            get { return _PaymentCurrency; }
            set { _PaymentCurrency = value; }
        }
		/// <summary>
		/// 支付折扣
		/// </summary>
        public decimal PaymentDiscount
        {
            // Read as a percentage rather than a fraction: it defaults to 100, and in
            // MyShopping.CalculateShopCart's arithmetic (amount * discount / 100) a value of 100
            // leaves an amount unchanged while 95 takes 5 percent off, so 200 becomes 190.
            get { return _PaymentDiscount; }
            set { _PaymentDiscount = value; }
        }
        /// <summary>
        /// 支付排序
        /// </summary>
        public int PaymentSort 
        {
            get { return _paymentSort; }
            set { _paymentSort = value; }
        }
		/// <summary>
		/// 支付说明
		/// </summary>
        public string PaymentRemark
        {
            get { return _paymentRemark; }
            set { _paymentRemark = value; }
        }
        /// <summary>
        /// 支付协议
        /// </summary>
        public string PaymentContent 
        {
            get { return _PaymentContent; }
            set { _PaymentContent = value; }
        }
		/// <summary>
		/// 是否启用
		/// </summary>
        public bool PaymentOpen
        {
            get { return _paymentOpen; }
            set { _paymentOpen = value; }
        }
		private int _paymentID=0;
		private string _paymentName="";
        private string _paymentImage="";
		private string _paymentInterface="";
		private string _paymentAccount="";
        private string _paymentUserName = "";
		private string _paymentPassword="";
        private decimal _PaymentDiscount = 100.00M;
        private int _paymentSort=0;
		private string _paymentRemark="";
		/// <summary>
		/// New payment methods start disabled because this defaults to false, unlike GatherOpen and
		/// GatherInfoOpen, which default to true.
		/// </summary>
		private bool _paymentOpen=false;
        private string _PaymentContent = "";
        private string _PaymentCurrency = string.Empty;
	}
}
