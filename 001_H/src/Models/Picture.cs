/*
 * Declares Picture as a CMS subclass adding only an empty public constructor.
 */
using System.Data.SqlClient;
using System.Web;
using H.Database;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace H.Models
{
	/// <summary>
	/// 图片管理
	/// </summary>
	public class Picture:CMS
	{
		public Picture()
		{
		}
	}
}
