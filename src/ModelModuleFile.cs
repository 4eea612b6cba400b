/*
 * Extends ModelModuleNews with download-file details: size, name, address, preview image and a
 * download counter, each a plain property over a private field. Size is kept as a string rather
 * than a number, so any unit or format is left to whoever fills it.
 */
namespace peldarel.start
{
    /// <summary>
    /// FILE基本字段信息
    /// </summary>
    public class ModelModuleFile : ModelModuleNews
    {
        /// <summary>
        /// 文件大小
        /// </summary>
        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 文件URL/地址
        /// </summary>
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        /// <summary>
        /// 预览图片/缩略图
        /// </summary>
        public string Preview
        {
            get { return _Preview; }
            set { _Preview = value; }
        }
        /// <summary>
        /// 总下载次数
        /// </summary>
        public int TotalDownload
        {
            get { return _TotalDownload; }
            set { _TotalDownload = value; }
        }

        private string _size = string.Empty;
        private string _Name = string.Empty;
        private string _Url = string.Empty;
        private string _Preview = string.Empty;
        /// <summary>
        /// Starts at 0 for a new instance and nothing in this class increments it, so callers set
        /// the running total themselves.
        /// </summary>
        private int _TotalDownload = 0;
    }
}
