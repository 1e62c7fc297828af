using System;
using H.Database;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

namespace H.Models {
    /// <summary>Record for one row of vw_aspnet_Profiles.</summary>
    public class vw_aspnet_Profiles : IDisposable
    {
        #region property

        private H.Database.SqlDataAccess da;
        /// <summary>Gets the SqlDataAccess object (DA), creating it on first use</summary>
        public virtual H.Database.SqlDataAccess DA
        {
            // Created on first read and kept, so Insert and Dispose on one instance share the same
            // object. The static methods never use it; each opens and disposes its own.
            get { return da == null ? da = new DA() : da; }
            set { da = value; }
        }


        private System.Guid _UserId;
        /// <summary>userId</summary>
        public virtual System.Guid UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private System.DateTime? _LastUpdatedDate;
        /// <summary>LastUpdatedDate</summary>
        public virtual System.DateTime? LastUpdatedDate
        {
            get { return _LastUpdatedDate; }
            set { _LastUpdatedDate = value; }
        }
        private System.Int32? _DataSize;
        /// <summary>DataSize</summary>
        public virtual System.Int32? DataSize
        {
            get { return _DataSize; }
            set { _DataSize = value; }
        }

        #endregion


        #region static method
        /// <summary>ThenPropertiesNameAndValueIsCount,return int value
    			/// <para>Result is : select count(0) from [TableName] where prop1=value1 and prop2=value2 ...  and propN=valueN</para></summary>
    			/// <param name="queryPropertiesNameAndValue">An object such as new { UserId = id }; each of its properties adds [Name]=@Name to the where clause, joined with and.</param>
    			public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue){
    				 // Each static call opens and disposes its own instance, so nothing is held
    				 // between calls.
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_Profiles>(queryPropertiesNameAndValue );
    				}
    		
    			/// <summary>ThenPropertiesNameAndValueIsQuery,return DataTable 
    			/// <para>Result is : select * from [TableName] where prop1=value1 and prop2=value2 ...  and propN=valueN</para></summary>
    			/// <param name="queryPropertiesNameAndValue">An object such as new { UserId = id }; each of its properties adds [Name]=@Name to the where clause, joined with and.</param>
    			public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_Profiles>(queryPropertiesNameAndValue);
    				}
    		
    			/// <summary>propertiesNameAndValue,return boolean 
    			/// <para>Result is : insert into [TableName] (prop1,prop2,... ,propN) values (value1,value2,...,valueN)  </para>
    			/// </summary>
    			/// <param name="propertiesNameAndValue">An object such as new { UserId = id, DataSize = 0 }; each of its properties gives one column and its value.</param>
    			public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_Profiles>(propertiesNameAndValue);
    				}
    		
    			/// <summary>propertiesNameAndValue,return boolean 
    			/// <para> Result is : update [TableName] set prop1=value1,prop2=value2,...,propN=valueN where the target properties match; the set list comes from the change properties</para>
    			/// </summary>
    			/// <param name="targetPropertiesNameAndValue">An object whose properties pick the rows, each as [Name]=@Name joined with and.</param>
    			///<param name="changePropertiesNameAndValue">An object whose properties give the new values; no name may appear in both objects.</param>
    			public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_Profiles>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
    				}
    		
    			/// <summary>targetPropertiesNameAndValue,return boolean 
    			/// <para> Result is : delete [TableName] where prop1=value1 and prop2=value2 ...  and propN=valueN</para>
    			/// </summary>
    			/// <param name="targetPropertiesNameAndValue">An object whose properties pick the rows to delete; one with no properties, such as new { }, deletes every row.</param>
    			public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_Profiles>(targetPropertiesNameAndValue);
    				}
    		
    			#region Redefine for ConventionMethod

    			#endregion

   			
    			/// <summary>Query result set row's Count</summary>
    			public static decimal AllRowsCount()
    			{
				using (var da = new DA())
				{
					// count(0) counts every row, and the scalar is widened to decimal, e.g. 42
					// becomes 42m.
					return Convert.ToDecimal(da.ExecuteScaler("select count(0) from [vw_aspnet_Profiles];"));
				}
			}


			/// <summary>Select all data in table (select * from [vw_aspnet_Profiles])</summary>
			public static DataTable Query()
			{
				var sql = "select * from [vw_aspnet_Profiles] ;";
				using (var da = new DA())
				{
					// The whole view comes back in the first result set, with no paging, so the
					// size follows the row count.
					return da.ExecuteDataSet(sql).Tables[0];
				}
			}

    		 #endregion

    		#region member method

    		/// <summary>Execute data insert as use this model's instance (DA insert vw_aspnet_Profiles)</summary>
    		public virtual bool Insert()
    		{
    			// Column names and parameter names must stay paired. Nullable properties are
    			// passed as they stand.
    			var sql = @"insert into [vw_aspnet_Profiles] ([UserId],[LastUpdatedDate],[DataSize])
					values (@UserId,@LastUpdatedDate,@DataSize);";
    			var result = DA.ExecuteNonQuery(sql,
    				DA.CreateDbParameter("UserId", this.UserId)
					,DA.CreateDbParameter("LastUpdatedDate", this.LastUpdatedDate)
					,DA.CreateDbParameter("DataSize", this.DataSize)
    			);
    			// Only -1 is treated as failure. Any other count, including 0, returns true.
    			return result != -1;
    		}


    		#endregion




    		#region IDispose

       
    		/// <summary>Dispose the object's handle (Database connection)</summary>
    		public void Dispose()
    		{
			// Disposes whatever DA holds, including one assigned through the setter. Reading the
			// property creates one here if none exists yet.
			DA.Dispose();
		}

    		#endregion
     }
}
