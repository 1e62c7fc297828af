/*
 * Validates and stores files uploaded through the editor. The Config constructor loads fixed
 * settings: the user-files path from the configured FckProvider (creating that directory), the
 * four accepted resource types, the extensions treated as HTML, and a TypeConfigList of allowed
 * and denied extensions per type. FileUpload then runs its checks in order: resource type, target
 * folder kept inside the type's directory, extension rules, and, for non-HTML extensions, a scan
 * of the first kilobyte for markup or script. It saves under a name that does not collide and
 * reports through SendFileUploadResponse. Building a Config needs HttpContext.Current, because it
 * maps virtual paths during construction.
 */
using System;
using System.Collections;
using System.Web;

namespace MvcFckEditor.Components
{
    /// <summary>
    /// Holds the per-type upload rules, keyed by resource type name and created lazily.
    /// </summary>
    internal class TypeConfigList
    {
        private Hashtable _Types;

        public TypeConfigList()
        {
            _Types = new Hashtable(4);
        }

        /// <summary>
        /// The indexer never returns null. An unknown name adds a fresh TypeConfig whose arrays and
        /// path stay null until assigned, so a lookup with any string also grows the table.
        /// </summary>
        public TypeConfig this[string typeName]
        {
            get
            {
                if (!_Types.Contains(typeName))
                    _Types[typeName] = new TypeConfig();

                return (TypeConfig)_Types[typeName];
            }
        }
    }

    internal class TypeConfig
    {
        #region Members
        private string[] _AllowedExtensions;
        private string[] _DeniedExtensions;
        private string _FilesPath;
        #endregion

        #region Properties
        public string[] AllowedExtensions
        {
            get { return _AllowedExtensions; }
            set { _AllowedExtensions = value; }
        }

        public string[] DeniedExtensions
        {
            get { return _DeniedExtensions; }
            set { _DeniedExtensions = value; }
        }

        public string FilesPath
        {
            get { return _FilesPath; }
            set { _FilesPath = value; }
        }
        #endregion

        #region Functions: Internal
        /// <summary>
        /// Returns true only when all of these hold: at least one list is non-empty, the extension
        /// is not in the denied list, and, if the allowed list is non-empty, the extension is in
        /// it. Both comparisons ignore case. For Image, "JPG" passes because "jpg" is listed, while
        /// "svg" fails the allowed list. With both lists empty, every extension fails.
        /// </summary>
        internal bool CheckIsAllowedExtension(string extension)
        {
            bool bOk = (AllowedExtensions.Length > 0 || DeniedExtensions.Length > 0);
            if (!(bOk)) return false;

            bOk = (DeniedExtensions.Length <= 0 || !Util.ArrayContains(DeniedExtensions, extension, System.Collections.CaseInsensitiveComparer.DefaultInvariant));
            if (!(bOk)) return false;

            bOk = (AllowedExtensions.Length <= 0 || Util.ArrayContains(AllowedExtensions, extension, System.Collections.CaseInsensitiveComparer.DefaultInvariant));
            if (!(bOk)) return false;

            return true;
        }
        #endregion
    }


    /// <summary>
    /// Summary description for Config.
    /// </summary>
    internal class Config
    {
        #region MemberVariables
        /// <summary>
        /// Virtual base path of the editor scripts; the browser controller also builds icon URLs
        /// from it.
        /// </summary>
        public string FckBasePath;
        /// <summary>
        /// Virtual root for uploads, kept without a trailing slash as trimmed in DefaultSettings.
        /// </summary>
        public string UserFilesPath;

        public string[] AllowedTypes;

        /// <summary>
        /// Files with these extensions skip the content scan in CheckNonHtmlFile.
        /// </summary>
        public string[] HtmlExtensions;

        public TypeConfigList TypeConfig;
        #endregion

        #region Constructor
        internal Config()
        {
            DefaultSettings();
        }
        #endregion

        #region Functions: Private

