/*
 * Maps one row of the vw_aspnet_WebPartState_User view: the path and user ids, a data size and a
 * last update time, plus a data-access object made on first use. The static members open their own
 * DA per call. They either forward to the generic property-matching count, query, insert, update
 * and remove, typed to this class, or run fixed SQL over the whole view. Insert sends the four
 * values through the instance's DA, which Dispose then releases, so each instance owns the DA it
 * holds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using H.Database;

namespace H.Models
{
	/// <summary>
	/// Record for one row of vw_aspnet_WebPartState_User
	/// </summary>
	public class vw_aspnet_WebPartState_User : IDisposable
	{
		#region 数据属性
		private SqlDataAccess da;
		/// <summary>
		/// 数据库操作对象
		/// </summary>
		public virtual SqlDataAccess DA
		{
			// The first read creates a DA and later reads return the same one; assigning null
			// causes a new one on the next read. Because Dispose goes through this getter,
			// disposing an unused instance creates a DA only to dispose it.
			get { return da == null ? da = new DA() : da; }
			set { da = value; }
		}

		private Guid pathId;
		/// <summary>
		/// pathId 
		/// </summary>
		public virtual Guid PathId
		{
			get { return pathId; }
			set { pathId = value; }
		}

		/// <summary>
		/// Guid is a value type, so a UserId that was never set is Guid.Empty, and Insert writes
		/// that value.
		/// </summary>
		private Guid userId;
		/// <summary>
		/// userId 
		/// </summary>
		public virtual Guid UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		private int? dataSize;
		/// <summary>
		/// dataSize 
		/// </summary>
		public virtual int? DataSize
		{
			get { return dataSize; }
			set { dataSize = value; }
		}

		private DateTime? lastUpdatedDate;
		/// <summary>
		/// lastUpdatedDate 
		/// </summary>
		public virtual DateTime? LastUpdatedDate
		{
			get { return lastUpdatedDate; }
			set { lastUpdatedDate = value; }
		}

        #endregion

        #region 静态操作
        /// <summary>
		/// Counts the rows whose columns equal the properties of queryPropertiesNameAndValue
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// This DA is local to the call and separate from the instance's DA property; it is
			// disposed before the method returns.
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_WebPartState_User>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// Returns the rows whose columns equal the properties of queryPropertiesNameAndValue
		/// </summary>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_WebPartState_User>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// Inserts one row built from the properties of propertiesNameAndValue
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_WebPartState_User>(propertiesNameAndValue);
		}

		/// <summary>
		/// Sets the properties of changePropertiesNameAndValue on the rows matching those of targetPropertiesNameAndValue; the two may not share a property name
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			// Following the summary, a property name must not appear both in the target object and
			// in the change object.
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_WebPartState_User>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}

		/// <summary>
		/// Deletes the rows whose columns equal the properties of targetPropertiesNameAndValue
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_WebPartState_User>(targetPropertiesNameAndValue);
		}

		/// <summary>
		/// Query the number of all lines
		/// </summary>		
		/// <returns></returns>
		public static Decimal AllRowsCount()
		{
			// count(0) counts every row, as count(*) would, since the constant is never null. The
			// scalar is returned as Decimal rather than int.
			string sql = "select count(0) from [vw_aspnet_WebPartState_User];";
			using (SqlDataAccess da = new DA())
			{
				return Convert.ToDecimal(da.ExecuteScaler(sql));
			}
		}

		/// <summary>
		/// Query all the data
		/// </summary>		
		/// <returns></returns>
		public static DataTable Query()
		{
			string sql = "select * from [vw_aspnet_WebPartState_User] ;";
			using (SqlDataAccess da = new DA())
			{
				// Only Tables[0] is returned. The DataTable is held in memory, so it outlives the
				// disposed DA.
				return da.ExecuteDataSet(sql).Tables[0];
			}
		}


        #endregion

        #region 实例操作

        /// <summary>
        /// Inserts this object's values as a new row
        /// </summary>
        /// <returns></returns>
        public virtual bool Insert()
		{
			string sql =
				@"insert into [vw_aspnet_WebPartState_User] ([PathId],[UserId],[DataSize],[LastUpdatedDate])
					values (@PathId,@UserId,@DataSize,@LastUpdatedDate);";
			// Parameters follow the column list, PathId, UserId, DataSize then LastUpdatedDate,
			// and each name matches an @-placeholder. The nullable values may be null.
			int result = DA.ExecuteNonQuery(sql, DA.CreateDbParameter("PathId", PathId), DA.CreateDbParameter("UserId", UserId), DA.CreateDbParameter("DataSize", DataSize), DA.CreateDbParameter("LastUpdatedDate", LastUpdatedDate));
			// Success is anything other than -1, so a result of 0 still returns true.
			return (result == -1 ? false : true);
		}
	
		public void Dispose()
		{
			// Disposes whichever DA the property holds, including one given through the setter,
			// which the caller must then stop using.
			this.DA.Dispose();
		}
      #endregion
    }
}
