/*
 * On first load, moves each image file found in ~/upfiles/batch/ into the dated upload folder
 * under a new unique name and creates one open product record per image, titled with the original
 * file name. It then writes a success message listing the titles whose save succeeded.
 */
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
                // One model instance is reused for every image, and only Title and Image change
                // between saves.
                ModelModuleProduct model = new ModelModuleProduct();
                model.Open = true;
                model.MenuID = 1;
                //模块（产品）
                model.CategoryID = 1;
                model.Language = MyLanguages.AdminGet();

                //文件夹
                var webFolder = new System.IO.DirectoryInfo(UtilsRequest.MapPath("~/upfiles/batch/"));
                //每张图片移入当月目录，生成一条产品
                if (webFolder.Exists)
                {
                    foreach (System.IO.FileInfo file in webFolder.GetFiles())
                    {
                        if (!UtilsString.IndexOf("jpg,jpeg,gif,png,bmp", file.Extension.TrimStart('.'))) continue;
                        // The new name is a timestamp string, then six hex characters from a new
                        // GUID, then the lowercased extension, so ".JPG" becomes ".jpg".
                        string image = urlPath + UtilsString.DateYearMonthDayHourMinuteSecondFF() + Guid.NewGuid().ToString("N").Substring(0, 6) + file.Extension.ToLower();
                        model.Title = System.IO.Path.GetFileNameWithoutExtension(file.Name);
                        // The move comes before the save, so a matched image leaves the batch
                        // folder whatever Save returns.
                        file.MoveTo(upfilesDir + image);
                        model.Image = image;
                        if (DAL.ModuleProduct.Save(model)) list += "<br />" + model.Title;
                    }
                }
                UtilsRequest.Write(@"批量导入成功" + list);
            }
        }
    }
}
