<%@ Page Language="C#" AutoEventWireup="true" Inherits="System.Web.UI.Page" %>
<%@ Import Namespace="peldarel.start" %>
<script runat="server">
    // Upload frame of MyControls.Image (one image field) and, included by images.aspx, of MyControls.Images (an image list
    // field): saves the posted file(s) under upfiles/<yyyyMM>/ with the extensions and size of ConfigFile, then hands the
    // path(s) relative to upfiles/ to the parent form (data.js CmsData.Upload).
    /// <summary>
    /// 字段编号(父页面 #id)
    /// </summary>
    protected string id = string.Empty;
    /// <summary>
    /// 上传成功的路径(相对 upfiles/,逗号分隔)
    /// </summary>
    protected string paths = string.Empty;
    /// <summary>
    /// 错误消息
    /// </summary>
    protected string msg = string.Empty;
    /// <summary>
    /// 图片列表(images.aspx): 多选, 追加
    /// </summary>
    protected bool many = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        //管理员需登录才能上传
        if (!UserLogin.IsLoginAdmin())
        {
            Response.Write("请先登录!");
            Response.End();
        }
        many = Request.FilePath.EndsWith("images.aspx", StringComparison.OrdinalIgnoreCase);
        id = System.Text.RegularExpressions.Regex.Replace(UtilsRequest.QueryString("id"), "[^A-Za-z0-9_]", "");
        if (UtilsRequest.IsPost())
        {
            ModelConfigFile config = Config.EntityConfigFile();
            string dir = EditorUploader.ImageDirRole() + "/";
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFile file = Request.Files[i];
                if (file.ContentLength == 0) continue;
                string ext = System.IO.Path.GetExtension(file.FileName).TrimStart('.').ToLower();
                if (!System.Text.RegularExpressions.Regex.IsMatch(ext, "^[a-z0-9]+$") || !UtilsString.IndexOf(config.FileExtension, ext))
                {
                    msg = "不允许上传的文件类型: " + file.FileName;
                    continue;
                }
                if (config.FileMaxSize > 0 && file.ContentLength > config.FileMaxSize * 1024)
                {
                    msg = "文件超过 " + config.FileMaxSize + "KB: " + file.FileName;
                    continue;
                }
                string name = dir + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Guid.NewGuid().ToString("N").Substring(0, 6) + "." + ext;
                UtilsFile.CreateDir(ConfigBase.UpfilesDir() + dir);
                file.SaveAs(ConfigBase.UpfilesDir() + name);
                paths += (paths == string.Empty ? "" : ",") + name;
            }
            if (paths == string.Empty && msg == string.Empty) msg = "请选择文件!";
        }
    }
</script>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>上传</title>
<link href="../../style/css/common.css" rel="stylesheet" type="text/css" />
<style type="text/css">body { background: transparent; } form { margin: 0; padding: 4px 0; } .divmsg { display: inline; padding: 0 0 0 6px; }</style>
</head>
<body>
<form method="post" enctype="multipart/form-data" action="<%= many ? "images" : "image" %>.aspx?id=<%= id %>">
<input type="file" name="file"<%= many ? " multiple=\"multiple\"" : "" %> onchange="this.form.submit();" /><span class="divmsg"><%= HttpUtility.HtmlEncode(msg) %></span>
</form>
<script type="text/javascript">
(function () {
    var p = window.parent;
    if (!p || p === window || !p.CmsData) return;
    var paths = "<%= paths %>";
    if (paths !== "") p.CmsData.Upload.<%= many ? "Add" : "Set" %>("<%= id %>", paths); else p.CmsData.Upload.<%= many ? "ShowImages" : "Show" %>("<%= id %>");
})();
</script>
</body>
</html>
