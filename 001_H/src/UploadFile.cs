/*
 * Saves the files posted with the current request under a virtual directory, and lists files
 * already stored there. Each file is described by an UploadFile holding its disk path, its virtual
 * directory and its size. UploadFiles does the main work: it adds a trailing slash to the
 * directory and maps it to a disk folder, creating the folder if needed. It then removes duplicate
 * allowed types and saves each matching, non-empty posted file under a time-based name or its own
 * name. Name and ExtensionsName are worked out from AllName on every read. The listing helpers
 * reuse CreateAndGetServerPath and GetFileName to turn disk paths into bare names.
 */
using System;
using System.Web;
using System.IO;

namespace H
{
	/// <summary>
	/// 文件上传使用条件：1、需为内容提交Form表单。2、Form表单的提交格式为：multipart/form-data。3、输入框为&lt;input type="file"&gt;格式。4、不可定义名称相同的上传控件。
	/// </summary>
	public class UploadFile
	{
		private string virtualDirectory;
		/// <summary>
		/// 文件虚拟路径
		/// </summary>
		public string VirtualDirectory
		{
			get { return virtualDirectory; }
			set { virtualDirectory = value; }
		}

		private string allName;
		/// <summary>
		/// 文件名：包含相对磁盘的绝对路径和文件名称
		/// </summary>
		public string AllName
		{
			get { return allName; }
			set { allName = value; }
		}

		private int length;
		/// <summary>
		/// 文件大小
		/// </summary>
		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		/// <summary>
		/// 不含扩展名的文件名
		/// </summary>
		public string Name
		{
			get { return GetFileName(AllName); }
		}

		/// <summary>
		/// 文件扩展名
		/// </summary>
		public string ExtensionsName
		{
			// Takes the text from the last dot of Name, dot included: a.tar.gz gives .gz, and a
			// name without a dot gives an empty string.
			get { return GetFileExtensionsName(Name); }
		}

		#region 静态函数
		/// <summary>
		/// 获得文件的虚拟给路径和文件名称
		/// </summary>
		/// <param name="uploadFiles"></param>
		/// <returns></returns>
		public static string[] GetVirtualDirectoryAndFileName(UploadFile[] uploadFiles)
		{
			// One slot per input. Null inputs, which UploadFiles leaves for skipped files, stay
			// null in the result.
			string[] virtualDirectoryAndFileName = new string[uploadFiles.Length];
			for (int i = 0; i < virtualDirectoryAndFileName.Length; i++)
			{
				// The directory and name are joined directly, so VirtualDirectory must end with a
				// slash, as it does for objects made by UploadFiles.
				if (uploadFiles[i] != null) virtualDirectoryAndFileName[i] = uploadFiles[i].VirtualDirectory + uploadFiles[i].Name;
			}
			return virtualDirectoryAndFileName;
		}

		/// <summary>
		/// 获得文件的虚拟给路径和文件名称
		/// </summary>
		/// <param name="virtualDirectory"></param>
		/// <param name="files"></param>
		/// <returns></returns>
		public static string[] GetVirtualDirectoryAndFileName(string virtualDirectory, string[] files)
		{
			for (int i = 0; i < files.Length; i++)
			{
				// The passed array is changed in place, and the same array is returned.
				files[i] = virtualDirectory + files[i];
			}
			return files;
		}

		/// <summary>
		/// Server.MapPath 该虚拟目录如果不存在，那么将自动创建它
		/// </summary>
		/// <param name="context"></param>
		/// <param name="virtualDirectory">虚拟目录</param>
		/// <returns>返回绝对物理路径</returns>
		public static string CreateAndGetServerPath(HttpContextBase context, string virtualDirectory)
		{
			//添加相对目录的绝对路径到一个数组 并检查文件目录如果没有则创建
			String serverPath = context.Server.MapPath(virtualDirectory);
			// Mapping first and then creating the folder means callers can list or save in a
			// directory that did not exist yet.
			if (!Directory.Exists(serverPath))
			{
				Directory.CreateDirectory(serverPath);
			}

			//检查斜杆是否存在不存在则加一个斜杆
			if (serverPath.IndexOf('\\', serverPath.Length - 1) != -1) return serverPath;
			return serverPath + "\\";
		}

