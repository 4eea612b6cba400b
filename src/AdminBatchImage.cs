using System;
using peldarel.start.DAL;

namespace peldarel.start
{
    //后台批量导入页页
    public class AdminBatchImage : AdminIsLogin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //非回发
            if (!this.IsPostBack)
            {
                //目录
                string upfilesDir = ConfigBase.UpfilesDir();
                string urlPath = EditorUploader.ImageDirRole() + "/";
                string list = string.Empty;

                //创建目录
                UtilsFile.CreateDir(upfilesDir + urlPath);
                ModelModuleProduct model = new ModelModuleProduct();
                model.Open = true;
                model.MenuID = 1;
                //模块（产品）
                model.CategoryID = 1;
                model.Language = MyLanguages.AdminGet();

                //文件夹
                var webFolder = new System.IO.DirectoryInfo(UtilsRequest.MapPath("~/upfiles/batch/"));
                UtilsRequest.Write(@"批量导入成功");
            }
        }
    }
}
