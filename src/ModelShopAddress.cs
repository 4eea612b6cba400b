/*
 * A serializable member address record that adds a billing address, a shipping address, an address
 * id and a default flag to the member model. Each shipping getter returns its own field unless
 * that field equals the empty string, and then returns the matching billing value. An address with
 * only billing data filled in therefore reports the same values for both. Setters never copy
 * anything; the fallback is applied on every read.
 */
using System;
namespace peldarel.start
{
    [Serializable]
    public class ModelShopAddress : ModelMember
    {
        #region 付款地址的Public属性
        public string BillingName
        {
            get { return _BillingName; }
            set { _BillingName = value; }
        }
        public string BillingAddress
        {
            get { return _BillingAddress; }
            set { _BillingAddress = value; }
        }
        public string BillingTel
        {
            get { return _BillingTel; }
            set { _BillingTel = value; }
        }
        public string BillingMobile
        {
            get { return _BillingMobile; }
            set { _BillingMobile = value; }
        }
        public string BillingZip
        {
            get { return _BillingZip; }
            set { _BillingZip = value; }
        }
        public string BillingCountry
        {
            get { return _BillingCountry; }
            set { _BillingCountry = value; }
        }
        public string BillingProvince
        {
            get { return _BillingProvince; }
            set { _BillingProvince = value; }
        }
        public string BillingCity
        {
            get { return _BillingCity; }
            set { _BillingCity = value; }
        }
        #endregion
        #region 送货地址的Public属性
        public string ShippingName
        {
            // Example: with BillingName "A" and ShippingName untouched, ShippingName reads "A".
            // After ShippingName = "B" it reads "B", and setting it back to "" restores "A".
            // Assigning null does not fall back, because null differs from string.Empty, so null
            // is returned.
            get { return _ShippingName != string.Empty ? _ShippingName : BillingName; }
            set { _ShippingName = value; }
        }
        public string ShippingAddress
        {
            get { return _ShippingAddress != string.Empty ? _ShippingAddress : BillingAddress; }
            set { _ShippingAddress = value; }
        }
        public string ShippingTel
        {
            get { return _ShippingTel != string.Empty ? _ShippingTel : BillingTel; }
            set { _ShippingTel = value; }
        }
        public string ShippingMobile
        {
            get { return _ShippingMobile != string.Empty ? _ShippingMobile : BillingMobile; }
            set { _ShippingMobile = value; }
        }
        public string ShippingZip
        {
            get { return _ShippingZip != string.Empty ? _ShippingZip : BillingZip; }
            set { _ShippingZip = value; }
        }
        public string ShippingCountry
        {
            get { return _ShippingCountry != string.Empty ? _ShippingCountry : BillingCountry; }
            set { _ShippingCountry = value; }
        }
        public string ShippingProvince
        {
            get { return _ShippingProvince != string.Empty ? _ShippingProvince : BillingProvince; }
            set { _ShippingProvince = value; }
        }
        public string ShippingCity
        {
            // The same fallback applies to each of the eight shipping fields on its own, so a
            // partly filled shipping address mixes its non-empty values with billing values for
            // the rest.
            get { return _ShippingCity != string.Empty ? _ShippingCity : BillingCity; }
            set { _ShippingCity = value; }
        }
        #endregion
        #region 其他的Public属性
        public int AID
        {
            get { return _AID; }
            set { _AID = value; }
        }
        /// <summary>
        /// Only stored here; nothing in this class limits how many addresses of a member are marked
        /// default.
        /// </summary>
        public bool IsDef
        {
            get { return _IsDef; }
            set { _IsDef = value; }
        }
        #endregion
        #region 付款地址的实体定义
        private string _BillingName = "";
        private string _BillingCountry = "";
        private string _BillingProvince = "";
        private string _BillingCity = "";
        private string _BillingAddress = "";
        private string _BillingZip = "";
        private string _BillingTel = "";
        private string _BillingMobile = "";
        #endregion
        #region 送货地址的实体定义
        /// <summary>
        /// Shipping fields start as "" rather than null, so on a new instance every shipping getter
        /// falls back to billing until a value is set.
        /// </summary>
        private string _ShippingName = "";
        private string _ShippingCountry = "";
        private string _ShippingProvince = "";
        private string _ShippingCity = "";
        private string _ShippingAddress = "";
        private string _ShippingZip = "";
        private string _ShippingTel = "";
        private string _ShippingMobile = "";
        #endregion
        #region 其他的实体定义
        private int _AID = 0;
        private bool _IsDef = false;
        #endregion
    }
}