		/// <summary>
		/// 获得文件扩展名
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetFileExtensionsName(string fileName)
		{
			int lastExtension = fileName.LastIndexOf('.');
			if (lastExtension == -1) return string.Empty;
			// Substring from the dot to the end keeps the dot: report.pdf gives .pdf, and a name
			// like .htaccess gives the whole name.
			return fileName.Substring(lastExtension, fileName.Length - lastExtension);
		}

		/// <summary>
		/// 获得文件名
		/// </summary>
		/// <param name="allfileName"></param>
		/// <returns></returns>
		public static string GetFileName(string allfileName)
		{
			// Wraps the single name in a one-element array, reuses the array overload and takes
			// element 0.
			return GetFileName(new string[] { allfileName })[0];
		}

		/// <summary>
		/// 从数组种获得文件名
		/// </summary>
		/// <param name="allfileNameArray"></param>
		/// <returns></returns>
		public static string[] GetFileName(string[] allfileNameArray)
		{
			if (allfileNameArray.Length > 0)
			{
				for (int i = 0; i < allfileNameArray.Length; i++)
				{
					// e is the position of the last \ or /; names containing neither are left as
					// they are.
					int e = allfileNameArray[i].LastIndexOfAny(new char[] { '\\', '/' });
					if (e != -1)
					{
						// Keeps only the text after that separator, so C:\docs\a.txt becomes
						// a.txt. Array elements are overwritten in place.
						allfileNameArray[i] = allfileNameArray[i].Substring(e + 1, allfileNameArray[i].Length - e - 1);
						allfileNameArray[i] = allfileNameArray[i].Replace('\\', '/');
					}
				}
			}
			return allfileNameArray;
		}

		/// <summary>
		/// 文件上传函数
		/// </summary>
		/// <param name="virtualDirectory">虚拟路径</param>
		/// <param name="fileTypes">1、上传文件类型 2、不定义任何类型将是所有文件可上传</param>
		/// <returns></returns>
		public static UploadFile[] UploadFiles(HttpContextBase context, string virtualDirectory, bool isAutoName, params string[] fileTypes)
		{
			// 处理虚拟目录的问题
			if (virtualDirectory.IndexOf('/', virtualDirectory.Length - 1) == -1)
				virtualDirectory += "/";
			// 添加相对目录存储数组
			UploadFile[] ufs = new UploadFile[context.Request.Files.Count];
			// The disk folder is created before any file is checked, so it exists even when
			// nothing is saved.
			String serverPath = CreateAndGetServerPath(context, virtualDirectory);
			// Passing no types means every type is allowed, written as *.
			if (fileTypes == null || fileTypes.Length == 0) fileTypes = new string[] { "*" };
			//处理重复类型
			for (int i = 0; i < fileTypes.Length; i++)
			{
				// An entry equal to any other entry is set to null, and null entries are skipped
				// later. For {jpg, jpg, png} the first jpg is nulled; the second is then compared
				// with that null, so it is kept. The comparison is exact text, so jpg and .jpg are
				// both kept.
				for (int x = 0; x < fileTypes.Length; x++)
				{
					if (i != x)
					{
						if (fileTypes[i] == fileTypes[x])
						{
							fileTypes[i] = null;
							break;
						}
					}

				}
			}
			//Request.Files.Count 文件数量
			for (int f = 0; f < ufs.Length; f++)
			{
				// The extension of the client file name, dot included. It is compared
				// case-sensitively with the allowed types, so .JPG does not match jpg.
				string exName = GetFileExtensionsName(context.Request.Files[f].FileName); //上传文件的扩展名
				for (int t = 0; t < fileTypes.Length; t++)
				{
					// A type without a dot is rewritten in place with one in front (jpg becomes
					// .jpg), so later files see the prefixed form. A type of .* accepts any
					// extension.
					if (fileTypes[t] == null) continue;
					//处理文件后缀（.+文件后缀）
					if (fileTypes[t].IndexOf(".", 0) == -1) fileTypes[t] = "." + fileTypes[t];
					if (fileTypes[t] == ".*" || exName == fileTypes[t])
					{
						//自动修改上传文件名称
						string newName = DateTime.Now.ToString("yyyy-MM-dd_hh.mm.ss_") + DateTime.Now.Millisecond.ToString();//新名称
						string virtualDirectoryName = string.Empty;//要保存到服数据库中的地址
						// Zero-length files are skipped, which leaves their slot in the result
						// null.
						if (context.Request.Files[f].ContentLength == 0) continue;
						string filePath;
						if (isAutoName)
						{
							// The automatic name is the date, the time in 12-hour hh form with no
							// AM/PM marker, and the current millisecond, followed by the original
							// extension.
							filePath = serverPath + newName + exName;
							virtualDirectoryName = virtualDirectory + newName + exName;
						}
						else
						{
							// Otherwise the client's own file name is kept, with any path the
							// browser sent removed by GetFileName.
							filePath = serverPath + GetFileName(context.Request.Files[f].FileName);
							virtualDirectoryName = virtualDirectory + GetFileName(virtualDirectoryName);
						}
						//删除并保存文件
						File.Delete(filePath);
						// The File.Delete just before this removes any file already at the path
						// and does nothing when there is none, so a same-named upload replaces the
						// old file before SaveAs writes it.
						context.Request.Files[f].SaveAs(filePath);
						//写保存信息
						ufs[f] = new UploadFile()
						{
							AllName = filePath,
							VirtualDirectory = virtualDirectory
						};
						// The slot index is the posted file's position, so the result lines up
						// with Request.Files.
						ufs[f].Length = context.Request.Files[f].ContentLength;
					}

				}
			}
			// Slots stay null for files that were empty or matched no allowed type.
			return ufs;
		}

