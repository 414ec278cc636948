/*
 * File helpers that read a path's extension and create the sourceImage and smallImage subfolders
 * under a member's image folder.
 */
using System.IO;

namespace RenneDor.Ezsocio.Core.Web.Utils
{
    public class FileUtils
    {
        /// <summary>
        /// 获取文件后缀名
        /// </summary>
        /// <param name="FullPath"></param>
        /// <returns></returns>
        public static string GetFileExt(string FullPath)
        {
            // Returns the extension with its leading dot, for example photo.jpg gives .jpg. A path
            // without an extension gives an empty string.
            return Path.GetExtension(FullPath);
        }
        /// <summary>
        /// 生成会员图片目录结构
        /// </summary>
        /// <param name="FolderPath"></param>
        public static void CreateFolder(string FolderPath)
        {
            string sourcePath = FolderPath + "/sourceImage";
            string smallPath = FolderPath + "/smallImage";
            // Existing folders are left as they are. CreateDirectory also creates FolderPath
            // itself when it is absent.
            if (!Directory.Exists(sourcePath))
            {
                Directory.CreateDirectory(sourcePath);
            }
            if (!Directory.Exists(smallPath))
            {
                Directory.CreateDirectory(smallPath);
            }
        }
    }
}
