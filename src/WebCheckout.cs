/*
 * Sends a buyer from an order to its payment gateway. Page_Load reads the order by the "id" query
 * value and checks the "key" value against a hash of the order id. It then copies order and
 * payment fields into protected fields through InterfaceLoad, and picks a gateway method by the
 * payment's interface name. The gateway method builds the request text and Write wraps it in an
 * HTML form that can submit itself on load. InterfaceLoad must run before any gateway method,
 * because the gateway methods read only the fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace peldarel.start
{
    public partial class WebCheckout : WebBase
    {
        /// <summary>
        /// Of these fields, the gateway path shown here reads only the account, order, URL and
        /// target values.
        /// </summary>
        protected string encode = "utf-8";

        protected string Account = string.Empty;
        protected string UserName = string.Empty;
        protected string Password = string.Empty;
        
        protected string MD5Src = string.Empty;
        protected string MD5Info = string.Empty;

        protected int IndentID = 0;
        protected string OrderItem = string.Empty;
        protected string Amount = string.Empty;
        protected decimal ShippingFee = 0.00M;
        protected string Currency = string.Empty;
        protected string Language = string.Empty;
        protected string AmountNumber = string.Empty;
        protected string Products = string.Empty;
        protected string ProductName = string.Empty;
        protected string ProductDesc = string.Empty;

        protected string onlinepage = string.Empty;
        protected string onlinepayment = string.Empty;
        protected string PaymentSuccess = string.Empty;

        protected string Domain = string.Empty;
        protected string Host = string.Empty;
        protected string Url = string.Empty;
        protected string IP = string.Empty;
        protected string UrlPay = string.Empty;
        protected string MemberEmail = string.Empty;

        protected string BillingName = string.Empty;
        protected string BillingAddress = string.Empty;
        protected string BillingProvince = string.Empty;
        protected string BillingCity = string.Empty;
        protected string BillingCountry = string.Empty;
        protected string BillingCountryLogogram = string.Empty;
        protected string BillingTel = string.Empty;
        protected string BillingMobile = string.Empty;
        protected string BillingZip = string.Empty;
        
        protected string ShippingName = string.Empty;
        protected string ShippingAddress = string.Empty;
        protected string ShippingProvince = string.Empty;
        protected string ShippingCity = string.Empty;
        protected string ShippingCountry = string.Empty;
        protected string ShippingCountryLogogram = string.Empty;
        protected string ShippingTel = string.Empty;
        protected string ShippingMobile = string.Empty;
        protected string ShippingZip = string.Empty;
        
        protected string Remark = string.Empty;
        protected string addParams = string.Empty;
        protected string JsSrc = string.Empty;

        protected string Sate = string.Empty;
        protected string Bank = string.Empty;
        /// <summary>
        /// When false, Write outputs an empty response instead of the form page.
        /// </summary>
        protected bool Target = true;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Shows the site key details only when the test cdkey query is given; otherwise it
                // writes nothing.
                ConfigBase.CDKeyWebInfo();

                ModelShopIndent entityIndent = DAL.ShopIndent.EntityUser(UtilsRequest.QueryInt("id"));
                // Rejects the request when the order is missing or the key is not MD5 of the order
                // id with arguments 2 and 18; Response.End stops the page so nothing below runs.
                if (entityIndent.IndentID <= 0 || UtilsSafe.MD5(entityIndent.IndentID.ToString(), 2, 18) != UtilsRequest.QueryString("key")) { UtilsRequest.Write("id and key error..."); Response.End(); }

                ModelShopPayment entityPayment = DAL.ShopPayment.Entity(entityIndent.PaymentID);
                // Must come before the switch, because AliPay reads the fields this fills.
                InterfaceLoad(entityIndent, entityPayment);
                // Only "alipay" is handled; any other interface name falls through and nothing
                // further is written.
                switch (entityPayment.PaymentInterface)
                {
                    case "alipay"://支付宝（担保交易）
                        AliPay();
                        break;
                }

            }
        }

        #region 认证接口
        private void AliPay()
        {
            // The gateway address can be set with the AlipayGateway app setting; the built-in
            // address is used only when that key is absent.
            onlinepayment = System.Configuration.ConfigurationManager.AppSettings["AlipayGateway"] ?? "https://mapi.alipay.com/gateway.do?";

            string payment_type = "1";
            // The return and notify URLs both point to the shop success page set in InterfaceLoad.
            string cburl = PaymentSuccess;
            string returnurl = PaymentSuccess;
            string productid = OrderItem;
            string subject = OrderItem;
            string body = ProductName;
            string rmb = Amount;
            string sendurl = UrlPay;
            string show_logo = "";
            string from_email = "";
            string payment_gateway_type = "create_direct_pay_by_user";
            string seller_email = Account;
            string partner_key = Password;
            string partner = UserName;
            string contact_address = "";
            string contact_zip = "";
            string contact_email = "";
            string contact_tel = "";
            string contact_name = "";
            string contact_mobile = "";

            // The payment account, user name and password from the payment record are passed as
            // seller email, partner key and partner.
            string form = peldarel.start.Pay.AliPay.CreatUrl(payment_gateway_type, partner, productid, subject, body, payment_type, rmb, sendurl, seller_email, partner_key, returnurl, cburl, contact_address, contact_zip, show_logo, from_email, contact_email, contact_tel, contact_name, contact_mobile);
            // The CreatUrl result goes inside the form as-is and is submitted by GET as soon as
            // the page loads.
            Write(form, "get", true);
        }
        #endregion

        #region
        protected void InterfaceLoad(ModelShopIndent indent, ModelShopPayment payment)
        {
            Domain = ConfigBase.Domain;
            Host = ConfigBase.Entity.Host;
            Url = UtilsRequest.Url();
            // Must be set here because AliPay reads it for its return URLs.
            PaymentSuccess = TagUrl.UrlPage("shopsuccess");

            // The checkout URL for this order is passed to the gateway.
            UrlPay = TagUrl.UrlCheckout(indent.IndentID);

            #region
            MemberEmail = indent.UserEmail;
            IP = indent.IndentIP;
            
            Account = payment.PaymentAccount;
            UserName = payment.PaymentUserName;
            Password = payment.PaymentPassword;

            OrderItem = indent.OrderItem;
            // Converted with the default ToString, so the text follows the server culture.
            Amount = indent.Amount.ToString();
            // Currency and both country codes are always empty here.
            Currency = "";
            AmountNumber = indent.AmountNumber.ToString();
            ProductName = indent.ProductName;
            ProductDesc = indent.ProductDesc;
          
            BillingName = indent.BillingName;
            BillingAddress = indent.BillingAddress;
            BillingProvince = indent.BillingProvince;
            BillingCity = indent.BillingCity;
            BillingCountry = indent.BillingCountry;
            BillingCountryLogogram = "";
            BillingTel = indent.BillingTel;
            BillingMobile =indent.BillingMobile;
            BillingZip = indent.BillingZip;

            ShippingName = indent.ShippingName;
            ShippingAddress = indent.ShippingAddress;
            ShippingProvince = indent.ShippingProvince;
            ShippingCity = indent.ShippingCity;
            ShippingCountry = indent.ShippingCountry;
            ShippingCountryLogogram = "";
            ShippingTel = indent.ShippingTel;
            ShippingMobile = indent.ShippingMobile;
            ShippingZip = indent.ShippingZip;
            #endregion
        }
        protected void Write(Dictionary<string, string> parms, string method, bool submit)
        {
            StringBuilder strForm = new StringBuilder();
            // One hidden input per entry; keys and values are inserted as given.
            foreach (KeyValuePair<string, string> key in parms)
            {
                strForm.AppendFormat("<input type=\"hidden\" name=\"{0}\" value=\"{1}\" />" + "\r\n", key.Key, key.Value);
            }
            // addParams is raw extra markup placed after the generated inputs.
            strForm.Append(addParams);
            Write(strForm.ToString(), method, submit);
        }
        /// <summary>
        /// Both overloads end here, and the response ends after the page is written, so this must
        /// be the last output of the request.
        /// </summary>
        protected void Write(string formMain, string method, bool submit)
        {
            StringBuilder strHtml = new StringBuilder();
            if (Target)
            {
                strHtml.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                strHtml.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                strHtml.Append("<head>");
                strHtml.Append("<title></title>");
                strHtml.Append(JsSrc);
                strHtml.Append("</head>" + "\r\n");
                // With submit set, the body's onload submits the form without user action;
                // otherwise the user must submit it.
                if (submit)
                {
                    strHtml.Append("<body onload=\"document.getElementById('myformpayment').submit();\" >" + "\r\n");
                }
                else
                {
                    strHtml.Append("<body >" + "\r\n");
                }
                // The action is onlinepayment, so the gateway method must set it before calling
                // Write.
                strHtml.AppendFormat("<form id=\"myformpayment\" action=\"{0}\" method=\"{1}\">" + "\r\n", onlinepayment, method);
                strHtml.Append(formMain);
                strHtml.Append("</form>" + "\r\n");
                strHtml.Append("</body>" + "\r\n");
                strHtml.Append("</html>");
            }
            Response.Write(strHtml.ToString());
            Response.End();
        }
        /// <summary>
        /// Has an empty body.
        /// </summary>
        protected void ProductList(string face)
        {
        }
        #endregion
    }
}
