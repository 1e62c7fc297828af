/*
 * Maps rows of the aspnet_SchemaVersions table to objects and back, where a row is identified by
 * the pair CompatibleSchemaVersion and Feature and the only other column is IsCurrentVersion.
 * Insert, Edit and Remove on an instance go through the DA property kept on the object. Reader,
 * IsExists and the static helpers open their own DA, directly or through a Reader overload, and
 * dispose it after one call. Every keyed query filters on both key columns, so both must be set,
 * or passed, before calling. Write methods treat only a -1 count as failure.
 */
using System;
using System.Text;
using H.Database;
using System.Data;
using System.Data.SqlClient;

namespace H.Models
{
    /// <summary>
    /// Set both CompatibleSchemaVersion and Feature before calling Reader, Edit, Remove or
    /// IsExists; a row matches only when both equal the stored values.
    /// </summary>
    public class aspnet_SchemaVersions : IDisposable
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
		
		
        /// <summary>
        /// One half of the row key; every WHERE clause below pairs it with CompatibleSchemaVersion.
        /// </summary>
        private string _Feature;
		public virtual string Feature
		{
			get { return _Feature; }
			set { _Feature = value; }
		}
        
        private string _CompatibleSchemaVersion;
		public virtual string CompatibleSchemaVersion
		{
			get { return _CompatibleSchemaVersion; }
			set { _CompatibleSchemaVersion = value; }
		}
        
        /// <summary>
        /// Nullable, matching GetIsCurrentVersion, which returns null both for a missing row and
        /// for a DBNull value.
        /// </summary>
        private bool? _IsCurrentVersion;
		public virtual bool? IsCurrentVersion
		{
			get { return _IsCurrentVersion; }
			set { _IsCurrentVersion = value; }
		}

		
        

                
        /// <summary>
        /// CompatibleSchemaVersion comes first and Feature second, as in every static overload
        /// here. Only the first row is read; no row and DBNull both give null, so null does not
        /// prove the row is absent.
        /// </summary>
        public static bool? GetIsCurrentVersion(string CompatibleSchemaVersion,string Feature)
        {
		    DataTable dt = Reader(CompatibleSchemaVersion,Feature,"IsCurrentVersion");
            if (dt.Rows.Count > 0)
            {
              object retObj = dt.Rows[0]["IsCurrentVersion"];	
		      return Convert.IsDBNull(retObj) ? null : (bool?)retObj;
            }
            return null;
        }
        
        
        
        
        
                  
		
