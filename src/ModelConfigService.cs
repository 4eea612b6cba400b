/*
 * Stores one language's customer-service contact details as three plain string properties with
 * empty defaults, and the class contains no logic.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model在线客服配置(按语言保存)
    /// </summary>
    [Serializable]
    public class ModelConfigService : IConfig
    {
        #region ServiceQQ
        /// <summary>
        /// The whole comma-separated list is kept as one string, and nothing here splits it into
        /// separate entries.
        /// </summary>
        private string _ServiceQQ = string.Empty;
        /// <summary>
        /// 客服QQ(逗号分隔)
        /// </summary>
        public string ServiceQQ
        {
            set { _ServiceQQ = value; }
            get { return _ServiceQQ; }
        }
        #endregion

        #region ServiceTel
        private string _ServiceTel = string.Empty;
        /// <summary>
        /// 客服电话
        /// </summary>
        public string ServiceTel
        {
            set { _ServiceTel = value; }
            get { return _ServiceTel; }
        }
        #endregion

        #region ServiceEmail
        private string _ServiceEmail = string.Empty;
        /// <summary>
        /// 客服邮箱
        /// </summary>
        public string ServiceEmail
        {
            set { _ServiceEmail = value; }
            get { return _ServiceEmail; }
        }
        #endregion
    }
}
