/*
 * Reads and writes rows of the DbAppSetting table, where each row pairs a Key with a Value plus an
 * edit time, a state byte and a description. Static methods open their own DA inside a using block
 * and return DataTables or single column values, while the instance methods Insert, Edit and
 * Remove send the current property values through the shared DA property, which Dispose releases.
 * Reader() loads the row matching ID into this instance. GetValue(string) looks a setting up by
 * its key text instead of by ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

//templateEngine:csharpModel
//templateEginVersion:3.1
//2014-05-01 21:15:31
namespace H.Models
{
	public class DbAppSetting:IDisposable
	{
		/// <summary>
		/// Backing field for DA, shared by the instance methods Insert, Edit and Remove; it lives
		/// until Dispose runs.
		/// </summary>
		private H.Database.SqlDataAccess da=null;
		public virtual H.Database.SqlDataAccess DA
		{
			get
			{
					// Until a value is set, the first read creates a DA and keeps it for later reads.
					if(da==null)
						return da=new DA();
					else
						return da;
			}
			set{ da=value;}
		}
		/// <summary>
		/// Nullable backing fields mirror the table's columns, so a column that is DBNull can stay
		/// null here.
		/// </summary>
		private int? _ID;
		private string _Key;
		private string _Value;
		private DateTime? _EditTime;
		private byte? _State;
		private string _Description;
		
		public virtual int? ID
		{
			get{return _ID;}
			set{_ID=value;}
		}
		
		public virtual string Key
		{
			get{return _Key;}
			set{_Key=value;}
		}
		
		public virtual string Value
		{
			get{return _Value;}
			set{_Value=value;}
		}
		
		public virtual DateTime? EditTime
		{
			get{return _EditTime;}
			set{_EditTime=value;}
		}
		
		public virtual byte? State
		{
			get{return _State;}
			set{_State=value;}
		}
		
		public virtual string Description
		{
			get{return _Description;}
			set{_Description=value;}
		}

		/// <summary>
		/// Fixed key strings that can be passed to GetValue(string) or Reader(string), which
		/// compare them with the Key column.
		/// </summary>
		public const string KEY_DESCRIPTION = "网站描述"; 
		public const string KEY_WEBKEYWORD = "网站关键字";
		public const string KEY_CONAME = "公司名称";
		public const string KEY_COWEBSITEURL = "公司网址";
		public const string KEY_EMAIL = "EMAIL";
		public const string KEY_COPYRIGHT = "版权";
		public const string KEY_UPLOADDIRECTORY = "文件上传目录";
		public const string KEY_FILEAUTONUMBER = "文件自动编号";
		
		#region Get方法
		/// <summary>
		///  获取Key
		/// </summary>
		public static string GetKey(int ID){
			// Selects only the Key column of the row with this ID; no row and a DBNull value both
			// give null.
			DataTable tempDT=Reader(ID,new string[]{"Key"});
			if(tempDT.Rows.Count>0){
				object obj=tempDT.Rows[0]["Key"];
				return  Convert.IsDBNull(obj)?null:(string)obj;
			}else{
				return null;
			}
		}
		
		/// <summary>
		///  获取Value
		/// </summary>
		public static string GetValue(int ID){
			DataTable tempDT=Reader(ID,new string[]{"Value"});
			if(tempDT.Rows.Count>0){
				object obj=tempDT.Rows[0]["Value"];
				return  Convert.IsDBNull(obj)?null:(string)obj;
			}else{
				return null;
			}
		}
		
		/// <summary>
		///  获取EditTime
		/// </summary>
		public static DateTime? GetEditTime(int ID){
			// Same pattern as GetKey, with a nullable cast so that a DBNull column becomes null
			// instead of throwing.
			DataTable tempDT=Reader(ID,new string[]{"EditTime"});
			if(tempDT.Rows.Count>0){
				object obj=tempDT.Rows[0]["EditTime"];
				return  Convert.IsDBNull(obj)?null:(DateTime? )obj;
			}else{
				return null;
			}
		}
		
		/// <summary>
		///  获取State
		/// </summary>
		public static byte? GetState(int ID){
			DataTable tempDT=Reader(ID,new string[]{"State"});
			if(tempDT.Rows.Count>0){
				object obj=tempDT.Rows[0]["State"];
				return  Convert.IsDBNull(obj)?null:(byte? )obj;
			}else{
				return null;
			}
		}
		
		/// <summary>
		///  获取Description
		/// </summary>
		public static string GetDescription(int ID){
			DataTable tempDT=Reader(ID,new string[]{"Description"});
			if(tempDT.Rows.Count>0){
				object obj=tempDT.Rows[0]["Description"];
				return  Convert.IsDBNull(obj)?null:(string)obj;
			}else{
				return null;
			}
		}
	#endregion
	
		#region 基于属性名称与值的操作方法	
		/// <summary>
		/// 使用目标对象的属性和值作为where查询条件，获取查询结果总数
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// Each of these wrappers opens a new DA, passes DbAppSetting as the type argument so
			// the helper targets this table, and disposes the DA when the call returns.
			using (DA TempDA = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsCount<DbAppSetting>(TempDA,queryPropertiesNameAndValue);
		}
		
		/// <summary>
		/// 使用目标对象的属性和值作为where查询条件，查询
		/// </summary>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA TempDA = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsQuery<DbAppSetting>(TempDA,queryPropertiesNameAndValue);
		}
		
		/// <summary>
        /// 使用目标实体作为数据源插入
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA TempDA = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsInsert<DbAppSetting>(TempDA,propertiesNameAndValue);
		}
		
		/// <summary>
		/// 使用目标对象的属性和值作为where查询条件，并更改对应值
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue)
		{
			using (DA TempDA = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsUpdate<DbAppSetting>(TempDA, targetPropertiesNameAndValue,changePropertiesNameAndValue);
		}
			
		
		/// <summary>
		/// 使用目标对象的属性和值作为where查询条件，并删除对应值
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA TempDA = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsRemove<DbAppSetting>(TempDA,targetPropertiesNameAndValue);
		}
		#endregion
		
		#region 基础方法
		/// <summary>
        /// 基于当前表的所有行数
        /// </summary>
		public static Decimal AllRowsCount()
        {
	        	// count(0) counts every row, nulls included; the scalar is converted to Decimal
	        	// before the DA is disposed.
	        	string sql=@"select count(0) from [DbAppSetting];";
			using(H.Database.SqlDataAccess da=new DA())
			{
				return (System.Convert.ToDecimal(da.ExecuteScaler(sql)));
			}
        }

		/// <summary>
        /// 基础查询方法
        /// </summary>
        public static DataTable Query()
        {
			string sql=@"select * from [DbAppSetting] ;";
			using(H.Database.SqlDataAccess da=new DA())
			{
				return da.ExecuteDataSet(sql).Tables[0];
			}
        }
			
		/// <summary>
        /// 基础插入方法
        /// </summary>
        public virtual bool Insert()
        {
			// ID is not in the column list, so the database supplies it and this instance's ID is
			// left unchanged.
			string sql=@"insert into [DbAppSetting] ([Key],[Value],[EditTime],[State],[Description])
					values (@Key,@Value,@EditTime,@State,@Description);";
                
   			int EffectCount=DA.ExecuteNonQuery(sql,new SqlParameter[]{
    															DA.CreateDbParameter("Key",Key),
    															DA.CreateDbParameter("Value",Value),
    															DA.CreateDbParameter("EditTime",EditTime),
    															DA.CreateDbParameter("State",State),
    															DA.CreateDbParameter("Description",Description)});
   			// Only an affected count of -1 gives false, so a count of 0 still returns true.
   			return EffectCount==-1?false:true;
		}
		
		/// <summary>
        /// 基础更新方法
        /// </summary>
        public virtual bool Edit()
        { 
			// Every column is set from the current properties, not just changed ones, so read the
			// row first if only some fields should change.
			string sql=@"update [DbAppSetting] set
						[Key]=@Key
						,[Value]=@Value
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						where 1=1  and [ID]=@ID ;";
			
   			int EffectCount=DA.ExecuteNonQuery(sql,new SqlParameter[]{
    															DA.CreateDbParameter("ID",ID),
    															DA.CreateDbParameter("Key",Key),
    															DA.CreateDbParameter("Value",Value),
    															DA.CreateDbParameter("EditTime",EditTime),
    															DA.CreateDbParameter("State",State),
    															DA.CreateDbParameter("Description",Description)});
   			return EffectCount==-1?false:true;
		}
		
		/// <summary>
        /// 基础删除方法
        /// </summary>
        public virtual bool Remove()
        {
			// Instance version keys on this object's ID and uses the shared DA, unlike the static
			// Remove(int) below, which opens and disposes its own DA.
			string sql=@"delete [DbAppSetting] where 1=1  and [ID]=@ID ;";
				
   			int EffectCount=DA.ExecuteNonQuery(sql,new SqlParameter[]{
    															DA.CreateDbParameter("ID",ID)});
   			return EffectCount==-1?false:true;
		}	

		/// <summary>
        /// 基础删除方法
        /// </summary>
        public static bool Remove(int ID)
        {
			string sql=@"delete [DbAppSetting] where 1=1  and [ID]=@ID ;";
			using(H.Database.SqlDataAccess da=new DA())
			{	
	   			int EffectCount=da.ExecuteNonQuery(sql,new SqlParameter[]{
	    															da.CreateDbParameter("ID",ID)});
	   			return EffectCount==-1?false:true;
			}
		}	

		/// <summary>
        /// 基础查询方法（使用Sql结果集填充实例自身）
        /// </summary>
        public virtual bool Reader()
        { 
			// With no ID there is nothing to look up: the fields are copied from a fresh entity
			// and false is returned without a query.
			if(!ID.HasValue){
				DbAppSetting tempEntity=new DbAppSetting();
				ModelConvert.CopyToMyself<DbAppSetting>(this,tempEntity);
				return false;
			}
			string sql=@"select * from [DbAppSetting] where 1=1  and ID=@ID ;" ;
			DataTable dt;
			using(H.Database.SqlDataAccess da=new DA())
			{	
				dt=da.ExecuteDataSet(sql,new SqlParameter[]{
				 da.CreateDbParameter("ID",ID)}).Tables[0];
			} 
			if(dt.Rows.Count>0){
				// Fills this instance from the first row of the result; true means a row with this
				// ID was found.
				ModelConvert.CopyToMyself<DbAppSetting>(this,dt);
				return true;
			}
			else
				return false;
        }
        	
		/// <summary>
        /// 是否存在条件对应的数据
        /// </summary>
        public bool IsExists()
        {
			// The SQL returns the text 'true' or 'false', which Convert.ToBoolean turns into the
			// bool result.
			string sql=@"if exists (select * from [DbAppSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
				
			using(H.Database.SqlDataAccess da=new DA())
			{
				return (System.Convert.ToBoolean(da.ExecuteScaler(sql,new SqlParameter[]{
				da.CreateDbParameter("ID",ID)})));
			}
		}

		/// <summary>
        /// 是否存在条件对应的数据
        /// </summary>
        public static bool IsExists(int ID)
        {
			string sql=@"if exists (select * from [DbAppSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
				
			using(H.Database.SqlDataAccess da=new DA())
			{
				return (System.Convert.ToBoolean(da.ExecuteScaler(sql,new SqlParameter[]{
				da.CreateDbParameter("ID",ID)})));
			}
		}
		/// <summary>
        /// 基础查询方法
        /// </summary>
        public static DataTable Reader(int ID)
        {
			// Returns every column of the matching row, or an empty table when the ID does not
			// exist.
			string sql=@"select * from [DbAppSetting] where 1=1  and [ID]=@ID ;";
			using(H.Database.SqlDataAccess da=new DA())
			{	
				return da.ExecuteDataSet(sql,new SqlParameter[]{
				 da.CreateDbParameter("ID",ID)}).Tables[0];
			}
		}	

		/// <summary>
        /// 基础查询方法（可设置输出列）
        /// </summary>
        public static DataTable Reader(int ID,params string[] resultColumns)
        {
			// Builds a bracketed column list, doubling any "]" so that the name stays inside its
			// brackets; for example {"Key","Va]l"} becomes "[Key],[Va]]l]", and a null entry
			// becomes "[]".
			string ColumnsTemp=string.Empty;
			for(int i=0;i<resultColumns.Length;i++){
				if(i==0)
					ColumnsTemp=ColumnsTemp+string.Format("[{0}]",(resultColumns[i]??string.Empty).Replace("]","]]"));
				else
					ColumnsTemp=ColumnsTemp+string.Format(",[{0}]",(resultColumns[i]??string.Empty).Replace("]","]]"));
			}

			// An empty resultColumns array leaves ColumnsTemp empty, so the query falls back to
			// "*".
			string sql=string.Format(@"select {0} from [DbAppSetting] where 1=1  and [ID]=@ID ;",string.IsNullOrEmpty(ColumnsTemp)?"*":ColumnsTemp );
			using(H.Database.SqlDataAccess da=new DA())
			{	
				return da.ExecuteDataSet(sql,new SqlParameter[]{
				da.CreateDbParameter("ID",ID)}).Tables[0];
			}
		}

		
		/// <summary>
        /// 基础分页查询方法
        /// </summary>
		/// <param name="recodeSize">显示的行数</param>
		/// <param name="startIndex">分页时的该页的起始值</param>
		public static System.Data.DataTable ApartPageQuery(int startIndex,int recodeSize,H.Database.SortOrder sort)
		{
			// ROW_NUMBER starts at 1, so startIndex is 1-based: startIndex 11 with recodeSize 10
			// returns rows 11 to 20. The enum member's name is placed into the ORDER BY as the
			// sort direction.
			string sql=string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from DbAppSetting
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;",System.Enum.GetName(typeof(H.Database.SortOrder),sort));
	        using(H.Database.SqlDataAccess da=new DA())
	        {
		        return da.ExecuteDataSet(sql,new SqlParameter[]{
		        da.CreateDbParameter("startIndex",startIndex),
		        da.CreateDbParameter("recodeSize",recodeSize)}).Tables[0];
	        }
		}
		#endregion			
		#region IDisposable Support
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Uses the property rather than the field, so a DA is created by the getter first if
            // none was set.
            DA.Dispose();
        }

		#endregion
		
		#region 附加方法
		
		
		 /// <summary>
        /// 基础查询方法
        /// </summary>
        public static DataTable Reader(string key)
        {
			// Matches the key column against the parameter and returns all columns of every
			// matching row.
			string sql=@"select * from [DbAppSetting] where 1=1  and [key]=@key ;";
			using(var da=new DA())
			{	
				return da.ExecuteDataSet(sql,new SqlParameter[]{
				 da.CreateDbParameter("key",key)}).Tables[0];
			}
        }

       
        /// <summary>
        /// 获取键值
        /// </summary>
        public static string GetValue(string key)
        {
            // Turns the rows found by key into a model; when the result is null, null is returned
            // instead of a Value.
            var ts = DbAppSetting.Reader(key).ToModel<DbAppSetting>();
            return ts != null ? ts.Value : null;
        }
        
        #endregion
	}
}