		/// <summary>
		/// Each ThenPropertiesNameAndValue helper opens a new DA, hands its argument object to the
		/// matching generic method with aspnet_SchemaVersions as the type argument, and disposes
		/// the DA afterwards.
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsCount<aspnet_SchemaVersions>(queryPropertiesNameAndValue);
		}
		
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_SchemaVersions>(queryPropertiesNameAndValue);
		}
		
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_SchemaVersions>(propertiesNameAndValue);
		}
		
		
		/// <summary>
		/// The target object comes first and the change object second, passed through in that
		/// order.
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue)
		{
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_SchemaVersions>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		
        
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
	    {
			using (DA lda = new DA())
			return lda.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_SchemaVersions>(targetPropertiesNameAndValue);
	    }
            
        /// <summary>
        /// count(0) counts all rows; the scalar is returned as decimal.
        /// </summary>
        public static decimal AllRowsCount()
		{
		    string sqlStr = "select count(0) from [aspnet_SchemaVersions];";
			using (SqlDataAccess da = new DA())
			{
			    return Convert.ToDecimal(da.ExecuteScaler(sqlStr));
			}
		}
        
        /// <summary>
        /// Reads the entire table with no filter or limit and returns the first DataTable of the
        /// result set.
        /// </summary>
        public static DataTable Query()
        {
            string sqlStr = "select * from [aspnet_SchemaVersions] ;";
            using (SqlDataAccess da = new DA())
			{
			    return da.ExecuteDataSet(sqlStr).Tables[0];
			}
        }        
        
        /// <summary>
        /// Both key columns and IsCurrentVersion are sent. The result is
        /// false only when the reported count is -1, so zero affected rows still gives true.
        /// </summary>
        public virtual bool Insert()
        {
            string sqlStr = @"insert into [aspnet_SchemaVersions] ([CompatibleSchemaVersion],[Feature],[IsCurrentVersion])
					values (@CompatibleSchemaVersion,@Feature,@IsCurrentVersion);";
            // Parameters are bound by name, so their order in the array need not follow the column
            // list.
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{
                                            this.DA.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                this.DA.CreateDbParameter("Feature", Feature), 
			                                this.DA.CreateDbParameter("IsCurrentVersion", IsCurrentVersion)});
            return (resultInt == -1 ? false : true);
        }
        
        
        /// <summary>
        /// Only IsCurrentVersion is written; the two key columns appear only in the WHERE clause,
        /// so changing Feature or CompatibleSchemaVersion on the object retargets the update
        /// instead of renaming the row. No match gives a count of 0, which still returns true.
        /// </summary>
        public virtual bool Edit()
        {
            string sqlStr = @"update [aspnet_SchemaVersions] set
						[IsCurrentVersion]=@IsCurrentVersion
						where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ;";
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{
                                            this.DA.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                this.DA.CreateDbParameter("Feature", Feature), 
			                                this.DA.CreateDbParameter("IsCurrentVersion", IsCurrentVersion)});
			return (resultInt == -1 ? false : true);
        }
        
      
      
		
        /// <summary>
        /// Deletes through the DA kept on this object; the static overload below opens its own DA
        /// and disposes it.
        /// </summary>
        public virtual bool Remove()
        {
            string sqlStr = "delete [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ;";
            int resultInt = this.DA.ExecuteNonQuery(sqlStr,new SqlParameter[]{
                                            this.DA.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                this.DA.CreateDbParameter("Feature", Feature)});
            return (resultInt == -1 ? false : true);         
        }
        
        /// <summary>
        /// Deletes by a key pair passed in, so no instance or field values are involved.
        /// </summary>
        public static bool Remove(string CompatibleSchemaVersion,string Feature)
        {
            string sqlStr = "delete [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ;";
			using (SqlDataAccess da = new DA())
            {
                int resultInt = da.ExecuteNonQuery(sqlStr, new SqlParameter[]{
                                                                    da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                                        da.CreateDbParameter("Feature", Feature)});
                return (resultInt == -1 ? false : true);       
            }
        }
        
        
        
        /// <summary>
        /// Runs on a new DA, not the DA property. When a row matches, the table is passed to
        /// CopyToMyself and true is returned; otherwise nothing is changed and false is returned.
        /// </summary>
        public virtual bool Reader()
        {
			string sqlStr = @"select * from [aspnet_SchemaVersions] where 1=1  and CompatibleSchemaVersion=@CompatibleSchemaVersion  and Feature=@Feature ;";
	        DataTable dt;
	        using (SqlDataAccess da = new DA())
	        {
	            dt = da.ExecuteDataSet(sqlStr,new SqlParameter[]{
                                    da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                        da.CreateDbParameter("Feature", Feature)}).Tables[0];
	        }
			if (dt.Rows.Count > 0)
			{
			    this.CopyToMyself(dt);
			    return true;
			}
			return false; 
        }
        
        
                
        /// <summary>
        /// The SQL returns the text 'true' or 'false', which Convert.ToBoolean turns into the
        /// result, using the key pair currently set on this object.
        /// </summary>
        public bool IsExists()
        {
            string sqlStr = "if exists (select * from [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ) select 'true' else select 'false';";
	        using (SqlDataAccess da = new DA())
	        {
            	var result = da.ExecuteScaler(sqlStr,new SqlParameter[]{
                                                da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                    da.CreateDbParameter("Feature", Feature)});
			    return Convert.ToBoolean(result);
	        }
        }

        /// <summary>
        /// Same existence check for a key pair passed in rather than read from fields.
        /// </summary>
        public static bool IsExists(string CompatibleSchemaVersion,string Feature)
        {
            string sqlStr = "if exists (select * from [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ) select 'true' else select 'false';";
	        using (SqlDataAccess da = new DA())
	        {
            	var result = da.ExecuteScaler(sqlStr,new SqlParameter[]{
                                                da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                                    da.CreateDbParameter("Feature", Feature)});
			    return Convert.ToBoolean(result);
	        }
        }
         
         
         
         
                     
        /// <summary>
        /// All columns for one key pair; the table has zero rows when nothing matches.
        /// </summary>
        public static DataTable Reader(string CompatibleSchemaVersion,string Feature)
        {
            string sqlStr = "select * from [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ;";
	        using (SqlDataAccess da = new DA())
	        {
                return da.ExecuteDataSet(sqlStr,new SqlParameter[]{
                                            da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion),  
			                                da.CreateDbParameter("Feature", Feature)}).Tables[0];
	        }
        }
        
        
        /// <summary>
        /// Bracket-quotes each requested column, doubling any ']' inside, so "IsCurrentVersion"
        /// becomes [IsCurrentVersion]. No names at all falls back to *, while a single null name
        /// turns into [] because it is replaced by an empty string before formatting.
        /// </summary>
        public static DataTable Reader(string CompatibleSchemaVersion,string Feature, params string[] resultColumns)
        {
            StringBuilder columnNames = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                if (i == 0)
                    columnNames.AppendFormat("[{0}]", (resultColumns[i] ?? string.Empty).Replace("]", "]]"));
                else
                    columnNames.AppendFormat(",[{0}]", (resultColumns[i] ?? string.Empty).Replace("]", "]]"));
            }

	        string sqlStr = string.Format("select {0} from [aspnet_SchemaVersions] where 1=1  and [CompatibleSchemaVersion]=@CompatibleSchemaVersion  and [Feature]=@Feature ;",
                                                    string.IsNullOrEmpty(columnNames.ToString()) ? "*" : columnNames.ToString());
	        using (SqlDataAccess da = new DA())
	        {
                return da.ExecuteDataSet(sqlStr,new SqlParameter[]{
                                        da.CreateDbParameter("CompatibleSchemaVersion", CompatibleSchemaVersion), 
			                            da.CreateDbParameter("Feature", Feature)}).Tables[0];
	        }
        }
		
		
		
        /// <summary>
        /// Orders by CompatibleSchemaVersion and then Feature, both in the direction named by sort,
        /// since {0} fills both places. Rows are numbered from 1, so startIndex 1 and recodeSize 5
        /// return rows 1 to 5, while startIndex 0 with the same size asks for rows 0 to 4 and gets
        /// only four.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)  //直接SQL分页方式
        {
            string sqlStr = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [CompatibleSchemaVersion] {0},  [Feature] {0} )AS Row, * from aspnet_SchemaVersions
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
        /// Reads DA through its property, so a DA is created on the spot if none exists yet, then
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            this.DA.Dispose();
        }

        #endregion
    }
}
