/*
 * Holds one coupon record as a serializable set of properties whose names match the columns that
 * DBAccess maps by name. The fields start at 0, an empty string and false. A new instance
 * therefore has CouponID 0, which DBAccess.Save treats as a new record to insert.
 */
using System;
using peldarel.start;

namespace peldarel.start
{
    /// <summary>
    /// 优惠券
    /// </summary>
    [Serializable]
    public class ModelCoupon
    {
        #region#READ/WRITE
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public int CouponID
        {
            get { return _couponid; }
            set { _couponid = value; }
        }
        /// <summary>
        /// 优惠码
        /// </summary>
        public string CouponNumber
        {
            get { return _couponnumber; }
            set { _couponnumber = value; }
        }
        /// <summary>
        /// 优惠类型
        /// </summary>
        public bool CouponType
        {
            // Stored as a bool, so only two coupon kinds can be told apart.
            get { return _coupontype; }
            set { _coupontype = value; }
        }
        /// <summary>
        /// 优惠值
        /// </summary>
        public decimal CouponValue
        {
            get { return _couponvalue; }
            set { _couponvalue = value; }
        }
        /// <summary>
        /// 使用情况
        /// </summary>
        public int CouponUse
        {
            get { return _CouponUse; }
            set { _CouponUse = value; }
        }
        #endregion
        /// <summary>
        /// 模型初始化
        /// </summary>
        private int _couponid = 0;
        private string _couponnumber = "";
        private bool _coupontype = false;
        private decimal _couponvalue = 0;
        /// <summary>
        /// Has no initializer and so starts at the int default of 0.
        /// </summary>
        private int _CouponUse;
    }
}
