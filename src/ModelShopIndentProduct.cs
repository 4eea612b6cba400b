/*
 * A serializable order line that adds three values to the product model's price-tier and shipping
 * fields: IndentID, which ties the line to an order, the product's ProductID and a ProductTitle
 * kept with the line. All are plain stored values with zero or empty defaults.
 */
using System;
namespace peldarel.start
{
    [Serializable]
    public class ModelShopIndentProduct : ModelModuleProduct
    {
        #region 订单产品表的Public属性
        public int IndentID
        {
            get { return _IndentID; }
            set { _IndentID = value; }
        }
        public int ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }
        public string ProductTitle
        {
            get { return _ProductTitle; }
            set { _ProductTitle = value; }
        }
        #endregion
        #region 订单产品表的实体定义
        private int _IndentID = 0;
        private int _ProductID = 0;
        private string _ProductTitle = string.Empty;
        #endregion
    }
}