		/// <summary>
		/// 获得指定目录下的文件列表
		/// </summary>
		/// <param name="context"></param>
		/// <param name="virtualDirectory"></param>
		/// <param name="fileExtensionName"></param>
		/// <returns></returns>
		public static string[] GetDirectoryIsFiles(HttpContextBase context, string virtualDirectory, string fileExtensionName)
		{
			//虚拟目录转绝对路径
			string serverPath = CreateAndGetServerPath(context, virtualDirectory);

			//检索文件
			string[] files = Directory.GetFiles(serverPath, string.Format("*.{0}", fileExtensionName), System.IO.SearchOption.TopDirectoryOnly);
			// Directory.GetFiles searches only the top folder with the pattern *.ext (jpg gives
			// *.jpg) and returns full paths, which GetFileName reduces to bare names. A missing
			// folder has already been created, so the result is an empty array rather than an
			// error.
			return GetFileName(files);
		}

		/// <summary>
		/// 获得指定目录下的文件列表加所
		/// </summary>
		/// <param name="context"></param>
		/// <param name="virtualDirectory"></param>
		/// <param name="fileExtensionName"></param>
		/// <returns></returns>
		public static string[] GetDirectoryIsFilesTheVirtualDirectory(HttpContextBase context, string virtualDirectory, string fileExtensionName)
		{
			string[] files = GetDirectoryIsFiles(context, virtualDirectory, fileExtensionName);

			//添加路径
			for (int j = 0; j < files.Length; j++)
			{
				// virtualDirectory is prefixed exactly as given, so it needs a trailing slash:
				// /up/ plus a.jpg gives /up/a.jpg.
				files[j] = virtualDirectory + files[j];
			}
			return files;
		}

		/// <summary>
		/// 获得指定目录下的文件列表
		/// </summary>
		/// <param name="context"></param>
		/// <param name="virtualDirectory"></param>
		/// <param name="fileExtensionName"></param>
		/// <returns></returns>
		public static UploadFile[] GetDirectoryIsFilesTheLoadFileType(HttpContextBase context, string virtualDirectory, string fileExtensionName)
		{
			string serverPath = CreateAndGetServerPath(context, virtualDirectory);
			string[] files = GetDirectoryIsFiles(context, virtualDirectory, fileExtensionName);

			//获得所有上传的控制创建数组
			//可扩展上传文件的其他属性

			UploadFile[] upFile = new UploadFile[files.Length];
			for (int i = 0; i < files.Length; i++)
			{
				upFile[i] = new UploadFile();
				// serverPath always ends with a backslash, so adding a bare name gives a full disk
				// path.
				upFile[i].AllName = serverPath + files[i];
				upFile[i].VirtualDirectory = virtualDirectory;
			}
			return upFile;
		}
		#endregion
	}
}
