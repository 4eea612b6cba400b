/*
 * Picks which template set a request uses, builds that set's disk folder and web URL, and lists,
 * reads and writes files under the templates folder. Item takes the set name from the "templates"
 * query value and saves it to a cookie. Failing that it uses the cookie, and then the configured
 * PC or mobile default. TemplatesPathLanguage and TemplatesDomain both build on Item. FileList,
 * FileInfo and Update each append a caller-given relative key to the templates root and pass the
 * result through IsInTemplates before touching the disk.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Security.AccessControl;
using System.Text.RegularExpressions;

namespace peldarel.start
{
    public class MyTemplates
    {
        /// <summary>
        /// 获取模板目录
        /// </summary>
        public static string TemplatesPathLanguage(bool isPC)
        {
            // The backslash separators make this a disk path, unlike the URL from TemplatesDomain.
            // Its tail comes from MyLanguages.TemplatesPath with the same isPC flag.
            return UtilsRequest.MapPath() + "templates\\" + MyTemplates.Item(isPC) + "\\html\\" + MyLanguages.TemplatesPath(isPC);
        }
        /// <summary>
        /// 获取模板地址
        /// </summary>
        public static string TemplatesDomain(bool isPC)
        {
            // The result ends in a slash so callers can append a relative file name directly.
            return ConfigBase.Domain + "templates/" + MyTemplates.Item(isPC) + "/";
        }

        /// <summary>
        /// 获取当前模板机型
        /// </summary>
        public static string Item(bool isPC)
        {
            string val = UtilsRequest.QueryString("templates");
            //模板机型只取目录名,不能指向模板目录之外
            if (Regex.IsMatch(val, @"^[\w\-]+$"))
            {
                // A valid query value is stored so later requests without the query parameter keep
                // the same set.
                UtilsCookie.Add("cookietemplates", val, 0);
                return val;
            }
            else if (UtilsCookie.Exists("cookietemplates") && Regex.IsMatch(UtilsCookie.Value("cookietemplates"), @"^[\w\-]+$"))
            {
                return UtilsCookie.Value("cookietemplates");
            }
            else
            {
                // isPC only matters here. For example, ?templates=blue returns "blue", while
                // ?templates=../x fails the pattern and falls through to the cookie or the
                // default.
                if (isPC)
                    return ConfigBase.Entity.TemplatesItem;
                else
                    return ConfigBase.Entity.TemplatesMobileItem;
            }
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        public static IList<ModelSysFile> FileList(string key)
        {
            string fileUrl = UtilsRequest.MapPath() + "templates/" + key;
            IList<ModelSysFile> list = new List<ModelSysFile>();
            // A key that resolves outside the templates root yields an empty list instead of a
            // listing.
            if (!IsInTemplates(fileUrl)) return list;
            ModelSysFile model;
            DirectoryInfo root = new DirectoryInfo(fileUrl);
            // Folders are added before files.
            foreach (DirectoryInfo d in root.GetDirectories())
            {
                model = new ModelSysFile();
                model.Name = d.Name;
                model.CreateTime = d.CreationTime.ToString();
                // For folders, Length counts direct child files plus subfolders, not bytes, and
                // Type and Size stay unset.
                model.Length = d.GetFiles().Length + d.GetDirectories().Length;
                list.Add(model);
            }
            foreach (System.IO.FileInfo f in root.GetFiles())
            {
                model = new ModelSysFile();
                model.Name = f.Name;
                model.Type = UtilsFile.GetFileType(f.Name);
                model.Size = UtilsFile.GetFileSize(f.Length);
                model.CreateTime = f.CreationTime.ToString();
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 获取文件内容
        /// </summary>
        public static ModelSysFile FileInfo(string key)
        {
            string fileUrl = UtilsRequest.MapPath() + "templates/" + key;
            ModelSysFile model = new ModelSysFile();
            // Name and Type are filled before the root check, so a rejected key still returns a
            // model carrying those two with no content.
            model.Name = key;
            model.Type = UtilsFile.GetFileType(key);
            if (!IsInTemplates(fileUrl)) return model;
            // Only the listed types get content; any other type returns just Name and Type.
            switch (model.Type)
            {
                case ".html":
                case ".txt":
                    model.FullName = UtilsFile.HtmlCodeReader(fileUrl);
                    break;
                case ".gif":
                case ".jpg":
                case ".png":
                case ".bmp":
                    // Images get a URL built from Domain instead of their bytes.
                    model.Image = ConfigBase.Domain + "templates/" + key;
                    break;
            }
            return model;
        }

        /// <summary>
        /// 更新编辑文件
        /// </summary>
        public static bool Update()
        {
            string fileName = UtilsRequest.FormString("Name");
            string fileUrl = UtilsRequest.MapPath() + "templates/" + fileName;
            if (!IsInTemplates(fileUrl)) return false;
            // An empty FullName skips the write but still returns true, so true only means the
            // path passed the root check.
            if (UtilsRequest.FormString("FullName") != string.Empty) UtilsFile.HtmlCodeWrite(fileUrl, UtilsRequest.FormString("FullName"));
            return true;
        }

        /// <summary>
        /// Both paths go through Path.GetFullPath, so ".." segments are resolved before the
        /// case-insensitive prefix compare. For example, key "blue/../../web.config" resolves above
        /// the root and returns false.
        /// </summary>
        private static bool IsInTemplates(string fileUrl)
        {
            string root = Path.GetFullPath(UtilsRequest.MapPath() + "templates/");
            string full = Path.GetFullPath(fileUrl);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
