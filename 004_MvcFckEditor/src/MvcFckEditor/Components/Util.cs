/*
 * Static helpers for the upload code: directory creation, linear array search with a supplied
 * comparer, comma joining for messages, and replacement of characters not wanted in file or folder
 * names.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

namespace MvcFckEditor.Components
{
    /// <summary>
    /// Util 的摘要说明。
    /// </summary>
    internal sealed class Util
    {

        private Util()
        {

        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="path">物理路径</param>
        public static DirectoryInfo CreateDirectory(string path)
        {
            // Create also makes any missing parent directories; an existing directory is left
            // alone.
            DirectoryInfo di = new DirectoryInfo(Path.GetFullPath(path));

            if (!di.Exists)
                di.Create();

            return di;
        }

        /// <summary>
        /// Stops at the first element the comparer reports as equal; an empty array gives false.
        /// </summary>
        public static bool ArrayContains(Array array, object value, IComparer comparer)
        {
            foreach (object item in array)
                if (comparer.Compare(item, value) == 0)
                    return true;

            return false;
        }

        /// <summary>
        /// For example, {"gif","png"} first becomes ",gif,png", and dropping the first character
        /// gives "gif,png". An empty array gives "".
        /// </summary>
        public static string ArrayToString(string[] arr)
        {
            String retVal = string.Empty;

            foreach (string item in arr)
            {
                retVal += "," + item;
            }

            if (retVal != string.Empty)
            {
                retVal = retVal.Substring(1);
            }

            return retVal;
        }

        /// <summary>
        /// 替换文件夹名称非法字符
        /// </summary>
        /// <param name="folderName">文件夹名称</param>
        /// <returns></returns>
        public static string SanitizeFolderName(string folderName)
        {
            // Unlike file names, dots are replaced too, so ".." becomes "__" and a folder name
            // cannot climb out of its parent.
            return Regex.Replace(folderName, @"[.\\/|:?*""<>\p{C}]", "_");
        }

        public static string SanitizeFileName(string fileName)
        {
            return Regex.Replace(fileName, @"[\\/|:?*""<>\p{C}]", "_");
        }
    }
}
