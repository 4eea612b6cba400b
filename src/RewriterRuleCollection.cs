namespace peldarel.start
{
    #region 引用命名空间
    using System;
    using System.Collections;
    #endregion

    /// <summary>
    /// URL重写规则集合(按添加顺序匹配,可缓存)
    /// </summary>
    [Serializable]
    public class RewriterRuleCollection : CollectionBase
    {
        /// <summary>
        /// 添加一条重写规则
        /// </summary>
        /// <param name="lookFor">匹配的正则表达式(~/ 开头表示网站根目录)</param>
        /// <param name="sendTo">重写到的地址(可用 $1 等引用匹配组)</param>
        public void Add(string lookFor, string sendTo)
        {
            this.InnerList.Add(new RewriterRule(lookFor, sendTo));
        }

        /// <summary>
        /// 按序号取规则
        /// </summary>
        /// <param name="index">序号(从0开始)</param>
        public RewriterRule this[int index]
        {
            get { return (RewriterRule)this.InnerList[index]; }
        }
    }
}
