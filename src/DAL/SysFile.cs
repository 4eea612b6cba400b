/*
 * Deletes directories and files under the site's templates folder, given comma-separated relative
 * paths. Both delete methods resolve the paths through FullPaths, which blanks any entry that
 * resolves outside the templates folder or to the folder itself. Each remaining target is then
 * deleted, and the result is true only if every entry was deleted.
 */
using System;
using System.IO;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 模板文件管理操作类
    /// </summary>
    public class SysFile
    {
        #region 删除目录
        /// <summary>
        /// 删除目录(连同其中的文件) 多个用逗号分隔,路径相对于模板目录templates/(同MyTemplates的key)
        /// </summary>
        /// <param name="ids">目录路径,如 Default/html/en</param>
        /// <returns>全部删除为true</returns>
        public static bool DeleteDir(string ids)
        {
            string[] paths = FullPaths(ids);
            // Input with no non-empty entries returns false. After a failed entry, the loop still
            // tries the remaining ones.
            bool val = paths.Length > 0;
            foreach (string path in paths)
            {
                if (path != string.Empty && Directory.Exists(path))
                {
                    // The delete is recursive, so the files and subdirectories inside go with the
                    // directory. An I/O or permission error marks failure instead of being thrown.
                    try { Directory.Delete(path, true); }
                    catch (IOException) { val = false; }
                    catch (UnauthorizedAccessException) { val = false; }
                }
                else val = false;
            }
            return val;
        }
        #endregion

        #region 删除文件
        /// <summary>
        /// 删除文件 多个用逗号分隔,路径相对于模板目录templates/(同MyTemplates的key)
        /// </summary>
        /// <param name="ids">文件路径,如 Default/html/index.html</param>
        /// <returns>全部删除为true</returns>
        public static bool DeleteFile(string ids)
        {
            string[] paths = FullPaths(ids);
            bool val = paths.Length > 0;
            foreach (string path in paths)
            {
                // A blanked entry, or a path that is not an existing file (such as a directory),
                // counts as a failure.
                if (path != string.Empty && File.Exists(path))
                {
                    try { File.Delete(path); }
                    catch (IOException) { val = false; }
                    catch (UnauthorizedAccessException) { val = false; }
                }
                else val = false;
            }
            return val;
        }
        #endregion

        #region 路径
        /// <summary>
        /// 逗号分隔的相对路径转为模板目录下的物理路径,不在模板目录之内(或就是模板目录)的为空
        /// </summary>
        private static string[] FullPaths(string ids)
        {
            // Empty entries are dropped, so "a,,b" gives two items. Each item is trimmed before it
            // is resolved.
            string[] items = (ids ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string root = UtilsRequest.MapPath() + "templates/";
            for (int i = 0; i < items.Length; i++)
            {
                try
                {
                    string rootPath = Path.GetFullPath(root);
                    if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString())) rootPath += Path.DirectorySeparatorChar;
                    // GetFullPath collapses "." and ".." segments before the check, so
                    // Default/../../App_Data resolves outside templates and is blanked. Trailing
                    // separators are cut, so a blank item resolves to the root itself and is
                    // rejected.
                    string fullPath = Path.GetFullPath(root + items[i].Trim()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    // Ordinal: the root part of both paths comes from the same string, and on a
                    // case-sensitive file system "Templates" is another folder.
                    items[i] = fullPath.Length > rootPath.Length && fullPath.StartsWith(rootPath, StringComparison.Ordinal) ? fullPath : string.Empty;
                }
                catch (ArgumentException) { items[i] = string.Empty; }
                catch (NotSupportedException) { items[i] = string.Empty; }
                catch (PathTooLongException) { items[i] = string.Empty; }
            }
            // The entries line up with the non-empty input entries, blanked where rejected, and
            // both callers treat a blank entry as a failed item.
            return items;
        }
        #endregion
    }
}
