/*
 * Maps a row of [vw_aspnet_Roles] to an object with application id, role id, role name and
 * description fields. Static helpers count rows, list them, and pass property-name-and-value
 * queries on to DA. Unlike the other models here, it has no keyed Reader, Edit, Remove or
 * IsExists. Its only instance write is Insert, which uses the DA property kept until Dispose.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using H.Database;
 

namespace H.Models
{
	/// <summary>
	/// 實作類別
	/// </summary>	
	public class vw_aspnet_Roles : IDisposable
	{
		#region 存取一個數據物件資料
		/// <summary>
		/// Backing field for DA; it stays null until a helper is assigned or DA is first read.
		/// </summary>
		private SqlDataAccess da;
		/// <summary>
		/// 存取一個數據物件資料
		/// </summary>
		public virtual SqlDataAccess DA 
		{
			get
			{
				// Creates a DA on the first read and reuses it after that. Assigning null makes
				// the next read create a new one.
				return da == null ? da = new DA() : da;
			}
			set
			{
				da = value;
			}
		}
		#endregion
		
		#region VwAspnetRoles的屬性
	
		private Guid applicationId;
		public virtual Guid ApplicationId
		{
			get
			{
				return applicationId;
			}
			set
			{
				applicationId = value;
			}
		}
	
		private Guid roleId;
		public virtual Guid RoleId
		{
			get
			{
				return roleId;
			}
			set
			{
				roleId = value;
			}
		}
	
		private string roleName;
		public virtual string RoleName
		{
			get
			{
				return roleName;
			}
			set
			{
				roleName = value;
			}
		}
	
		private string loweredRoleName;
		public virtual string LoweredRoleName
		{
			get
			{
				return loweredRoleName;
			}
			set
			{
				loweredRoleName = value;
			}
		}
	
		private string description;
		public virtual string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}
	
		#endregion

		#region 更多功能繼承見ModelSqlHelperExtensions類
		/// <summary>
		/// 查詢統計量
		/// </summary>
		/// <param name="queryPropertiesNameAndValue">查詢的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// Uses this class as the type argument and disposes the temporary DA after the call.
			// The four methods below do the same.
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_Roles>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 查詢語句
		/// </summary>
		/// <param name="queryPropertiesNameAndValue">查詢的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_Roles>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 插入語句
		/// </summary>
		/// <param name="propertiesNameAndValue">插入的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_Roles>(propertiesNameAndValue);
		}
		/// <summary>
		/// according to request 修改語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		/// <param name="changePropertiesNameAndValue">修改後的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_Roles>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 刪除語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_Roles>(targetPropertiesNameAndValue);
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static decimal AllRowsCount()
		{
			// count(0) counts each row, and the scalar is converted to decimal, giving 0 when
			// there are none.
			var strCmd = "select count(0) from [vw_aspnet_Roles];";
			using (DA da = new DA())
			{
				return Convert.ToDecimal(da.ExecuteScaler(strCmd));
			}
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static DataTable Query()
		{
			// Returns every column of every row as the first table of the result. The DA is
			// disposed when the using block ends.
			var strCmd = "select * from [vw_aspnet_Roles] ;";
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd).Tables[0];
			}			
		}
		/// <summary>
		/// 執行插入
		/// </summary>
		public virtual bool Insert()
		{
			// All five values, RoleId and ApplicationId included, are taken from this object's
			// current properties. Nothing is generated by the statement itself.
			var strCmd = @"insert into [vw_aspnet_Roles] ([ApplicationId],[RoleId],[RoleName],[LoweredRoleName],[Description])
					values (@ApplicationId,@RoleId,@RoleName,@LoweredRoleName,@Description);";

			// Returns false only if ExecuteNonQuery reports -1. Any other result, including 0,
			// counts as true.
			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("ApplicationId",ApplicationId),DA.CreateDbParameter("RoleId",RoleId),DA.CreateDbParameter("RoleName",RoleName),DA.CreateDbParameter("LoweredRoleName",LoweredRoleName),DA.CreateDbParameter("Description",Description)) == -1) ? false : true;		}		
		#endregion
		public void Dispose()
		{
		   // Goes through the DA property, so a DA is created here if Insert never ran.
		   this.DA.Dispose();
		}
	}
}