        private void DefaultSettings()
        {
            FckBasePath = "/fckeditor2.3.6/";
            UserFilesPath = FckProvider.Instance().GetUserFilesPath();
            // Trimming the trailing slash lets FileUpload build URLs as FilesPath + "/" + name
            // with a single separator. For example, "/userfiles/" becomes "/userfiles".
            if (UserFilesPath.EndsWith("/"))
            {
                UserFilesPath = UserFilesPath.Substring(0, (UserFilesPath.Length - 1));
            }

            if (!System.IO.Directory.Exists(HttpContext.Current.Server.MapPath(UserFilesPath)))
            {
                Util.CreateDirectory(HttpContext.Current.Server.MapPath(UserFilesPath));
            }

            // CheckIsTypeAllowed matches these names case-sensitively, so "image" is rejected
            // while "Image" is accepted.
            AllowedTypes = new string[4] { "File", "Image", "Flash", "Media" };

            HtmlExtensions = new string[6] { "html", "htm", "xml", "xsd", "txt", "js" };

            TypeConfig = new TypeConfigList();

            // Every type stores into the same UserFilesPath. The types differ only in which
            // extensions they accept, and no type denies any extension.
            TypeConfig["File"].AllowedExtensions = new string[51] { "7z", "aiff", "asf", "avi",
				                                             "bmp", "csv", "doc", "fla", "flv", "gif", "gz", "gzip", "jpeg", "jpg",
				                                             "mid", "mov", "mp3", "mp4", "mpc", "mpeg", "mpg", "ods", "odt", "pdf",
				                                             "png", "ppt", "pxd", "qt", "ram", "rar", "rm", "rmi", "rmvb", "rtf",
				                                             "sdc", "sitd", "swf", "sxc", "sxw", "tar", "tgz", "tif", "tiff", "txt",
				                                             "vsd", "wav", "wma", "wmv", "xls", "xml", "zip" };
            TypeConfig["File"].DeniedExtensions = new string[0];
            TypeConfig["File"].FilesPath = UserFilesPath;

            TypeConfig["Image"].AllowedExtensions = new string[5] { "bmp", "gif", "jpeg", "jpg", "png" };
            TypeConfig["Image"].DeniedExtensions = new string[0];
            TypeConfig["Image"].FilesPath = UserFilesPath;

            TypeConfig["Flash"].AllowedExtensions = new string[2] { "swf", "flv" };
            TypeConfig["Flash"].DeniedExtensions = new string[0];
            TypeConfig["Flash"].FilesPath = UserFilesPath;

            TypeConfig["Media"].AllowedExtensions = new string[28] { "aiff", "asf", "avi", "bmp", "fla", "flv", "gif", "jpeg", "jpg",
				                                              "mid", "mov", "mp3", "mp4", "mpc", "mpeg", "mpg", "png", "qt", "ram", "rm",
				                                              "rmi", "rmvb", "swf", "tif", "tiff", "wav", "wma", "wmv" };
            TypeConfig["Media"].DeniedExtensions = new string[0];
            TypeConfig["Media"].FilesPath = UserFilesPath;

        }

        private bool CheckIsTypeAllowed(string typeName)
        {
            // Array.IndexOf uses string equality, which is ordinal and case-sensitive.
            return (Array.IndexOf(AllowedTypes, typeName) >= 0);
        }

        private bool CheckIsNonHtmlExtension(string extension)
        {
            // Returns true when the extension is not one of HtmlExtensions (case-insensitive),
            // meaning the file must pass the content scan. An empty HtmlExtensions list sends
            // every file to the scan.
            return (HtmlExtensions.Length == 0
                        || !Util.ArrayContains(HtmlExtensions, extension, System.Collections.CaseInsensitiveComparer.DefaultInvariant));
        }

