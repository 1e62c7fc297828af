/*
 * Maps rows of the aspnet_Roles table to objects and back, keyed by RoleId. The instance methods
 * Insert, Edit and Remove send the object's fields through the DA property kept on the object.
 * Reader, IsExists and the remaining static helpers open their own DA, directly or through a
 * Reader overload, and dispose it after one call. The static GetX lookups use the column-selecting
 * Reader overload and read only the first row. Write methods report failure only when the affected
 * count is -1, and Dispose releases the DA kept on the object.
 */
using System;
using System.Text;
using H.Database;
using System.Data;
using System.Data.SqlClient;

namespace H.Models
{
    /// <summary>
    /// Holds one role row's columns as settable virtual properties; set RoleId before calling
    /// Reader, Edit, Remove or IsExists, since each of them filters on it.
    /// </summary>
    public class aspnet_Roles : IDisposable
    {
		
		private SqlDataAccess _DA;
		/// <summary>
		/// When nothing has been assigned, the first get creates an instance and stores it in _DA,
		/// so every later read, Dispose included, uses that same object.
		/// </summary>
		public virtual SqlDataAccess DA
		{
			get { return _DA ?? (_DA = new DA()); }
			set { _DA = value; }
		}
		
		
        private Guid _ApplicationId;
		public virtual Guid ApplicationId
		{
			get { return _ApplicationId; }
			set { _ApplicationId = value; }
		}
        
        /// <summary>
        /// Primary key used by every keyed query here; Insert does not send it and reads nothing
        /// back, so a successful insert leaves this value as it was.
        /// </summary>
        private Guid _RoleId;
		public virtual Guid RoleId
		{
			get { return _RoleId; }
			set { _RoleId = value; }
		}
        
        private string _RoleName;
		public virtual string RoleName
		{
			get { return _RoleName; }
			set { _RoleName = value; }
		}
        
        private string _LoweredRoleName;
		public virtual string LoweredRoleName
		{
			get { return _LoweredRoleName; }
			set { _LoweredRoleName = value; }
		}
        
        private string _Description;
		public virtual string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		
        

                

        /// <summary>
        /// Cache for the application row referenced by ApplicationId; once filled it is not
        /// refreshed when ApplicationId changes, unless the setter first puts it back to null.
        /// </summary>
        aspnet_Applications _ApplicationId_MappedObject;	
		public aspnet_Applications ApplicationId_MappedObject
		{
			get 
			{
			    // On first read a new aspnet_Applications is given this ApplicationId and its
			    // Reader() is called, with the returned bool ignored, so a missing application
			    // still yields an object carrying only the id. The using block disposes that
			    // instance as soon as Reader() returns, and the same instance is then cached and
			    // returned.
			    if (_ApplicationId_MappedObject == null)
			    {
				    _ApplicationId_MappedObject = new aspnet_Applications ();
				    using (_ApplicationId_MappedObject)
				    {
					    _ApplicationId_MappedObject.ApplicationId = this.ApplicationId;
					    _ApplicationId_MappedObject.Reader();
				    }
			    }
			    return _ApplicationId_MappedObject;
			} 
			set { _ApplicationId_MappedObject = value; }
		}
				
        /// <summary>
        /// Selects only the ApplicationId column for the given role; no matching row and a DBNull
        /// value both return default(Guid), so callers cannot tell those two cases apart.
        /// </summary>
        public static Guid GetApplicationId(Guid RoleId)
        {
		    DataTable dt = Reader(RoleId,"ApplicationId");
            if (dt.Rows.Count > 0)
            {
              object retObj = dt.Rows[0]["ApplicationId"];	
		      return Convert.IsDBNull(retObj) ? default(Guid) : (Guid)retObj;
            }
            return default(Guid);
        }
        
        /// <summary>
        /// Same pattern as GetApplicationId but for RoleName; null stands for both a missing role
        /// and a DBNull value.
        /// </summary>
        public static string GetRoleName(Guid RoleId)
        {
		    DataTable dt = Reader(RoleId,"RoleName");
            if (dt.Rows.Count > 0)
            {
              object retObj = dt.Rows[0]["RoleName"];	
		      return Convert.IsDBNull(retObj) ? null : (string)retObj;
            }
            return null;
        }
        
        /// <summary>
        /// Returns LoweredRoleName exactly as stored; nothing is lowered here.
        /// </summary>
        public static string GetLoweredRoleName(Guid RoleId)
        {
		    DataTable dt = Reader(RoleId,"LoweredRoleName");
            if (dt.Rows.Count > 0)
            {
              object retObj = dt.Rows[0]["LoweredRoleName"];	
		      return Convert.IsDBNull(retObj) ? null : (string)retObj;
            }
            return null;
        }
        
