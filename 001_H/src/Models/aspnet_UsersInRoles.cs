/*
 * Maps one row of [aspnet_UsersInRoles], a pairing of a UserId and a RoleId that together form the
 * key. It can also load the aspnet_Roles and aspnet_Users objects those ids point to. Static
 * helpers, and the instance Reader and IsExists methods, open their own DA per call inside a using
 * block, while Insert, Edit and Remove use the DA property that lives until Dispose. Every keyed
 * statement matches on both RoleId and UserId, so both must be set before calling Reader, Edit,
 * Remove or IsExists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using H.Database;
 

namespace H.Models
{
	/// <summary>
	/// 實作類別
	/// </summary>	
	public class aspnet_UsersInRoles : IDisposable
	{
		#region 存取一個數據物件資料
		/// <summary>
		/// Backing field for DA. It is created on the first read of the property and shared by
		/// Insert, Edit, Remove and Dispose.
		/// </summary>
		private SqlDataAccess da;
		/// <summary>
		/// 存取一個數據物件資料
		/// </summary>
		public virtual SqlDataAccess DA 
		{
			get
			{
				// Returns the existing DA, or creates one on first use. Assigning null makes the
				// next read create another.
				return da == null ? da = new DA() : da;
			}
			set
			{
				da = value;
			}
		}
		#endregion
		
		#region AspnetUsersInRoles的屬性
	
		/// <summary>
		/// 關聯'AspnetUsers'的外鍵
		///</summary>
		private Guid userId;
		/// <summary>
		/// 關聯'AspnetUsers'的外鍵
		///</summary>
		public virtual Guid UserId
		{
			get
			{
				return userId;
			}
			set
			{
				userId = value;
			}
		}
	
		/// <summary>
		/// 關聯'AspnetRoles'的外鍵
		///</summary>
		private Guid roleId;
		/// <summary>
		/// 關聯'AspnetRoles'的外鍵
		///</summary>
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
	
		#endregion

		#region 關聯父表的屬性
	
		/// <summary>
		/// 映射表RoleId_AspnetRoles的對象
		/// </summary>
		private aspnet_Roles roleId_MappedObject;
		/// <summary>
		/// 映射表RoleId_AspnetRoles的對象
		/// </summary>
		public aspnet_Roles RoleId_MappedObject
		{
			get
			{
				// Loads the parent role only on the first read, using the current RoleId. Later
				// reads return the cached object even if RoleId has since changed, so set this
				// property to null to force a reload.
				if (roleId_MappedObject == null)
				{
					// The new aspnet_Roles is disposed when the using block ends, yet the field
					// keeps the reference and the getter returns it. The result of Reader is
					// ignored, so an object comes back whether or not a row was found.
					using(roleId_MappedObject = new aspnet_Roles())
					{
						roleId_MappedObject.RoleId = RoleId;
						roleId_MappedObject.Reader();
					}
				}
				return roleId_MappedObject;
			}
			set
			{
				roleId_MappedObject = value;
			}
		}
		/// <summary>
		/// 映射表UserId_AspnetUsers的對象
		/// </summary>
		private aspnet_Users userId_MappedObject;
		/// <summary>
		/// 映射表UserId_AspnetUsers的對象
		/// </summary>
		public aspnet_Users UserId_MappedObject
		{
			get
			{
				// Uses the same lazy load as RoleId_MappedObject, keyed by the current UserId and
				// cached the same way.
				if (userId_MappedObject == null)
				{
					using(userId_MappedObject = new aspnet_Users())
					{
						userId_MappedObject.UserId = UserId;
						userId_MappedObject.Reader();
					}
				}
				return userId_MappedObject;
			}
			set
			{
				userId_MappedObject = value;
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
			// Passes this class as the type argument, and disposes the temporary DA once the
			// result is returned. The four methods below do the same.
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_UsersInRoles>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 查詢語句
		/// </summary>
		/// <param name="queryPropertiesNameAndValue">查詢的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_UsersInRoles>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 插入語句
		/// </summary>
		/// <param name="propertiesNameAndValue">插入的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_UsersInRoles>(propertiesNameAndValue);
		}
		/// <summary>
		/// according to request 修改語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		/// <param name="changePropertiesNameAndValue">修改後的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_UsersInRoles>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 刪除語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_UsersInRoles>(targetPropertiesNameAndValue);
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static decimal AllRowsCount()
		{
			// Counts all pairings. The scalar becomes a decimal, giving 0 for an empty table.
			var strCmd = "select count(0) from [aspnet_UsersInRoles];";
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
			var strCmd = "select * from [aspnet_UsersInRoles] ;";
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
			// Both key columns are supplied from this object's RoleId and UserId, as there are no
			// other columns to insert.
			var strCmd = @"insert into [aspnet_UsersInRoles] ([RoleId],[UserId])
					values (@RoleId,@UserId);";

			// Returns false only when ExecuteNonQuery reports -1. A result of 0 rows affected
			// still gives true.
			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("RoleId",RoleId),DA.CreateDbParameter("UserId",UserId)) == -1) ? false : true;		}
		/// <summary>
		/// 執行更新
		/// </summary>
		public virtual bool Edit()
		{
			// The SET and the WHERE use the same two parameters, so a matched row is written back
			// with the key values it already has.
			var strCmd = @"update [aspnet_UsersInRoles] set [RoleId]=@RoleId, [UserId]=@UserId
						where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ;";

			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("RoleId",RoleId),DA.CreateDbParameter("UserId",UserId)) == -1) ? false : true;		}
		/// <summary>
		/// 執行刪除
		/// </summary>
		public virtual bool Remove()
		{
			// Deletes only the row matching both ids, through the shared DA.
			var strCmd = @"delete [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ;";

			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("RoleId",RoleId),DA.CreateDbParameter("UserId",UserId)) == -1) ? false : true;
		}
		/// <summary>
		/// 執行刪除
		/// </summary>
		public static bool Remove(Guid RoleId, Guid UserId)
		{
			// The static form of Remove uses its own DA for this one call.
			var strCmd = @"delete [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ;";
			using (DA da = new DA())
			{
				return (da.ExecuteNonQuery(strCmd, da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)) == -1) ? false : true;
			}
		}
		/// <summary>
		///  返回一個dataTable，並自動填充
		/// </summary>
		public virtual bool Reader()
		{
			var strCmd = @"select * from [aspnet_UsersInRoles] where 1=1  and RoleId=@RoleId  and UserId=@UserId ;";
			DataTable dataTable;
			using (DA da = new DA())
			{
				dataTable = da.ExecuteDataSet(strCmd, da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)).Tables[0]; 
			}
			// With no matching pair, nothing is copied. Otherwise CopyToMyself fills this instance
			// from the first table.
			if(dataTable.Rows.Count > 0)
			{
				ModelConvert.CopyToMyself(this, dataTable);
				return true;
			}
			return false;			
		}
		/// <summary>
		/// 校驗是否存在
		/// </summary>
		public bool IsExists()
		{
			// The query yields the string 'true' or 'false', which Convert.ToBoolean turns into
			// the result.
			var strCmd = @"if exists (select * from [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(strCmd,da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)));
			}
		}
		/// <summary>
		/// 校驗是否存在
		/// </summary>
		public static bool IsExists(Guid RoleId, Guid UserId)
		{
			var strCmd = @"if exists (select * from [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(strCmd,da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)));
			}
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static DataTable Reader(Guid RoleId, Guid UserId)
		{
			var strCmd = @"select * from [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ;";
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd,da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)).Tables[0];
			}			
		}
		/// <summary>
		/// 自定義返回數據列 執行查找
		/// </summary>
		public static DataTable Reader(Guid RoleId, Guid UserId, params string[] resultColumns)
		{
			var sbColumns = new StringBuilder();
			// Wraps each requested name in brackets, with ']' doubled, and joins them with commas.
			// For example, ("RoleId", "UserId") gives "[RoleId],[UserId]".
			for (int i = 0; i < resultColumns.Length; i++) { var column = (resultColumns[i] ?? string.Empty).Replace("]", "]]"); if (i == 0) sbColumns.AppendFormat("[{0}]", column); else sbColumns.AppendFormat(",[{0}]", column); }
			// An empty column list becomes select *, so calling with no names returns every
			// column.
			var strCmd = string.Format(@"select {0} from [aspnet_UsersInRoles] where 1=1  and [RoleId]=@RoleId  and [UserId]=@UserId ;", string.IsNullOrEmpty(sbColumns.ToString()) ? "*" : sbColumns.ToString());
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd,da.CreateDbParameter("RoleId",RoleId),da.CreateDbParameter("UserId",UserId)).Tables[0];
			}			
		}
		/// <summary>
		/// 查詢指定數量 並自動填充到DataTable
		/// </summary>
		/// <param name="sort">DESC为降序 </param>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
		{
			// Both key columns take the same SortOrder name, so rows sort by RoleId and then
			// UserId in one direction. startIndex 1 with recodeSize 5 returns rows 1 to 5,
			// including the Row column.
			var strCmd = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [RoleId] {0},  [UserId] {0} )AS Row, * from aspnet_UsersInRoles
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd,da.CreateDbParameter("startIndex",startIndex),da.CreateDbParameter("recodeSize",recodeSize)).Tables[0];
			}
		}
		#endregion
		public void Dispose()
		{
		   // Disposing goes through the DA property, which creates a DA first if none was made
		   // yet.
		   this.DA.Dispose();
		}
	}
}