        private bool CheckNonHtmlFile(System.Web.HttpPostedFileBase file)
        {
            // Only the first 1024 bytes are inspected. If the stream holds fewer, Read fills only
            // part of the buffer and the rest stays zero. Decoding as ASCII lets the patterns run
            // on any file type, since non-ASCII bytes decode to a placeholder character.
            byte[] buffer = new byte[1024];

            file.InputStream.Read(buffer, 0, 1024);
            string content = System.Text.Encoding.ASCII.GetString(buffer);

            // The file is rejected on the first match of any of these: an HTML or XHTML doctype;
            // an opening tag from a short list; a type attribute naming javascript or ecmascript;
            // a javascript: or ecmascript: URL in href, src or data; or the same inside a CSS
            // url(). A GIF whose first kilobyte contains "<script" is therefore refused.
            bool bOk = !System.Text.RegularExpressions.Regex.IsMatch(content, @"<!DOCTYPE\W*X?HTML",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!bOk) return false;

            bOk = !System.Text.RegularExpressions.Regex.IsMatch(content, @"<(?:body|head|html|img|pre|script|table|title)",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!bOk) return false;

            bOk = !System.Text.RegularExpressions.Regex.IsMatch(content,
                @"type\s*=\s*[\'\""]?\s*(?:\w*/)?(?:ecma|java)",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!bOk) return false;

            bOk = !System.Text.RegularExpressions.Regex.IsMatch(content,
                @"(?:href|src|data)\s*=\s*[\'\""]?\s*(?:ecma|java)script:",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!bOk) return false;

            bOk = !System.Text.RegularExpressions.Regex.IsMatch(content,
                @"url\s*\(\s*[\'\""]?\s*(?:ecma|java)script:",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!bOk) return false;


            return true;
        }

