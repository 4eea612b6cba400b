namespace peldarel.start
{
    /// <summary>
    /// 编辑器(UEditor)上传图片设置
    /// </summary>
    public class EditorUploader
    {
        /// <summary>
        /// 编辑器图片保存目录(相对网站根目录,前后不带"/"),即上传附件目录 upfiles
        /// </summary>
        public static string ImageSavePath
        {
            get { return ConfigBase._UpFiles; }
        }

        /// <summary>
        /// 图片按月存放的子目录名称(yyyyMM),位于上传附件目录下
        /// </summary>
        public static string ImageDirRole()
        {
            return UtilsString.DateYearMonth();
        }
    }
}
