/*
 * Holds the upload settings that Config reads and writes as ConfigFile.config. The field
 * initializers are the values used when that file is missing.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model上传文件配置
    /// </summary>
    [Serializable]
    public class ModelConfigFile : IConfig
    {
        #region FileExtension
        /// <summary>
        /// Comma-separated extensions, listed without dots.
        /// </summary>
        private string _FileExtension = "jpg,jpeg,gif,png,bmp,rar,zip,doc,docx,xls,xlsx,pdf,txt";
        /// <summary>
        /// 允许上传的文件扩展名(逗号分隔)
        /// </summary>
        public string FileExtension
        {
            set { _FileExtension = value; }
            get { return _FileExtension; }
        }
        #endregion

        #region FileMaxSize
        /// <summary>
        /// 2048 KB, that is 2 MB.
        /// </summary>
        private int _FileMaxSize = 2048;
        /// <summary>
        /// 上传文件大小上限(KB)
        /// </summary>
        public int FileMaxSize
        {
            set { _FileMaxSize = value; }
            get { return _FileMaxSize; }
        }
        #endregion
    }
}
