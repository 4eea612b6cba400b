/*
 * Builds and checks MD5-signed requests for the Alipay direct-pay service. CreatUrl puts the order
 * parameters in a key-sorted dictionary, FilterPara drops empty values and sign entries,
 * CreateLinkString joins the rest as key=value pairs with '&', and Sign hashes that string with
 * the merchant key appended; the signature is then added and everything is written out as hidden
 * form inputs. Verify rebuilds the same string from the incoming query string and compares, so
 * both sides depend on the same filtering, ordering and key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace peldarel.start.Pay
{
    /// <summary>
    /// 支付宝程序
    /// </summary>
    public class AliPay
    {
        /// <summary>
        /// Sent with the request as sign_type; Sign itself always hashes with MD5 regardless of
        /// this value.
        /// </summary>
        public const string sign_type = "MD5";
        /// <summary>
        /// Used both as a request parameter and as the encoding for the hashed bytes, so changing
        /// it changes what is signed.
        /// </summary>
        public const string _input_charset = "utf-8";

        /// <summary>
        /// 生成表单
        /// </summary>
        /// <param name="service"></param>
        /// <param name="partner"></param>
        /// <param name="out_trade_no">支付宝交易号</param>
        /// <param name="subject">订单名称</param>
        /// <param name="body">订单描述</param>
        /// <param name="payment_type"></param>
        /// <param name="total_fee">付款金额</param>
        /// <param name="show_url">商品展示地址</param>
        /// <param name="seller_email">收款支付宝账号应为e-mail格式或是手机格式</param>
        /// <param name="key"></param>
        /// <param name="return_url"></param>
        /// <param name="notify_url"></param>
        /// <param name="paymethod"></param>
        /// <param name="defaultbank"></param>
        /// <param name="anti_phishing_key"></param>
        /// <param name="exter_invoke_ip"></param>
        /// <param name="extra_common_param"></param>
        /// <param name="buyer_email"></param>
        /// <param name="royalty_type"></param>
        /// <param name="royalty_parameters"></param>
        /// <returns></returns>
        public static string CreatUrl(string service,string partner, string out_trade_no
            , string subject, string body, string payment_type, string total_fee
            , string show_url, string seller_email, string key
            , string return_url, string notify_url
            , string paymethod, string defaultbank, string anti_phishing_key
            , string exter_invoke_ip, string extra_common_param
            , string buyer_email, string royalty_type, string royalty_parameters
            )
        {
            // A sorted dictionary keeps the parameters in key order, so FilterPara receives them
            // sorted; Add throws on a repeated key, so each name appears once.
            SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();
            //合作者身份ID
            sParaTemp.Add("partner", partner);
            //卖家支付宝帐户
            sParaTemp.Add("seller_email", seller_email);
            //必填
            sParaTemp.Add("_input_charset", _input_charset.ToLower());
            sParaTemp.Add("service", "create_direct_pay_by_user");//固定值
            sParaTemp.Add("payment_type", payment_type);//产品类型，取值1（商品购买），技术服务和网络服务为非担保交易接口特有（定值）
            sParaTemp.Add("notify_url", notify_url); //服务器异步通知页面路径
            sParaTemp.Add("return_url", return_url); //页面跳转同步通知页面路径

            //*****************************下为选填项目**********************************//
            sParaTemp.Add("out_trade_no", out_trade_no);//商户订单编号,支付宝交易号,支付宝会使用改编号查询支付状态
            sParaTemp.Add("subject", subject); //必填
            sParaTemp.Add("total_fee", total_fee); //必填
            sParaTemp.Add("body", body);//商品描述
            sParaTemp.Add("show_url", show_url);//商品展示地址
            sParaTemp.Add("anti_phishing_key", anti_phishing_key);//防钓鱼编号timestamp
            sParaTemp.Add("exter_invoke_ip", exter_invoke_ip);//客户端IP

            //待请求参数数组
            Dictionary<string, string> dicPara = new Dictionary<string, string>();
            // Empty or null arguments are dropped here, so optional fields such as body or
            // show_url are neither signed nor emitted when left blank.
            dicPara = FilterPara(sParaTemp);
            string mysign = BuildRequestMysign(dicPara, key);
            // sign and sign_type are added after the signature is computed, so they never enter
            // the signed string, matching what FilterPara removes in Verify.
            dicPara.Add("sign", mysign);
            dicPara.Add("sign_type", sign_type); //必填

            //构造表单
            StringBuilder sbHtml = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicPara)
            {
                // Only values are HTML-encoded; the result is the inner inputs of a form, not a
                // complete form or a URL.
                sbHtml.Append("<input type='hidden' name='" + temp.Key + "' value='" + HttpUtility.HtmlEncode(temp.Value) + "'/>");
            }
            return sbHtml.ToString();
        }

        /// <summary>
        /// 验证提交是否合法，无误返回真，有误返回假
        /// </summary>
        /// <param name="notify_id"></param>
        /// <param name="sign"></param>
        /// <param name="_partner"></param>
        /// <param name="_key"></param>
        /// <returns></returns>
        public static bool Verify(string notify_id, string sign, string _partner, string _key)
        {
            //获取支付宝反馈信息
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            // Every query parameter except "s" is collected, including sign and sign_type, which
            // FilterPara removes before the string is rebuilt.
            System.Collections.Specialized.NameValueCollection coll = UtilsRequest.Querys();
            String[] Requestarr = coll.AllKeys;
            for (int i = 0; i < Requestarr.Length; i++)
            {
                if (Requestarr[i] != "s")
                    sArray.Add(Requestarr[i], System.Web.HttpContext.Current.Request.QueryString[Requestarr[i]]);
            }
            Dictionary<string, string> sPara = new Dictionary<string, string>();
            sPara = FilterPara(sArray);
            string preSignStr = CreateLinkString(sPara);  //获得签名验证结果
            bool isSign = false;
            // A null or empty sign fails at once; otherwise the check is an exact, case-sensitive
            // comparison, so the incoming sign must be the 32 lowercase hex characters Sign
            // produces.
            if (sign != null && sign != "")
            {
                string mysign = Sign(preSignStr, _key);
                if (mysign == sign) isSign = true;
            }
            return isSign;
        }


        #region 功能函数

        /// <summary>
        /// 除去数组中的空值和签名参数
        /// </summary>
        /// <param name="dicArrayPre">过滤前的参数组</param>
        /// <returns>过滤后的参数组</returns>
        public static Dictionary<string, string> FilterPara(SortedDictionary<string, string> dicArrayPre)
        {
            Dictionary<string, string> dicArray = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> temp in dicArrayPre)
            {
                // Keys are lowercased before comparing, so "SIGN" or "Sign_Type" are dropped too;
                // values are compared only to "" and null, so whitespace-only values are kept.
                if (temp.Key.ToLower() != "sign" && temp.Key.ToLower() != "sign_type" && temp.Value != ""
                    && temp.Value != null)
                {
                    dicArray.Add(temp.Key, temp.Value);
                }
            }
            return dicArray;
        }

        /// <summary>
        /// 生成签名结果
        /// </summary>
        /// <param name="sPara">要签名的数组</param>
        /// <returns>签名结果字符串</returns>
        public static string BuildRequestMysign(Dictionary<string, string> sPara, string key)
        {
            //把数组所有元素，按照“参数=参数值”的模式用“&”字符拼接成string
            string prestr = CreateLinkString(sPara);

            //把最终的string加密，得到签名结果
            string mysign = Sign(prestr, key);

            return mysign;
        }

        /// <summary>
        /// 把数组所有元素按照“参数=参数值”的模式用“&”字符拼接成string
        /// </summary>
        /// <param name="dicArray">需要拼接的数组</param>
        /// <returns>拼接完成以后的string</returns>
        public static string CreateLinkString(Dictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                // For example {a=1, b=2} becomes "a=1&b=2&" and the trailing '&' is then removed;
                // values are not URL-encoded.
                prestr.Append(temp.Key + "=" + temp.Value + "&");
            }

            int nLen = prestr.Length;
            // An empty dictionary yields an empty string because nothing is removed when the
            // length is 0.
            if (nLen > 0) prestr.Remove(nLen - 1, 1);

            return prestr.ToString();
        }

        /// <summary>
        /// 签名字符串
        /// </summary>
        /// <param name="prestr">需要签名的字符串</param>
        /// <param name="key">密钥</param>
        /// <returns>签名结果</returns>
        public static string Sign(string prestr, string key)
        {
            StringBuilder sb = new StringBuilder(32);
            // The key is appended to the text before hashing, so the same key must be appended on
            // both signing and verifying sides.
            prestr = prestr + key;
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(prestr));
            for (int i = 0; i < t.Length; i++)
            {
                // Each byte becomes lowercase hex padded to two digits, so 0x0A becomes "a" then
                // "0a"; the 16 MD5 bytes give 32 characters.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }
        #endregion

        #region 响应返回时的验证

        /// <summary>
        /// 获取返回时的验证状态
        /// </summary>
        /// <param name="notify_id"></param>
        /// <param name="_partner"></param>
        /// <returns></returns>
        private static string GetResponseTxt(string notify_id, string _partner)
        {
            //获取远程服务器ATN结果，验证是否是支付宝服务器发来的请求

            string veryfy_url = "https://mapi.alipay.com/gateway.do?service=notify_verify&partner=" + _partner + "&notify_id=" + notify_id;

            // HttpWebRequest.Timeout is in milliseconds, so 120000 waits up to two minutes; the
            // response text is returned unparsed.
            string responseTxt = Get_Http(veryfy_url, 120000);
            return responseTxt;
        }

        /// <summary>
        /// 获取远程验证结果
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        private static String Get_Http(String strUrl, int timeout)
        {
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(strUrl);
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                // ReadLine strips line breaks, so multi-line responses are joined without
                // separators; Encoding.Default decodes with the machine's default code page.
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }
                sr.Close();
                HttpWResp.Close();

                return strBuilder.ToString();
            }
            catch (Exception exp)
            {
                // Any failure, including a timeout, returns a fixed prefix plus the exception
                // message instead of throwing, so callers see errors as response text.
                return "错误：" + exp.Message;
            }
        }

        #endregion

    }
}
