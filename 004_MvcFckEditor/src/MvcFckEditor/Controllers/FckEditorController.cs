/*
 * Serves the editor's upload and file-browser endpoints. Upload handles the editor's quick upload
 * and returns the script response directly. UploadFile does the same for the browser dialog, keeps
 * the message in TempData and redirects to Browser. Browser lists the current folder's subfolders
 * and the files the type allows as FckItemInfo items, and CreateFolder makes a subfolder and then
 * shows it. Folder paths taken from requests are checked to stay inside the user-files directory
 * before the disk is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcFckEditor.Components;
using System.Drawing;
using MvcFckEditor.Models;

namespace MvcFckEditor.Controllers
{
    public class FckEditorController : Controller
    {
        /// <summary>
        /// 编辑器上传方法
        /// </summary>
        /// <returns></returns>
        public string Upload()
        {
            string resourceType = Request.QueryString["Type"];
            var c = new Config();
            // Quick uploads always go to the root "/" of the type's folder.
            return c.FileUpload(Request.Files["NewFile"], resourceType, "/", true);
        }

        /// <summary>
        /// 文件浏览器文件上传方法
        /// </summary>
        /// <returns></returns>
        public ActionResult UploadFile(string fFolder, string ftype)
        {
            var c = new Config();
            this.TempData["Error"] = c.FileUpload(this.Request.Files["NewFile"], ftype, fFolder, false);

            // Redirecting after the post means a refresh shows the listing again without resending
            // the file. TempData carries the message across that one redirect.
            return RedirectToAction("Browser", new { currentFolder = fFolder, type = ftype });
        }

        public ActionResult Browser(string currentFolder, string type)
        {
            // Makes the folder end with a slash so names can be appended directly. Null or ""
            // become "/", and "/pics" becomes "/pics/".
            currentFolder = (currentFolder ?? "").EndsWith("/") ? currentFolder ?? "" : (currentFolder ?? "") + "/";
            ViewData["CurrentFolder"] = currentFolder;
            ViewData["Type"] = type;
            // Only the page title depends on this switch; the file filter below uses the type's
            // allowed extensions.
            switch (type)
            {
                case "Image":
                    ViewData["PageTitle"] = "选择图片";

                    break;
                case "Flash":
                    ViewData["PageTitle"] = "选择Flash";

                    break;
                default:
                    ViewData["PageTitle"] = "选择文件";

                    break;
            }

            var c = new Config();
            string sFolder = UserFilesFolder(c, currentFolder);
            if (sFolder == null)
            {
                return HttpNotFound();
            }
            var dirs = System.IO.Directory.GetDirectories(sFolder);
            var files = System.IO.Directory.GetFiles(sFolder);

            var modelList = new List<FckItemInfo>();

            // Parent link example: for "/a/b/", the trailing slash is dropped, the last "/" in
            // "/a/b" is at index 2, and the first three characters "/a/" remain.
            if (currentFolder != "/")
            {
                modelList.Add(new FckItemInfo
                {
                    Icon = c.FckBasePath + "Up.jpg",
                    Height = 89,
                    Width = 100,
                    Name = "上层目录",
                    Tip = "上层目录",
                    Url = "/FckEditor/browser?type=" + type + "&currentFolder=" + HttpUtility.UrlEncode(currentFolder.Substring(0, currentFolder.Substring(0, currentFolder.Length - 1).LastIndexOf('/') + 1))
                });
            }

            // Folder links pass currentFolder plus the name without a trailing slash; Browser adds
            // the slash on the next request.
            foreach (var item in dirs)
            {
                var dinfo = new System.IO.DirectoryInfo(item);

                modelList.Add(new FckItemInfo
                {
                    Icon = c.FckBasePath + "Folder.jpg",
                    Height = 100,
                    Width = 94,
                    Name = dinfo.Name,
                    Tip = dinfo.Name,
                    Url = "/FckEditor/browser?type=" + type + "&currentFolder=" + HttpUtility.UrlEncode(currentFolder + dinfo.Name)
                });
            }

            foreach (var item in files)
            {

                var fn = new System.IO.FileInfo(item);

                // Lowercasing matches the lowercase extension lists, since LINQ Contains on a
                // string array compares ordinally.
                var extensionName = fn.Extension.ToLower().TrimStart('.');
                if (c.TypeConfig[type].AllowedExtensions.Contains(extensionName))
                {
                    try
                    {
                        // Files that GDI+ can open as images get a thumbnail pointing at the file
                        // itself, with its real size. Any exception, such as for a PDF, falls
                        // through to the icon branch.
                        using (var image = System.Drawing.Image.FromFile(item)) //验证是不是图片
                        {
                            modelList.Add(new FckItemInfo
                            {
                                Icon = c.UserFilesPath + currentFolder + fn.Name,
                                Width = image.Width,
                                Height = image.Height,
                                Name = fn.Name,
                                Url = "javascript:OpenFile('" + (c.UserFilesPath + currentFolder + fn.Name).Replace("'", "\\'") + "');"
                            });
                        }
                    }
                    catch
                    {
                        // The icon is chosen per extension, for example "pdf.gif" under
                        // filethumbnails, or unknown.gif when no such icon file exists on disk.
                        var icon = c.FckBasePath + "filethumbnails/" + extensionName + ".gif";
                        if (!System.IO.File.Exists(HttpContext.Server.MapPath(icon)))
                        {
                            icon = c.FckBasePath + "filethumbnails/unknown.gif";
                        }

                        modelList.Add(new FckItemInfo
                        {
                            Icon = icon,
                            Height = 32,
                            Width = 32,
                            Name = fn.Name,
                            Tip = fn.Name,
                            Url = "javascript:OpenFile('" + (c.UserFilesPath + currentFolder + fn.Name).Replace("'", "\\'") + "');"
                        });
                    }
                }
            }

            return View(modelList);
        }

        // 用户文件目录下的目录的物理路径；不在用户文件目录之内时为 null
        private string UserFilesFolder(Config c, string folder)
        {
            // Uses the same containment rule as ServerMapFolder: both paths are fully resolved and
            // end with a separator before the prefix test, which here is ordinal and
            // case-sensitive. A folder such as "/../other" resolves outside and yields null, which
            // callers turn into a 404.
            string sBaseDir = System.IO.Path.GetFullPath(HttpContext.Server.MapPath(c.UserFilesPath)).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string sFolder = System.IO.Path.GetFullPath(HttpContext.Server.MapPath(c.UserFilesPath + folder));
            return (sFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar).StartsWith(sBaseDir, StringComparison.Ordinal) ? sFolder : null;
        }

        // 创建新目录
        public ActionResult CreateFolder(string cFolder, string newFolder, string ctype)
        {
            // Sanitizing turns dots and separators into underscores, so newFolder adds exactly one
            // path level. An empty result skips creation and just redisplays cFolder.
            string sanitizeNewFolder = Util.SanitizeFolderName(newFolder);
            if (!string.IsNullOrEmpty(sanitizeNewFolder))
            {
                // cFolder is expected to end with "/", as Browser sets it, so the new name joins
                // as a child.
                cFolder += sanitizeNewFolder;
                var c = new Config();
                string sFolder = UserFilesFolder(c, cFolder);
                if (sFolder == null)
                {
                    return HttpNotFound();
                }
                Util.CreateDirectory(sFolder);
            }

            // After creation, the browser opens the new folder itself.
            return RedirectToAction("Browser", new { currentFolder = cFolder, type = ctype });
        }
    }
}
