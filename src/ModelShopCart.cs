/*
 * Holds one shopping-cart line: the product fields inherited from ModelModuleProduct plus the
 * cart's own ID, chosen color, size and attributes, quantity, time text, visitor and cart
 * identifiers, a stored cart price and an order ID. Every backing field starts at zero or an empty
 * string, so a new instance returns no null from its string properties unless a caller assigns
 * null.
 */
using System;
namespace peldarel.start
{
	/// <summary>
	/// ModelShopCart。
	/// </summary>
    [Serializable]
    public class ModelShopCart : ModelModuleProduct
	{
        /// <summary>
        /// 购物车ID
        /// </summary>
        public int CartID
        {
            get { return _cartid; }
            set { _cartid = value; }
        }
        /// <summary>
        /// 购物车 颜色
        /// </summary>
        public string CartColor
        {
            get { return _cartcolor; }
            set { _cartcolor = value; }
        }
        /// <summary>
        ///  购物车 尺码
        /// </summary>
        public string CartSize
        {
            get { return _cartsize; }
            set { _cartsize = value; }
        }
		/// <summary>
		/// 购物车 属性
		/// </summary>
        public string CartAttr
        {
            get { return _CartAttr; }
            set { _CartAttr = value; }
        }
        /// <summary>
        /// 购物车 时间
        /// </summary>
        public string CartTime
        {
            get { return _carttime; }
            set { _carttime = value; }
        }
        /// <summary>
        /// 购物车 数量
        /// </summary>
        public int CartNumber
        {
            get { return _cartnumber; }
            set { _cartnumber = value; }
        }
        /// <summary>
        /// Ip标识
        /// </summary>
        public string GuidIP
        {
            get { return _guidip; }
            set { _guidip = value; }
        }
        /// <summary>
        /// 购物车唯一ID
        /// </summary>
        public string Guid 
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// 总计价格
        /// </summary>
        public decimal PriceSum
        {
            // Computed from the inherited Price, not from CartPrice, and rounded to two places
            // with Math.Round's default midpoint-to-even rule; for example Price 19.995 and
            // CartNumber 3 give 59.985, which rounds to 59.98. It has no setter, so it always
            // follows the current Price and quantity.
            get { return Math.Round(this.Price * this.CartNumber, 2); }
        }
        /// <summary>
        /// 购物车价格
        /// </summary>
        public decimal CartPrice
        {
            get { return _CartPrice; }
            set { _CartPrice = value; }
        }
        /// <summary>
        /// 订单ID
        /// </summary>
        public int IndentID
        {
            get { return _IndentID; }
            set { _IndentID = value; }
        }
		private int _cartid = 0;
        private string _cartcolor = string.Empty;
		private  string _cartsize= string.Empty;
		/// <summary>
		/// Quantity defaults to 0, so PriceSum and MyShopping.CalculationPrice both yield 0 until a
		/// count is set.
		/// </summary>
		private int _cartnumber = 0;
		private string _CartAttr = string.Empty;
		private string _carttime = string.Empty;
		private string _guidip = string.Empty;
        private string _guid = string.Empty;
        private decimal _CartPrice = 0.00M;
        private int _IndentID = 0;
	}
}
