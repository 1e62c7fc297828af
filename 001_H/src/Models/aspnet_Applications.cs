/*
 * Maps one row of the [aspnet_Applications] table onto an object keyed by ApplicationId, and
 * offers static helpers that read, count, page, check and delete rows. Each static helper, and the
 * instance Reader and IsExists methods, open their own DA inside a using block, so nothing from
 * those calls outlives the call. Insert, Edit and Remove instead go through the DA property, which
 * is created once and kept until Dispose. To work on an existing row, set ApplicationId and call
 * Reader to load the other columns before calling Edit or Remove.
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
	public class aspnet_Applications : IDisposable
	{
		#region 存取一個數據物件資料
		/// <summary>
		/// Backing field for DA. It stays null until assigned or first read, and is shared by
		/// Insert, Edit, Remove and Dispose on this instance.
		/// </summary>
		private SqlDataAccess da;
		/// <summary>
		/// 存取一個數據物件資料
		/// </summary>
		public virtual SqlDataAccess DA 
		{
			get
			{
				// Creates a DA the first time the property is read and returns that same one
				// afterwards. Assigning null makes the next read create a fresh one.
				return da == null ? da = new DA() : da;
			}
			set
			{
				da = value;
			}
		}
		#endregion
		
		#region AspnetApplications的屬性
	
		private string applicationName;
		public virtual string ApplicationName
		{
			get
			{
				return applicationName;
			}
			set
			{
				applicationName = value;
			}
		}
	
		private string loweredApplicationName;
		public virtual string LoweredApplicationName
		{
			get
			{
				return loweredApplicationName;
			}
			set
			{
				loweredApplicationName = value;
			}
		}
	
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

		/// <summary>
		/// 獲得 applicationName 
		/// </summary>
		/// <param name="ApplicationId">索引外鍵</param>
		public static string GetApplicationName(Guid ApplicationId)
		{
			// Asks Reader for only this column of the row with the matching key. With no match the
			// table has zero rows and null comes back. GetLoweredApplicationName and
			// GetDescription follow the same steps.
			var dataTable = Reader(ApplicationId, "ApplicationName");
			if (dataTable.Rows.Count <= 0) return null;
			var result = dataTable.Rows[0]["ApplicationName"];
			// A column holding SQL NULL arrives as DBNull, which is turned into null rather than
			// cast to string.
			return Convert.IsDBNull(result) ? null : (string)result;
		}
		/// <summary>
		/// 獲得 loweredApplicationName 
		/// </summary>
		/// <param name="ApplicationId">索引外鍵</param>
		public static string GetLoweredApplicationName(Guid ApplicationId)
		{
			var dataTable = Reader(ApplicationId, "LoweredApplicationName");
			if (dataTable.Rows.Count <= 0) return null;
			var result = dataTable.Rows[0]["LoweredApplicationName"];
			return Convert.IsDBNull(result) ? null : (string)result;
		}
		/// <summary>
		/// 獲得 description 
		/// </summary>
		/// <param name="ApplicationId">索引外鍵</param>
		public static string GetDescription(Guid ApplicationId)
		{
			var dataTable = Reader(ApplicationId, "Description");
			if (dataTable.Rows.Count <= 0) return null;
			var result = dataTable.Rows[0]["Description"];
			return Convert.IsDBNull(result) ? null : (string)result;
		}
		#endregion

		#region 更多功能繼承見ModelSqlHelperExtensions類
		/// <summary>
		/// 查詢統計量
		/// </summary>
		/// <param name="queryPropertiesNameAndValue">查詢的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// Passes this class as the type argument and disposes the temporary DA as soon as the
			// result is returned. The four methods below use the same per-call pattern.
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_Applications>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 查詢語句
		/// </summary>
		/// <param name="queryPropertiesNameAndValue">查詢的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Applications>(queryPropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 插入語句
		/// </summary>
		/// <param name="propertiesNameAndValue">插入的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_Applications>(propertiesNameAndValue);
		}
		/// <summary>
		/// according to request 修改語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		/// <param name="changePropertiesNameAndValue">修改後的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_Applications>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		/// <summary>
		/// according to request 刪除語句
		/// </summary>
		/// <param name="targetPropertiesNameAndValue">條件的屬性名和屬性值  "{{\"Sex\",\"女\"}}"</param>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_Applications>(targetPropertiesNameAndValue);
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static decimal AllRowsCount()
		{
			// count(0) counts every row, and the scalar is converted to decimal, so an empty table
			// gives 0.
			var strCmd = "select count(0) from [aspnet_Applications];";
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
			var strCmd = "select * from [aspnet_Applications] ;";
			using (DA da = new DA())
			{
				// Only the first table of the result is returned. The DA is disposed when the
				// using block ends.
				return da.ExecuteDataSet(strCmd).Tables[0];
			}			
		}
		/// <summary>
		/// 執行插入
		/// </summary>
		public virtual bool Insert()
		{
			// ApplicationId is not in the column list, so the new row's key comes from the table
			// itself, and this object's ApplicationId is left unchanged.
			var strCmd = @"insert into [aspnet_Applications] ([ApplicationName],[LoweredApplicationName],[Description])
					values (@ApplicationName,@LoweredApplicationName,@Description);";

			// Returns false only when ExecuteNonQuery reports -1. Any other value, including 0
			// rows affected, counts as success.
			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("ApplicationName",ApplicationName),DA.CreateDbParameter("LoweredApplicationName",LoweredApplicationName),DA.CreateDbParameter("Description",Description)) == -1) ? false : true;		}
		/// <summary>
		/// 執行更新
		/// </summary>
		public virtual bool Edit()
		{
			// The row is matched by ApplicationId alone, and all three other columns are
			// overwritten with this object's current values. The "where 1=1" prefix lets each key
			// condition start with "and".
			var strCmd = @"update [aspnet_Applications] set
						[ApplicationName]=@ApplicationName
						,[LoweredApplicationName]=@LoweredApplicationName
						,[Description]=@Description
						where 1=1  and [ApplicationId]=@ApplicationId ;";

			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("ApplicationId",ApplicationId),DA.CreateDbParameter("ApplicationName",ApplicationName),DA.CreateDbParameter("LoweredApplicationName",LoweredApplicationName),DA.CreateDbParameter("Description",Description)) == -1) ? false : true;		}
		/// <summary>
		/// 執行刪除
		/// </summary>
		public virtual bool Remove()
		{
			// Deletes by the current ApplicationId through the shared DA. A key with no matching
			// row still returns true unless the call reports -1.
			var strCmd = @"delete [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ;";

			return (DA.ExecuteNonQuery(strCmd, DA.CreateDbParameter("ApplicationId",ApplicationId)) == -1) ? false : true;
		}
		/// <summary>
		/// 執行刪除
		/// </summary>
		public static bool Remove(Guid ApplicationId)
		{
			// The static form uses a DA of its own for this one call instead of an instance's DA
			// property.
			var strCmd = @"delete [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ;";
			using (DA da = new DA())
			{
				return (da.ExecuteNonQuery(strCmd, da.CreateDbParameter("ApplicationId",ApplicationId)) == -1) ? false : true;
			}
		}
		/// <summary>
		///  返回一個dataTable，並自動填充
		/// </summary>
		public virtual bool Reader()
		{
			var strCmd = @"select * from [aspnet_Applications] where 1=1  and ApplicationId=@ApplicationId ;";
			DataTable dataTable;
			using (DA da = new DA())
			{
				dataTable = da.ExecuteDataSet(strCmd, da.CreateDbParameter("ApplicationId",ApplicationId)).Tables[0]; 
			}
			// With no matching row, nothing is copied and the properties keep their values.
			// Otherwise CopyToMyself fills this instance from the table.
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
			// The SQL returns the text 'true' or 'false', which Convert.ToBoolean parses into the
			// result.
			var strCmd = @"if exists (select * from [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(strCmd,da.CreateDbParameter("ApplicationId",ApplicationId)));
			}
		}
		/// <summary>
		/// 校驗是否存在
		/// </summary>
		public static bool IsExists(Guid ApplicationId)
		{
			var strCmd = @"if exists (select * from [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(strCmd,da.CreateDbParameter("ApplicationId",ApplicationId)));
			}
		}
		/// <summary>
		/// 執行查找
		/// </summary>
		public static DataTable Reader(Guid ApplicationId)
		{
			var strCmd = @"select * from [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ;";
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd,da.CreateDbParameter("ApplicationId",ApplicationId)).Tables[0];
			}			
		}
		/// <summary>
		/// 自定義返回數據列 執行查找
		/// </summary>
		public static DataTable Reader(Guid ApplicationId, params string[] resultColumns)
		{
			var sbColumns = new StringBuilder();
			// Builds a bracket-quoted column list, doubling any ']' inside a name. For example,
			// ("ApplicationName", "Description") gives "[ApplicationName],[Description]", and
			// "a]b" gives "[a]]b]".
			for (int i = 0; i < resultColumns.Length; i++) { var column = (resultColumns[i] ?? string.Empty).Replace("]", "]]"); if (i == 0) sbColumns.AppendFormat("[{0}]", column); else sbColumns.AppendFormat(",[{0}]", column); }
			// With no column names the list is empty, and the query falls back to select *.
			var strCmd = string.Format(@"select {0} from [aspnet_Applications] where 1=1  and [ApplicationId]=@ApplicationId ;", string.IsNullOrEmpty(sbColumns.ToString()) ? "*" : sbColumns.ToString());
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(strCmd,da.CreateDbParameter("ApplicationId",ApplicationId)).Tables[0];
			}			
		}
		/// <summary>
		/// 查詢指定數量 並自動填充到DataTable
		/// </summary>
		/// <param name="sort">DESC为降序 </param>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
		{
			// Enum.GetName puts the SortOrder member name after ORDER BY. Row numbers start at 1,
			// so startIndex 11 and recodeSize 10 select rows 11 through 20. The extra Row column
			// is part of the returned table.
			var strCmd = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ApplicationId] {0} )AS Row, * from aspnet_Applications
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
		   // Disposes the DA behind the property. Because the getter creates one on demand, an
		   // instance that never used DA gets a new one here just to dispose it.
		   this.DA.Dispose();
		}
	}
}
