/*
 * Carries one entry of a template-file listing as a serializable data object: a name, a creation
 * time, an entry count for directories, an extension, a size, the text of text files and the URL
 * of image files. Every member is a plain get/set pair whose default is an empty string or 0.
 * Fields that don't apply to an entry keep those defaults unless the code that fills it sets them.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model模板文件
    /// </summary>
    [Serializable]
    public class ModelSysFile
    {
        #region Name
        private string _Name = string.Empty;
        /// <summary>
        /// 文件(目录)名称
        /// </summary>
        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }
        #endregion

        #region CreateTime
        /// <summary>
        /// The creation time and the size are strings, so their format and units are fixed by
        /// whatever code fills them.
        /// </summary>
        private string _CreateTime = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime
        {
            set { _CreateTime = value; }
            get { return _CreateTime; }
        }
        #endregion

        #region Length
        /// <summary>
        /// An int count that is 0 by default, so an empty directory and an unset value look the
        /// same.
        /// </summary>
        private int _Length = 0;
        /// <summary>
        /// 目录下的文件和子目录数
        /// </summary>
        public int Length
        {
            set { _Length = value; }
            get { return _Length; }
        }
        #endregion

        #region Type
        private string _Type = string.Empty;
        /// <summary>
        /// 文件扩展名(如.html)
        /// </summary>
        public string Type
        {
            set { _Type = value; }
            get { return _Type; }
        }
        #endregion

        #region Size
        private string _Size = string.Empty;
        /// <summary>
        /// 文件大小
        /// </summary>
        public string Size
        {
            set { _Size = value; }
            get { return _Size; }
        }
        #endregion

        #region FullName
        private string _FullName = string.Empty;
        /// <summary>
        /// 文本文件的内容
        /// </summary>
        public string FullName
        {
            set { _FullName = value; }
            get { return _FullName; }
        }
        #endregion

        #region Image
        private string _Image = string.Empty;
        /// <summary>
        /// 图片文件的网址
        /// </summary>
        public string Image
        {
            set { _Image = value; }
            get { return _Image; }
        }
        #endregion
    }
}