        /// <summary>
        /// A DBNull Description and a missing role both come back as null.
        /// </summary>
        public static string GetDescription(Guid RoleId)
        {
		    DataTable dt = Reader(RoleId,"Description");
            if (dt.Rows.Count > 0)
            {
              object retObj = dt.Rows[0]["Description"];	
		      return Convert.IsDBNull(retObj) ? null : (string)retObj;
            }
            return null;
        }
        
                

		/// <summary>
		/// Takes two round trips: one to get the role's ApplicationId, then
		/// aspnet_Applications.Reader with that id, whose table is passed to ToModel. A missing
		/// role sends default(Guid) to the second lookup.
		/// </summary>
		public static aspnet_Applications GetApplicationId_MappedObject(Guid RoleId)
		{
		    return aspnet_Applications.Reader(GetApplicationId(RoleId)).ToModel<aspnet_Applications>();
		}
		
		/// <summary>
		/// Each ThenPropertiesNameAndValue helper opens a new DA, forwards its argument object to
		/// the matching generic method with aspnet_Roles as the type argument, and disposes the DA
		/// when the call returns.
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsCount<aspnet_Roles>(queryPropertiesNameAndValue);
		}
		
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Roles>(queryPropertiesNameAndValue);
		}
		
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_Roles>(propertiesNameAndValue);
		}
		
		
		/// <summary>
		/// The target object goes first and the change object second, passed through in that order.
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_Roles>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		
        
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
	    {
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_Roles>(targetPropertiesNameAndValue);
	    }
            
        /// <summary>
        /// count(0) counts every row because the constant is never null; the scalar is converted to
        /// decimal, not int.
        /// </summary>
        public static decimal AllRowsCount()
		{
		    string sqlStr = "select count(0) from [aspnet_Roles];";
			using (SqlDataAccess da = new DA())
			{
			    return Convert.ToDecimal(da.ExecuteScaler(sqlStr));
			}
		}
        
        /// <summary>
        /// Loads the whole table in one call and returns the first table of the result set; nothing
        /// limits the row count, unlike ApartPageQuery.
        /// </summary>
        public static DataTable Query()
        {
            string sqlStr = "select * from [aspnet_Roles] ;";
            using (SqlDataAccess da = new DA())
			{
			    return da.ExecuteDataSet(sqlStr).Tables[0];
			}
        }        
        
        /// <summary>
        /// RoleId is left out of the column list. A result of -1 gives false; any other count, zero
        /// included, gives true.
        /// </summary>
        public virtual bool Insert()
        {
            string sqlStr = @"insert into [aspnet_Roles] ([ApplicationId],[RoleName],[LoweredRoleName],[Description])
					values (@ApplicationId,@RoleName,@LoweredRoleName,@Description);";
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{
			                                this.DA.CreateDbParameter("ApplicationId", ApplicationId),
			                                this.DA.CreateDbParameter("RoleName", RoleName),
			                                this.DA.CreateDbParameter("LoweredRoleName", LoweredRoleName),
			                                this.DA.CreateDbParameter("Description", Description)});
            return (resultInt == -1 ? false : true);
        }
        
        
        /// <summary>
        /// Overwrites all four non-key columns of the row whose RoleId matches, so a null property
        /// writes null over the stored value. When no row matches, the count is 0 and the method
        /// still returns true.
        /// </summary>
        public virtual bool Edit()
        {
            string sqlStr = @"update [aspnet_Roles] set
						[ApplicationId]=@ApplicationId
						,[RoleName]=@RoleName
						,[LoweredRoleName]=@LoweredRoleName
						,[Description]=@Description
						where 1=1  and [RoleId]=@RoleId ;";
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{
                                            this.DA.CreateDbParameter("RoleId", RoleId), 
			                                this.DA.CreateDbParameter("ApplicationId", ApplicationId), 
			                                this.DA.CreateDbParameter("RoleName", RoleName), 
			                                this.DA.CreateDbParameter("LoweredRoleName", LoweredRoleName), 
			                                this.DA.CreateDbParameter("Description", Description)});
			return (resultInt == -1 ? false : true);
        }
        
      
      
		
        /// <summary>
        /// Uses the DA kept on this object, which stays with it for later calls until Dispose; the
        /// static overload below opens and disposes its own.
        /// </summary>
        public virtual bool Remove()
        {
            string sqlStr = "delete [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ;";
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{this.DA.CreateDbParameter("RoleId", RoleId)});
            return (resultInt == -1 ? false : true);         
        }
        
        public static bool Remove(Guid RoleId)
        {
            string sqlStr = "delete [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ;";
			using (SqlDataAccess da = new DA())
            {
                int resultInt = da.ExecuteNonQuery(sqlStr, new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)});
                return (resultInt == -1 ? false : true);       
            }
        }
        
        
        
        /// <summary>
        /// Queries with a fresh DA rather than the DA property. On a match the table goes to
        /// CopyToMyself and true is returned; with no match the fields are left as they were and
        /// false is returned.
        /// </summary>
        public virtual bool Reader()
        {
			string sqlStr = @"select * from [aspnet_Roles] where 1=1  and RoleId=@RoleId ;";
	        DataTable dt;
	        using (SqlDataAccess da = new DA())
	        {
	            dt = da.ExecuteDataSet(sqlStr,new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)}).Tables[0];
	        }
			if (dt.Rows.Count > 0)
			{
			    this.CopyToMyself(dt);
			    return true;
			}
			return false; 
        }
        
        
                
        /// <summary>
        /// The SQL yields the string 'true' or 'false', which Convert.ToBoolean parses; the RoleId
        /// checked is the one currently set on this object.
        /// </summary>
        public bool IsExists()
        {
            string sqlStr = "if exists (select * from [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ) select 'true' else select 'false';";
	        using (SqlDataAccess da = new DA())
	        {
            	var result = da.ExecuteScaler(sqlStr,new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)});
			    return Convert.ToBoolean(result);
	        }
        }

        /// <summary>
        /// Same existence check for a RoleId passed in, so no instance is needed.
        /// </summary>
        public static bool IsExists(Guid RoleId)
        {
            string sqlStr = "if exists (select * from [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ) select 'true' else select 'false';";
	        using (SqlDataAccess da = new DA())
	        {
            	var result = da.ExecuteScaler(sqlStr,new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)});
			    return Convert.ToBoolean(result);
	        }
        }
         
         
         
         
                     
        /// <summary>
        /// Returns all columns for one RoleId as a table, with zero rows when none matches.
        /// </summary>
        public static DataTable Reader(Guid RoleId)
        {
            string sqlStr = "select * from [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ;";
	        using (SqlDataAccess da = new DA())
	        {
                return da.ExecuteDataSet(sqlStr,new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)}).Tables[0];
	        }
        }
        
        
        /// <summary>
        /// Each name is wrapped in brackets with any ']' doubled to ']]', so ("RoleName",
        /// "Description") becomes [RoleName],[Description]. With no names the builder stays empty
        /// and * is used; a single null name becomes [] instead, because null is replaced by an
        /// empty string first.
        /// </summary>
        public static DataTable Reader(Guid RoleId, params string[] resultColumns)
        {
            StringBuilder columnNames = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                if (i == 0)
                    columnNames.AppendFormat("[{0}]", (resultColumns[i] ?? string.Empty).Replace("]", "]]"));
                else
                    columnNames.AppendFormat(",[{0}]", (resultColumns[i] ?? string.Empty).Replace("]", "]]"));
            }

	        string sqlStr = string.Format("select {0} from [aspnet_Roles] where 1=1  and [RoleId]=@RoleId ;",
                                                    string.IsNullOrEmpty(columnNames.ToString()) ? "*" : columnNames.ToString());
	        using (SqlDataAccess da = new DA())
	        {
                return da.ExecuteDataSet(sqlStr,new SqlParameter[]{da.CreateDbParameter("RoleId", RoleId)}).Tables[0];
	        }
        }
		
		
		
        /// <summary>
        /// ROW_NUMBER starts at 1, so startIndex is one-based: startIndex 11 with recodeSize 10
        /// returns rows 11 to 20. The sort direction is the enum member's name placed into ORDER
        /// BY; for a value with no name Enum.GetName gives null, which string.Format writes as
        /// empty, leaving the default ascending order.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)  //直接SQL分页方式
        {
            string sqlStr = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [RoleId] {0} )AS Row, * from aspnet_Roles
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
	       using (SqlDataAccess da = new DA())
	       {
	           return da.ExecuteDataSet(sqlStr, new SqlParameter[]{
	                                            da.CreateDbParameter("startIndex", startIndex), 
			                                    da.CreateDbParameter("recodeSize", recodeSize)}).Tables[0]; 
	       }         
        }
        
        
        
        #region IDisposable 成员

        /// <summary>
        /// Goes through the DA property, so if no DA was created yet, one is created here only to
        /// be disposed.
        /// </summary>
        public void Dispose()
        {
            this.DA.Dispose();
        }

        #endregion
    }
}
