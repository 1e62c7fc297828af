using System;
using H.Database;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;

namespace H.Models {
    /// <summary>Model of the RouteSetting table, one row per route setting</summary>
    public class RouteSetting : IDisposable
    {
        #region property

        private H.Database.SqlDataAccess da;
        /// <summary>Create or Get a SqlDataAccess object (DA)</summary>
        public virtual H.Database.SqlDataAccess DA
        {
            // Created on first read and then reused by Insert, Edit, Remove and Dispose on this
            // instance. The static methods never touch it; each opens its own in a using block.
            get { return da == null ? da = new DA() : da; }
            set { da = value; }
        }


        /// <summary>
        /// Nullable because a new model has no ID until one is read back. Reader() returns false
        /// while it is null.
        /// </summary>
        private System.Int32? _ID;
        /// <summary>ID</summary>
        public virtual System.Int32? ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private System.String _Name;
        /// <summary>名称</summary>
        public virtual System.String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private System.String _Url;
        /// <summary>Url，{controller}/{action}/{id} </summary>
        public virtual System.String Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        private System.String _Defaults;
        /// <summary>控制器和动作的默认名称，多个用逗号分开。如：controller=Home,action=Index </summary>
        public virtual System.String Defaults
        {
            get { return _Defaults; }
            set { _Defaults = value; }
        }
        private System.String _Constraints;
        /// <summary>路径约束，就是Url中的对象类型。如：controller=a|b,action=a|b </summary>
        public virtual System.String Constraints
        {
            get { return _Constraints; }
            set { _Constraints = value; }
        }
        private System.String _Namespaces;
        /// <summary>命名空间。多个空间，逗号分开。如： H.CoWebSite.Controllers,H.CoWebSite.ss </summary>
        public virtual System.String Namespaces
        {
            get { return _Namespaces; }
            set { _Namespaces = value; }
        }
        private System.Int32? _Sequence;
        /// <summary>静态路由的顺序号</summary>
        public virtual System.Int32? Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }
        private System.Boolean? _Enable;
        /// <summary>是否可用</summary>
        public virtual System.Boolean? Enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }
        private System.DateTime? _EditTime;
        /// <summary>编辑时间</summary>
        public virtual System.DateTime? EditTime
        {
            get { return _EditTime; }
            set { _EditTime = value; }
        }
        private System.Byte? _State;
        /// <summary>状态</summary>
        public virtual System.Byte? State
        {
            get { return _State; }
            set { _State = value; }
        }
        private System.String _Description;
        /// <summary>说明</summary>
        public virtual System.String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        #endregion


        #region static method

		/// <summary>Select the rows whose Enable equals enable</summary>
		public static System.Data.DataTable Query( System.Boolean enable){
			// Rows whose Enable is NULL match neither true nor false, so neither call returns
			// them.
			var sql="select * from RouteSetting where Enable=@Enable ;" ;
			using (var da=new DA()) return da.ExecuteDataSet( sql, da.CreateDbParameter("enable",enable )).Tables[0];
			}
		
		/// <summary>Read the row with the lowest ID as a model</summary>
		public static RouteSetting GetFirstRouteSetting( ){
			var sql="select top 1 * from RouteSetting order by id ;" ;
			using (var da=new DA()) return da.ExecuteDataSet( sql).Tables[0].ToModel<RouteSetting>( );
			}
		
		/// <summary>是否应用: set Enable of the row with this id</summary>
		public static bool ChangEnable(int id,System.Boolean enable){
			  // EditTime is stamped with the server clock (getdate()), unlike Edit, which writes
			  // the instance's own EditTime. '1=1 and' is an always-true prefix.
			  var sql="update [RouteSetting] set		 \r\n						[Enable]=@enable\r\n						,[EditTime]=getdate()\r\n						where 1=1  and [ID]=@ID ;" ;
    			 int result;using (var da=new DA()) result= da.ExecuteNonQuery(sql, da.CreateDbParameter("ID",id ),da.CreateDbParameter("enable",enable ) );
						// An ID that matches no row still returns true. Only -1 counts as failure.
						return result != -1;
			}

    			/// <summary>Get Name by ID (null when no row or DBNull)</summary>
    			public static System.String GetName(int ID)
    			{
    				// Only the one column is fetched. Null comes back both for a missing row and
    				// for a NULL value, so callers cannot tell these apart.
    				var dt = Reader(ID, "Name");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Name"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Url by ID (null when no row or DBNull)</summary>
    			public static System.String GetUrl(int ID)
    			{
    				var dt = Reader(ID, "Url");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Url"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Defaults by ID (null when no row or DBNull)</summary>
    			public static System.String GetDefaults(int ID)
    			{
    				var dt = Reader(ID, "Defaults");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Defaults"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Constraints by ID (null when no row or DBNull)</summary>
    			public static System.String GetConstraints(int ID)
    			{
    				var dt = Reader(ID, "Constraints");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Constraints"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Namespaces by ID (null when no row or DBNull)</summary>
    			public static System.String GetNamespaces(int ID)
    			{
    				var dt = Reader(ID, "Namespaces");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Namespaces"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Sequence by ID (null when no row or DBNull)</summary>
    			public static System.Int32? GetSequence(int ID)
    			{
    				var dt = Reader(ID, "Sequence");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Sequence"];
    					// Unboxing to int? succeeds only if the column comes back as int. Any
    					// other numeric type throws InvalidCastException.
    					return !Convert.IsDBNull(value) ? (System.Int32?)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Enable by ID (null when no row or DBNull)</summary>
    			public static System.Boolean? GetEnable(int ID)
    			{
    				var dt = Reader(ID, "Enable");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Enable"];
    					return !Convert.IsDBNull(value) ? (System.Boolean?)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get EditTime by ID (null when no row or DBNull)</summary>
    			public static System.DateTime? GetEditTime(int ID)
    			{
    				var dt = Reader(ID, "EditTime");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["EditTime"];
    					return !Convert.IsDBNull(value) ? (System.DateTime?)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get State by ID (null when no row or DBNull)</summary>
    			public static System.Byte? GetState(int ID)
    			{
    				var dt = Reader(ID, "State");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["State"];
    					// Unboxing to byte? requires the column to be read as byte (tinyint); a
    					// wider type throws InvalidCastException.
    					return !Convert.IsDBNull(value) ? (System.Byte?)value : null;
    				}
    				return null;
    			}

    			/// <summary>Get Description by ID (null when no row or DBNull)</summary>
    			public static System.String GetDescription(int ID)
    			{
    				var dt = Reader(ID, "Description");
    				if (dt.Rows.Count > 0)
    				{
    					var value = dt.Rows[0]["Description"];
    					return !Convert.IsDBNull(value) ? (System.String)value : null;
    				}
    				return null;
    			}

    			/// <summary>ThenPropertiesNameAndValueIsCount,return int value
    			/// <para>Result is : select count(0) from [TableName] where prop1=value1 and prop2=value2 ...  and propN=valueN</para></summary>
    			/// <param name="queryPropertiesNameAndValue">public class A{ public string PropertyName = "xx" ; public object[] Value = {"Zhangsan",18};  }	<para></para>All of the value need match condition,the  Properties[0]=Value[0] and Properties[1]=Value[1] ... </param>
    			public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<RouteSetting>(queryPropertiesNameAndValue );
    				}
    		
    			/// <summary>ThenPropertiesNameAndValueIsQuery,return DataTable 
    			/// <para>Result is : select * from [TableName] where prop1=value1 and prop2=value2 ...  and propN=valueN</para></summary>
    			/// <param name="queryPropertiesNameAndValue">public class A{ public string PropertyName = "xx" ; public object[] Value = {"Zhangsan",18};  }	<para></para>All of the value need match condition,the  Properties[0]=Value[0] and Properties[1]=Value[1] ... </param>
    			public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<RouteSetting>(queryPropertiesNameAndValue);
    				}
    		
    			/// <summary>propertiesNameAndValue,return boolean 
    			/// <para>Result is : insert into [TableName] (prop1,prop2,... ,propN) values (value1,value2,...,valueN)  </para>
    			/// </summary>
    			/// <param name="propertiesNameAndValue">public class A{ public string PropertyName = "xx" ; public object[] Value = {"Zhangsan",18};  }	<para></para>All of the value are insert,the target table's column is Properties[0]=Value[0] and Properties[1]=Value[1] ... </param>
    			public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<RouteSetting>(propertiesNameAndValue);
    				}
    		
    			/// <summary>propertiesNameAndValue,return boolean 
    			/// <para> Result is : update [TableName] set prop1=value1,prop2=value2,...,propN=valueN where targetPropertiesNameAndValue and change propertyNameAndValue</para>
    			/// </summary>
    			/// <param name="targetPropertiesNameAndValue">public class A{ public string PropertyName = "xx" ; public object[] Value = {"Zhangsan",18};  }	<para></para>All of the value are target condition,the where Properties[0]=Value[0] and Properties[1]=Value[1] ... </param>
    			///<param name="changePropertiesNameAndValue">also use the class A for value set to other</param>
    			public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<RouteSetting>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
    				}
    		
    			/// <summary>targetPropertiesNameAndValue,return boolean 
    			/// <para> Result is : update [TableName] set prop1=value1,prop2=value2,...,propN=valueN<br/>  where targetPropertiesNameAndValue|all is remove the conditional rows </para>
    			/// </summary>
    			/// <param name="targetPropertiesNameAndValue">if is all ,the will be remove all of rows , else is rows by query row</param>
    			public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue){
    				 using (var da=new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<RouteSetting>(targetPropertiesNameAndValue);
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
					return Convert.ToDecimal(da.ExecuteScaler("select count(0) from [RouteSetting];"));
				}
			}


			/// <summary>Select all data in table (select * from [RouteSetting])</summary>
			public static DataTable Query()
			{
				var sql = "select * from [RouteSetting] ;";
				using (var da = new DA())
				{
					// The whole table comes back in the first result set, with no paging.
					return da.ExecuteDataSet(sql).Tables[0];
				}
			}

    		 #endregion

    		#region member method

    		/// <summary>Execute data insert as use this model's instance (DA insert RouteSetting)</summary>
    		public virtual bool Insert()
    		{
    			// ID is not in the column list, so any ID set on the instance is ignored by the
    			// insert. Columns and parameters must stay paired by name.
    			var sql = @"insert into [RouteSetting] ([Name],[Url],[Defaults],[Constraints],[Namespaces],[Sequence],[Enable],[EditTime],[State],[Description])
					values (@Name,@Url,@Defaults,@Constraints,@Namespaces,@Sequence,@Enable,@EditTime,@State,@Description);";
    			var result = DA.ExecuteNonQuery(sql,
    				DA.CreateDbParameter("Name", this.Name)
					,DA.CreateDbParameter("Url", this.Url)
					,DA.CreateDbParameter("Defaults", this.Defaults)
					,DA.CreateDbParameter("Constraints", this.Constraints)
					,DA.CreateDbParameter("Namespaces", this.Namespaces)
					,DA.CreateDbParameter("Sequence", this.Sequence)
					,DA.CreateDbParameter("Enable", this.Enable)
					,DA.CreateDbParameter("EditTime", this.EditTime)
					,DA.CreateDbParameter("State", this.State)
					,DA.CreateDbParameter("Description", this.Description)
    			);
    			// Only -1 is treated as failure. Any other count, including 0, returns true.
    			return result != -1;
    		}

    		/// <summary>Execute data update as use this model's instance (DA update RouteSetting)</summary>
    		public virtual bool Edit()
    		{
    			// Every column is written from the instance, so a partly filled model overwrites
    			// the other columns with whatever it holds. Load the row with Reader() first when
    			// changing a single field.
    			var sql=@"update [RouteSetting] set
						[Name]=@Name
						,[Url]=@Url
						,[Defaults]=@Defaults
						,[Constraints]=@Constraints
						,[Namespaces]=@Namespaces
						,[Sequence]=@Sequence
						,[Enable]=@Enable
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						where 1=1  and [ID]=@ID ;";
    			var result=DA.ExecuteNonQuery(sql,
    				DA.CreateDbParameter("ID", this.ID)
					,DA.CreateDbParameter("Name", this.Name)
					,DA.CreateDbParameter("Url", this.Url)
					,DA.CreateDbParameter("Defaults", this.Defaults)
					,DA.CreateDbParameter("Constraints", this.Constraints)
					,DA.CreateDbParameter("Namespaces", this.Namespaces)
					,DA.CreateDbParameter("Sequence", this.Sequence)
					,DA.CreateDbParameter("Enable", this.Enable)
					,DA.CreateDbParameter("EditTime", this.EditTime)
					,DA.CreateDbParameter("State", this.State)
					,DA.CreateDbParameter("Description", this.Description)
    			);
    			return result != -1;
    		}

    		/// <summary>Execute data remove as use this model's instance (DA remove RouteSetting)</summary>
    		public virtual bool Remove()
    		{
    			var sql = "delete [RouteSetting] where 1=1  and [ID]=@ID ;";
    			var result = DA.ExecuteNonQuery(sql,
    				DA.CreateDbParameter("ID", this.ID)
    			);
    			return result != -1;
    		}

    		/// <summary>Execute data remove as use ID (delete [RouteSetting] use where ID)</summary>
    		public static bool Remove(int ID)
    		{
    			var sql = "delete [RouteSetting] where 1=1  and [ID]=@ID ;";
    			using (var da = new DA())
    			{
    				var result = da.ExecuteNonQuery(sql,
    					da.CreateDbParameter("ID", ID)
    				);
    				return result != -1;
    			}
    		}

    		/// <summary>Execute data reader as use this model's instance (read RouteSetting where ID=instance.ID)</summary>
    		public virtual bool Reader()
    		{
    			// With no ID no query runs; CopyToMyself is given a fresh instance and false is
    			// returned.
    			if(!this.ID.HasValue) {
    				this.CopyToMyself(new RouteSetting());
    				return false;
    			}

    			var sql = "select * from [RouteSetting] where 1=1  and ID=@ID ;";
    			DataTable dt;
    			using(var da=new DA())
    				dt = da.ExecuteDataSet(sql,da.CreateDbParameter("ID",this.ID)).Tables[0];

    			// No matching row leaves the instance untouched and returns false.
    			if (dt.Rows.Count > 0)
    			{
    				this.CopyToMyself(dt);
    				return true;
    			}
    			return false;
    		}

    		/// <summary>Execute data exists as use this model's instance (select ID from RouteSetting where ID=@ID "true":"false" )</summary>
    		public bool IsExists()
    		{
    			// The batch returns the text 'true' or 'false', which Convert.ToBoolean parses.
    			var sql = "if exists (select * from [RouteSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
    			using (var da = new DA())
    			{
    				return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("ID", ID)));
    			}
    		}

    		/// <summary>Execute data exists as use ID (select ID from RouteSetting where ID=@ID "true":"false" )</summary>
    		public static bool IsExists(int ID)
    		{
    			var sql = "if exists (select * from [RouteSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
    			using (var da = new DA())
    			{
    				return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("ID", ID)));
    			}
    		}

    		/// <summary>Select all data by ID (select * from [RouteSetting] where ID=@ID)</summary>
    		public static DataTable Reader(int ID)
    		{
    			var sql = "select * from [RouteSetting] where 1=1  and [ID]=@ID ;";
    			using (var da = new DA())
    			{
    				return da.ExecuteDataSet(sql, da.CreateDbParameter("ID", ID)).Tables[0];
    			}
    		}

    		/// <summary>Select resultColumns data by ID (select [resultColumns] from [RouteSetting] where ID=@ID)</summary>
			public static DataTable Reader(int ID, params string[] resultColumns)
			{
				var sb = new StringBuilder();
				for (int i = 0; i < resultColumns.Length; i++)
				{
					// Each ']' is doubled so a name cannot close its bracket early (a]b becomes
					// [a]]b]). A null entry becomes empty brackets.
					var column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
					if (i == 0) sb.AppendFormat("[{0}]", column);
					else sb.AppendFormat(",[{0}]", column);
				}
				// An empty column array selects '*'. {"Name","Url"} gives select [Name],[Url]. A
				// null array throws at resultColumns.Length before any SQL is built.
				var sql = string.Format("select {0} from [RouteSetting] where 1=1  and [ID]=@ID ;", string.IsNullOrEmpty(sb.ToString()) ? "*" : sb.ToString());
				using (var da = new DA())
				{
					return da.ExecuteDataSet(sql, da.CreateDbParameter("ID", ID)).Tables[0];
				}
			}


    		/// <summary>Select all data by OrderBy ([ID]) (top startIndex+recodeSize ,order by orderBy desc)</summary>
    		public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
    		{
    			// ROW_NUMBER starts at 1 and both ends of between are inclusive, so startIndex 11
    			// with recodeSize 10 returns rows 11 to 20. The sort enum's member name is pasted
    			// into ORDER BY as text, so those names must be valid SQL sort keywords.
    			var sql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from RouteSetting
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
    			using (var da = new DA())
    			{
    				return da.ExecuteDataSet(sql,
    					da.CreateDbParameter("startIndex", startIndex),
    					da.CreateDbParameter("recodeSize", recodeSize)
    				).Tables[0];
    			}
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
