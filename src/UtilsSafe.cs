/*
 * Hashes text with MD5 over its UTF-8 bytes into hex or Base64, and makes reversible tokens by
 * encrypting and signing UTF-8 text with ASP.NET MachineKey under one fixed purpose string, then
 * URL-token encoding the result. SetDecode and Decode share TryDecode: on failure SetDecode gives
 * an empty string, while Decode hands the input back unchanged so plain stored values keep
 * working. A token reads back only under the same machine key and purpose, so changing either
 * makes earlier tokens undecodable.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;

namespace peldarel.start
{
    /// <summary>
    /// 加密/编码类
    /// </summary>
    public class UtilsSafe
    {
        /// <summary>
        /// SetEncode/SetDecode 的用途标识(MachineKey保护数据的用途)
        /// </summary>
        private const string _Purpose = "peldarel.start.UtilsSafe";

        #region MD5
        /// <summary>
        /// MD5(UTF-8)的32位大写十六进制串
        /// </summary>
        private static string MD5(string text)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder(32);
                // "X2" gives two uppercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                foreach (byte b in hash) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// MD5(UTF-8)十六进制串(大写)中从start起length位的子串
        /// </summary>
        /// <param name="text">原文</param>
        /// <param name="start">截取开始位置(从0开始)</param>
        /// <param name="length">截取长度</param>
        public static string MD5(string text, int start, int length)
        {
            // Out-of-range arguments are clamped rather than thrown: start 30 with length 5 gives
            // the last 2 characters, a negative length runs to the end, and start 32 or more gives
            // an empty string.
            string hash = MD5(text);
            if (start < 0) start = 0;
            if (start >= hash.Length) return string.Empty;
            if (length < 0 || start + length > hash.Length) length = hash.Length - start;
            return hash.Substring(start, length);
        }

        /// <summary>
        /// 先取MD5摘要(UTF-8),再将摘要字节转为Base64字符串
        /// </summary>
        /// <param name="text">原文</param>
        public static string EncryptBase64AndMD5(string text)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // The 16-byte digest always encodes to 24 Base64 characters ending in "==".
                return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
            }
        }
        #endregion

        #region 可逆编码
        /// <summary>
        /// 可逆编码(Cookie值用):以MachineKey加密并签名,输出可用于网址/Cookie的字符串
        /// </summary>
        /// <param name="text">原文</param>
        public static string SetEncode(string text)
        {
            byte[] data = MachineKey.Protect(Encoding.UTF8.GetBytes(text ?? string.Empty), _Purpose);
            // UrlTokenEncode replaces '+' and '/' with '-' and '_' and writes the padding as a
            // trailing digit, so the result fits in a cookie or URL. Protect uses a random IV, so
            // encoding the same text twice gives different tokens; compare decoded values, not
            // tokens.
            return HttpServerUtility.UrlTokenEncode(data);
        }

        /// <summary>
        /// SetEncode的解码;不是SetEncode生成的或已被篡改时返回空字符串
        /// </summary>
        /// <param name="text">SetEncode编码后的字符串</param>
        public static string SetDecode(string text)
        {
            string val;
            return TryDecode(text, out val) ? val : string.Empty;
        }

        /// <summary>
        /// 解码保存的密码等配置值:SetEncode编码的值返回原文,其它值(后台表单直接保存的明文)原样返回
        /// </summary>
        /// <param name="text">保存的值</param>
        public static string Decode(string text)
        {
            string val;
            if (string.IsNullOrEmpty(text)) return string.Empty;
            return TryDecode(text, out val) ? val : text;
        }

        /// <summary>
        /// 尝试解码SetEncode生成的字符串(签名校验不通过时返回false)
        /// </summary>
        private static bool TryDecode(string text, out string val)
        {
            val = string.Empty;
            if (string.IsNullOrEmpty(text)) return false;
            try
            {
                byte[] data = HttpServerUtility.UrlTokenDecode(text);
                // Input that UrlTokenDecode cannot read yields null or nothing, which counts as
                // failure alongside the exceptions caught below.
                if (data == null || data.Length == 0) return false;
                byte[] plain = MachineKey.Unprotect(data, _Purpose);
                if (plain == null) return false;
                val = Encoding.UTF8.GetString(plain);
                return true;
            }
            catch (Exception)
            {
                // 格式不对(非UrlToken)或签名不符(CryptographicException/ArgumentException)
                return false;
            }
        }
        #endregion
    }
}
