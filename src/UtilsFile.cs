/*
 * Wraps file system, download and remote-fetch tasks: directory and file helpers that do nothing
 * when the target is missing or already present, UTF-8 text read and write, sending a local file
 * to the browser, fetching a web page with charset detection, saving a remote file under a folder,
 * and building image and thumbnail addresses. GetFileName strips the query, fragment and folder
 * parts, and GetFileType and HttpWebFileDown build on it. ImageThumbs combines ImageNameThumbs
 * with Image. Network failures are swallowed and show up as an empty string or an absent file.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace peldarel.start
{
    /// <summary>
    /// 文件/目录操作及远程文件读取类
    /// </summary>
    public class UtilsFile
    {
        #region 目录/文件
        /// <summary>
        /// 创建目录(已存在时不处理,含多级目录)
        /// </summary>
        /// <param name="dir">目录物理路径</param>
        public static void CreateDir(string dir)
        {
            // Directory.CreateDirectory creates every missing level in one call, so "a/b/c" with
            // none present creates all three.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// 删除目录及其下全部文件(不存在时不处理)
        /// </summary>
        /// <param name="dir">目录物理路径</param>
        public static void DeleteDir(string dir)
        {
            // The true argument removes all files and subfolders as well.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// 删除文件(不存在时不处理)
        /// </summary>
        /// <param name="file">文件物理路径</param>
        public static void DeleteFile(string file)
        {
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <param name="file">文件物理路径</param>
        public static bool ExistsFile(string file)
        {
            return File.Exists(file);
        }

        /// <summary>
        /// 网址或路径中的文件名(去掉参数部分)
        /// </summary>
        /// <param name="url">网址或路径</param>
        public static string GetFileName(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            // The query or fragment is cut first, so a slash inside it is not taken as a
            // separator: "img/a.jpg?x=1/2" gives "a.jpg". With no separator, LastIndexOfAny
            // returns -1 and the whole string is kept; a trailing slash gives an empty name.
            int index = url.IndexOfAny(new char[] { '?', '#' });
            if (index > -1) url = url.Substring(0, index);
            return url.Substring(url.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }

        /// <summary>
        /// 文件扩展名(含".",小写,如 ".html")
        /// </summary>
        /// <param name="name">文件名</param>
        public static string GetFileType(string name)
        {
            // Path.GetExtension returns the last dot segment or an empty string, so
            // "a/B.Tar.GZ?v=1" gives ".gz" and a name without a dot gives an empty string.
            return Path.GetExtension(GetFileName(name)).ToLower();
        }

        /// <summary>
        /// 文件大小的显示文本(B/KB/MB/GB)
        /// </summary>
        /// <param name="length">字节数</param>
        public static string GetFileSize(long length)
        {
            if (length < 1024) return length + " B";
            // Division is done in doubles, and "0.##" keeps up to two decimals and drops trailing
            // zeros: 1536 gives "1.5 KB", 2048 gives "2 KB", and 1023 stays "1023 B". The decimal
            // separator follows the current culture.
            if (length < 1024L * 1024) return (length / 1024.0).ToString("0.##") + " KB";
            if (length < 1024L * 1024 * 1024) return (length / 1024.0 / 1024).ToString("0.##") + " MB";
            return (length / 1024.0 / 1024 / 1024).ToString("0.##") + " GB";
        }
        #endregion

        #region 读写文本
        /// <summary>
        /// 读取文本文件(UTF-8),文件不存在时返回空字符串
        /// </summary>
        /// <param name="path">文件物理路径</param>
        public static string HtmlCodeReader(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return string.Empty;
            // ReadAllText still honours a byte order mark, so a file with a UTF-16 BOM is read
            // correctly despite the UTF-8 argument.
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// 写入文本文件(UTF-8无BOM,覆盖原文件;目录不存在时自动创建)
        /// </summary>
        /// <param name="path">文件物理路径</param>
        /// <param name="content">内容</param>
        public static void HtmlCodeWrite(string path, string content)
        {
            string dir = Path.GetDirectoryName(path);
            // GetDirectoryName is empty for a bare file name, and the directory step is then
            // skipped; null content writes an empty file.
            if (!string.IsNullOrEmpty(dir)) CreateDir(dir);
            File.WriteAllText(path, content ?? string.Empty, new UTF8Encoding(false));
        }
        #endregion

        #region 下载
        /// <summary>
        /// 向客户端输出文件下载(文件不存在时返回404),结束当前响应
        /// </summary>
        /// <param name="filePath">文件物理路径</param>
        /// <param name="downloadName">下载保存的文件名(没有扩展名时使用原文件的扩展名)</param>
        public static void FileDown(string filePath, string downloadName)
        {
            HttpResponse response = HttpContext.Current.Response;
            if (!File.Exists(filePath))
            {
                response.StatusCode = 404;
                response.End();
                return;
            }
            // A name without an extension borrows the source file's, so ("report", "x.pdf") gives
            // "report.pdf"; an empty name uses the source file name.
            if (string.IsNullOrEmpty(downloadName)) downloadName = Path.GetFileName(filePath);
            else if (Path.GetExtension(downloadName) == string.Empty) downloadName += Path.GetExtension(filePath);
            // Clear drops anything already buffered, so only the file bytes are sent.
            response.Clear();
            response.ContentType = "application/octet-stream";
            // The plain filename parameter carries a URL-path-encoded name and filename* carries
            // the RFC 5987 UTF-8 form, so clients that read either one get the same non-ASCII
            // name.
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlPathEncode(downloadName) + "\"; filename*=UTF-8''" + Uri.EscapeDataString(downloadName));
            response.AddHeader("Content-Length", new FileInfo(filePath).Length.ToString());
            // TransmitFile streams the file without loading it into memory. End then stops the
            // request so no page output is appended after the file.
            response.TransmitFile(filePath);
            response.End();
        }

        /// <summary>
        /// 读取网页内容(GET),编码按响应头或页面meta的charset,默认UTF-8;出错时返回空字符串
        /// </summary>
        /// <param name="url">网址</param>
        public static string ReaderWebHtml(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0 (compatible; peldarel.start)";
                    byte[] data = client.DownloadData(url);
                    string charset = string.Empty;
                    // The Content-Type charset takes priority. The regex captures the word and
                    // hyphen characters after "charset=", so "text/html; charset=utf-8" gives
                    // "utf-8".
                    string contentType = client.ResponseHeaders == null ? null : client.ResponseHeaders[HttpResponseHeader.ContentType];
                    if (!string.IsNullOrEmpty(contentType))
                        charset = Regex.Match(contentType, @"(?i)charset\s*=\s*[""']?([\w\-]+)").Groups[1].Value;
                    if (charset == string.Empty)
                    {
                        // 以ASCII读取页面头部查找 <meta charset> / content="...charset=..."
                        string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 4096));
                        // Only the first 4096 bytes are scanned. Decoding them as ASCII is enough
                        // because the meta tag is ASCII text; other bytes just become question
                        // marks.
                        charset = Regex.Match(head, @"(?i)<meta[^>]+charset\s*=\s*[""']?([\w\-]+)").Groups[1].Value;
                    }
                    Encoding encoding = Encoding.UTF8;
                    if (charset != string.Empty)
                    {
                        // An unknown charset name throws ArgumentException and falls back to
                        // UTF-8. Any other failure, such as a network error or a malformed
                        // address, reaches the outer catch and gives an empty string.
                        try { encoding = Encoding.GetEncoding(charset); }
                        catch (ArgumentException) { encoding = Encoding.UTF8; }
                    }
                    return encoding.GetString(data);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 下载远程文件保存到 rootPath + dir 目录下(文件名取fileName中的文件名部分),目录不存在时自动创建;下载失败时不保存
        /// </summary>
        /// <param name="url">远程文件网址</param>
        /// <param name="rootPath">根目录物理路径</param>
        /// <param name="dir">相对根目录的目录(如 "upfiles/201501/" 或 "/201501/")</param>
        /// <param name="fileName">保存的文件名(可带相对路径,只取文件名部分)</param>
        public static void HttpWebFileDown(string url, string rootPath, string dir, string fileName)
        {
            // Slashes are trimmed from the end of rootPath and from both ends of dir, and a single
            // separator is inserted between them. So rootPath "/site/" and dir "/upfiles/a/" give
            // "/site/upfiles/a" on a slash-separated system.
            string folder = rootPath.TrimEnd('/', '\\') + Path.DirectorySeparatorChar + dir.Trim('/', '\\').Replace('/', Path.DirectorySeparatorChar);
            // Only the file-name part of fileName is used, so "x/y/a.jpg?v=1" is saved as "a.jpg"
            // inside folder.
            string file = Path.Combine(folder, GetFileName(fileName));
            try
            {
                CreateDir(folder);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = "Mozilla/5.0 (compatible; peldarel.start)";
                // The timeout is in milliseconds and covers GetResponse, giving 30 seconds;
                // reading the body is governed by ReadWriteTimeout instead.
                request.Timeout = 30000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    // FileMode.Create overwrites an existing file of the same name. Any exception
                    // during the request or copy is swallowed, so the caller gets no signal beyond
                    // the file being absent.
                    stream.CopyTo(fs);
                }
            }
            catch (Exception)
            {
                // 远程文件不可用时不中断采集/保存,删除写了一半的文件
                if (File.Exists(file)) File.Delete(file);
            }
        }
        #endregion

        #region 图片
        /// <summary>
        /// 图片网址:http开头的原样返回,否则为 域名 + 图片相对路径;图片为空时返回空字符串
        /// </summary>
        /// <param name="domain">图片目录的网址(如 ConfigBase.UpfilesDomain())</param>
        /// <param name="image">图片相对路径</param>
        public static string Image(string domain, string image)
        {
            if (string.IsNullOrEmpty(image)) return string.Empty;
            // Absolute http addresses are returned as they are. For a relative path, leading
            // slashes are removed and no slash is added, so domain has to end with "/".
            if (UtilsRequest.IsHttp(image)) return image;
            return domain + image.TrimStart('/');
        }

        /// <summary>
        /// 缩略图网址(图片名加"_thumbs");缩略图文件不存在时返回原图网址
        /// </summary>
        /// <param name="domain">图片目录的网址(如 ConfigBase.UpfilesDomain())</param>
        /// <param name="image">图片相对路径</param>
        public static string ImageThumbs(string domain, string image)
        {
            if (string.IsNullOrEmpty(image)) return string.Empty;
            if (UtilsRequest.IsHttp(image)) return image;
            // The thumbnail name is built from the path without leading slashes, so "/pic/a.jpg"
            // becomes "pic/a_thumbs.jpg". Its existence is checked on disk under the upload
            // directory before the address is built.
            string thumbs = ImageNameThumbs(image.TrimStart('/'), "_thumbs");
            if (!File.Exists(ConfigBase.UpfilesDir() + thumbs)) return Image(domain, image);
            return Image(domain, thumbs);
        }

        /// <summary>
        /// 取图片列表(半角逗号分隔)中的第index张(从1开始),超出范围时取第一张
        /// </summary>
        /// <param name="imageList">图片列表</param>
        /// <param name="index">序号(从1开始)</param>
        public static string ImageDefault(string imageList, int index)
        {
            if (string.IsNullOrEmpty(imageList)) return string.Empty;
            // Empty entries from doubled or trailing commas are removed before counting, so
            // "a.jpg,,b.jpg" with index 2 gives "b.jpg", and index 0 or 5 falls back to "a.jpg".
            // Entries made only of spaces are kept and count as items.
            string[] images = imageList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (images.Length == 0) return string.Empty;
            if (index < 1 || index > images.Length) index = 1;
            return images[index - 1].Trim();
        }

        /// <summary>
        /// 在图片文件名(扩展名前)加后缀,如 ("2015/a.jpg","_thumbs") 为 "2015/a_thumbs.jpg"
        /// </summary>
        /// <param name="image">图片路径</param>
        /// <param name="suffix">后缀</param>
        public static string ImageNameThumbs(string image, string suffix)
        {
            if (string.IsNullOrEmpty(image)) return string.Empty;
            int slash = image.LastIndexOfAny(new char[] { '/', '\\' });
            int dot = image.LastIndexOf('.');
            // The dot <= slash test covers a name with no dot (both -1 when there is no slash
            // either) and a dot that appears only in a folder name: "img.v2/a" gives
            // "img.v2/a_thumbs".
            if (dot <= slash) return image + suffix;
            return image.Substring(0, dot) + suffix + image.Substring(dot);
        }
        #endregion
    }
}
