/*
 * Holds one rewrite rule: a pattern that UrlRewriter anchors with ^ and $ and matches against the
 * request path, and the replacement that builds the internal target URL from that pattern's
 * groups.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    [Serializable]
    public class RewriterRule
    {
        //正则表达式
        private string lookFor;
        //正则表达式的替换表达式
        private string sendTo;
        //构造新建,初始两个字段
        public RewriterRule(string _lookFor, string _sendTo)
        {
            lookFor = _lookFor;
            sendTo = _sendTo;
        }
        /// <summary>
        /// 正则表达式
        /// </summary>
        public string LookFor
        {
            get { return lookFor; }
            set { lookFor = value; }
        }
        /// <summary>
        /// 正则表达式的替换表达式
        /// </summary>
        public string SendTo
        {
            get { return sendTo; }
            set { sendTo = value; }
        }
    }
}
