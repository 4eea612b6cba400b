/*
 * Describes a guestbook message and its reply, adding message fields to those of
 * ModelModuleCategory. Every member is a plain property with a default and no checks. Dates are
 * stored as strings, filled in with the time the object is created.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model留言
    /// </summary>
    public class ModelModuleMessage : ModelModuleCategory
    {
        #region MsgID
        /// <summary>
        /// Stays 0 until it is set, so a new unsaved message has no id.
        /// </summary>
        private int _MsgID = 0;
        /// <summary>
        /// id
        /// </summary>
        public int MsgID
        {
            set { _MsgID = value; }
            get { return _MsgID; }
        }
        #endregion

        #region MsgTopID
        /// <summary>
        /// 0 marks a top-level message; any other value refers to the message being replied to.
        /// </summary>
        private int _MsgTopID = 0;
        /// <summary>
        /// 被回复的留言的ID，为0时表示不是回复的留言。
        /// </summary>
        public int MsgTopID
        {
            set { _MsgTopID = value; }
            get { return _MsgTopID; }
        }
        #endregion

        #region MsgProduct
        private string _MsgProduct = string.Empty;
        /// <summary>
        /// 伪产品
        /// </summary>
        public string MsgProduct
        {
            set { _MsgProduct = value; }
            get { return _MsgProduct; }
        }
        #endregion

        #region MsgTitle
        private string _MsgTitle = string.Empty;
        /// <summary>
        /// 留言标题
        /// </summary>
        public string MsgTitle
        {
            set { _MsgTitle = value; }
            get { return _MsgTitle; }
        }
        #endregion

        #region MsgContent
        /// <summary>
        /// Stored as given; nothing here filters the HTML.
        /// </summary>
        private string _MsgContent = string.Empty;
        /// <summary>
        /// 留言实质性内容，支持小范围的HTML格式， HTML-FREE
        /// </summary>
        public string MsgContent
        {
            set { _MsgContent = value; }
            get { return _MsgContent; }
        }
        #endregion

        #region MsgDate
        /// <summary>
        /// Defaults to the time the object is built, formatted by DateTime.ToString under the
        /// current culture, so the string format follows the server's settings.
        /// </summary>
        private string _MsgDate = DateTime.Now.ToString();
        /// <summary>
        /// 留言时间，管理用户自动为留言时间。
        /// </summary>
        public string MsgDate
        {
            set { _MsgDate = value; }
            get { return _MsgDate; }
        }
        #endregion

        #region MsgAnswer
        private string _MsgAnswer = string.Empty;
        /// <summary>
        /// 回复内容
        /// </summary>
        public string MsgAnswer
        {
            set { _MsgAnswer = value; }
            get { return _MsgAnswer; }
        }
        #endregion

        #region MsgAnswerDate
        /// <summary>
        /// Filled in when the object is built, not when a reply is written, so it matches MsgDate
        /// until it is set.
        /// </summary>
        private string _MsgAnswerDate = DateTime.Now.ToString();
        /// <summary>
        /// 回复时间
        /// </summary>
        public string MsgAnswerDate
        {
            set { _MsgAnswerDate = value; }
            get { return _MsgAnswerDate; }
        }
        #endregion

        #region MsgUserName
        private string _MsgUserName = string.Empty;
        /// <summary>
        /// 联系人
        /// </summary>
        public string MsgUserName
        {
            set { _MsgUserName = value; }
            get { return _MsgUserName; }
        }
        #endregion

        #region MsgCompany
        private string _MsgCompany = string.Empty;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string MsgCompany
        {
            set { _MsgCompany = value; }
            get { return _MsgCompany; }
        }
        #endregion

        #region MsgTel
        private string _MsgTel = string.Empty;
        /// <summary>
        /// 联系电话
        /// </summary>
        public string MsgTel
        {
            set { _MsgTel = value; }
            get { return _MsgTel; }
        }
        #endregion

        #region MsgEmail
        private string _MsgEmail = string.Empty;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string MsgEmail
        {
            set { _MsgEmail = value; }
            get { return _MsgEmail; }
        }
        #endregion

        #region MsgMode
        private string _MsgMode = string.Empty;
        /// <summary>
        /// 有效证件
        /// </summary>
        public string MsgMode
        {
            set { _MsgMode = value; }
            get { return _MsgMode; }
        }
        #endregion 

        #region MsgOpen
        /// <summary>
        /// True by default, so a message is shown on the front end unless it is turned off.
        /// </summary>
        private bool _MsgOpen = true;
        /// <summary>
        /// 前台是否显示(有些只允许后台管理员看)
        /// </summary>
        public bool MsgOpen
        {
            set { _MsgOpen = value; }
            get { return _MsgOpen; }
        }
        #endregion  
    }
}
