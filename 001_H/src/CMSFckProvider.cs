/*
 * Gives the editor an upload folder of /UserFiles/ plus today's short date, in the server
 * culture's date format.
 */
using System;
using System.Web;
using MvcFckEditor.Components;

namespace H
{
	public class CMSFckProvider : FckProvider
	{
		/// <summary>
		/// 控件提供者 的 上传 地址
		/// </summary>
		/// <returns></returns>
		public override string GetUserFilesPath()
		{
			return "/UserFiles/" + DateTime.Now.ToShortDateString();
		}
	}
}