        /// <summary>
        /// Maps the type's virtual FilesPath to disk, creating it if needed, then joins folderPath
        /// after removing its leading slashes. Without that trim, Path.Combine would treat a rooted
        /// second argument as the whole result.
        /// </summary>
        private string ServerMapFolder(string resourceType, string folderPath, bool isQuickUpload)
        {
            // Get the resource type directory.
            TypeConfig oTypeConfig = TypeConfig[resourceType];

            // Ensure that the directory exists.
            String sServerDir = HttpContext.Current.Server.MapPath(oTypeConfig.FilesPath);
            Util.CreateDirectory(sServerDir);

            // Return the resource type directory combined with the required path,
            // or null when the combined path does not stay inside the resource type directory.
            string sBaseDir = System.IO.Path.GetFullPath(sServerDir).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string sFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(sServerDir, folderPath.TrimStart('/')));
            string sFolderDir = sFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // The prefix comparison ignores case.
            if (!sFolderDir.StartsWith(sBaseDir, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return sFolder;
        }
        #endregion

        #region Functions: Internal

        /// <summary>
        /// 主要处理文件上传业务
        /// </summary>
        /// <param name="resourceType"></param>
        /// <param name="currentFolder"></param>
        /// <param name="isQuickUpload"></param>
        /// <returns></returns>
        internal string FileUpload(System.Web.HttpPostedFileBase oFile, string resourceType, string currentFolder, bool isQuickUpload)
        {
            // Result codes sent back: 1 for a bad request or type, 202 for a missing or refused
            // file, 201 when the file was saved under a changed name, and 0 when it was saved
            // under its own name.
            string retVal = string.Empty;

            if (resourceType == null)
            {
                // These first two failures always use the script form, whatever isQuickUpload was.
                retVal = SendFileUploadResponse(1, true, "", "", "无效的请求！");
            }
            else if (!CheckIsTypeAllowed(resourceType))
            {
                retVal = SendFileUploadResponse(1, true, "", "", "无效的资源类型请求！");
            }
            else
            {
                string sFileName = "";

                if (oFile == null)
                {
                    retVal = SendFileUploadResponse(202, isQuickUpload, "", "", "请选择您要上传的文件！");
                }
                else
                {
                    String sExtension;
                    // Map the virtual path to the local server path.
                    String sServerDir = ServerMapFolder(resourceType, currentFolder, isQuickUpload);

                    // Get the uploaded file name.
                    sFileName = System.IO.Path.GetFileName(oFile.FileName);
                    // Path separators, reserved characters and control characters become
                    // underscores, but dots survive, so the extension remains.
                    sFileName = Util.SanitizeFileName(sFileName);

                    // The extension is taken from the client's file name without the dot and keeps
                    // its case; the allowed-extension check ignores case anyway.
                    sExtension = System.IO.Path.GetExtension(oFile.FileName).TrimStart('.');

                    if (sServerDir == null)
                    {
                        retVal = SendFileUploadResponse(1, isQuickUpload, "", "", "无效的请求！");
                    }
                    else if (!this.TypeConfig[resourceType].CheckIsAllowedExtension(sExtension))
                    {
                        retVal = SendFileUploadResponse(202, isQuickUpload, "", "", "您只能上传类型为："
                            + Util.ArrayToString(this.TypeConfig[resourceType].AllowedExtensions) + " 的文件！");
                    }
                    else if (CheckIsNonHtmlExtension(sExtension) && !CheckNonHtmlFile(oFile))
                    {
                        retVal = SendFileUploadResponse(202, isQuickUpload, "", "", "您不能上传类型为：" + Util.ArrayToString(this.TypeConfig[resourceType].DeniedExtensions) + " 的文件！");
                    }
                    else
                    {
                        int iErrorNumber = 0;
                        int iCounter = 0;

                        // Each retry builds the name from the original base name, so collisions
                        // give "a(1).jpg", then "a(2).jpg", never "a(1)(2).jpg". The loop ends at
                        // the first free name.
                        while (true)
                        {
                            string sFilePath = System.IO.Path.Combine(sServerDir, sFileName);
                            if (System.IO.File.Exists(sFilePath))
                            {
                                iCounter++;

                                sFileName = Util.SanitizeFileName(System.IO.Path.GetFileNameWithoutExtension(oFile.FileName)) + "(" + iCounter + ")." + sExtension;

                                // Code 201 tells the client that the stored name differs from the
                                // uploaded one.
                                iErrorNumber = 201;
                            }
                            else
                            {
                                oFile.SaveAs(sFilePath);

                                break;
                            }
                        }

                        TypeConfig tconfig = this.TypeConfig[resourceType];
                        string sFileUrl = tconfig.FilesPath + "/" + sFileName;

                        // Return the file URL.
                        retVal = SendFileUploadResponse(iErrorNumber, isQuickUpload, sFileUrl, sFileName, "上传成功！");
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// 响应文件上传
        /// </summary> 
        /// <param name="errorNumber"></param>
        /// <param name="isQuickUpload"></param>
        /// <param name="fileUrl"></param>
        /// <param name="fileName"></param>
        /// <param name="customMsg"></param>
        /// <returns></returns>
        private string SendFileUploadResponse(int errorNumber, bool isQuickUpload, string fileUrl, string fileName, string customMsg)
        {
            System.Text.StringBuilder sb;
            // The script form is for the editor's upload frames. The plain form returns only the
            // message text, which UploadFile puts in TempData for the browser page.
            if (isQuickUpload)
            {
                sb = new System.Text.StringBuilder();

                sb.Append("<script type=\"text/javascript\">");
                // Before calling the parent, the script shortens document.domain one leading label
                // at a time until the opener window's document can be read. It stops when no
                // labels remain or the browser refuses the change, so the cross-frame call is
                // allowed.
                sb.Append("(function(){var d=document.domain;while (true){try{var A=window.top.opener.document.domain;break;}catch(e) {};d=d.replace(/.*?(?:\\.|$)/,'');if (d.length==0) break;try{document.domain=d;}catch (e){break;}}})();");

                // The callback receives the code, URL, stored name and message as single-quoted
                // literals, each with its single quotes escaped by a backslash.
                if (isQuickUpload)
                    sb.Append("window.parent.OnUploadCompleted(" + errorNumber + ",'" + fileUrl.Replace("'", "\\'") + "','" + fileName.Replace("'", "\\'") + "','" + customMsg.Replace("'", "\\'") + "') ;");
                else
                    sb.Append("window.parent.frames['frmUpload'].OnUploadCompleted(" + errorNumber + ",'" + fileName.Replace("'", "\\'") + "') ;");

                sb.Append("</script>");

                return sb.ToString();
            }
            else
            {
                return customMsg;
            }
        }

        #endregion
    }
}
