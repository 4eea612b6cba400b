/*
 * Pairs a key with a display value and a selected flag, for building lists of choices in which
 * entries can be marked on. The parameterless constructor leaves both strings empty and the flag
 * false, while the three-argument constructor sets all three fields in one step.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model键值对
    /// </summary>
    [Serializable]
    public class ModelKey
    {
        #region Key
        private string _Key = string.Empty;
        /// <summary>
        /// 键(如语言代码)
        /// </summary>
        public string Key
        {
            set { _Key = value; }
            get { return _Key; }
        }
        #endregion

        #region Value
        private string _Value = string.Empty;
        /// <summary>
        /// 值(显示文字)
        /// </summary>
        public string Value
        {
            set { _Value = value; }
            get { return _Value; }
        }
        #endregion

        #region On
        private bool _On = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool On
        {
            set { _On = value; }
            get { return _On; }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ModelKey()
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        /// <param name="on">是否选中</param>
        public ModelKey(string key, string value, bool on)
        {
            // The fields are assigned directly rather than through the setters. Passing null
            // stores null and replaces the empty-string default.
            _Key = key;
            _Value = value;
            _On = on;
        }
    }
}
