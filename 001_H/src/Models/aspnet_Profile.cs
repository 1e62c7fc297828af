/*
 * Maps the aspnet_Profile table, one row per UserId, onto an entity holding the profile's property
 * names, string values, binary values and last update time. Every operation is direct SQL run
 * through DA. Static helpers each open and dispose their own DA. Instance Insert, Edit and Remove
 * share the lazily built DA property, which Dispose releases. UserId is both the key and the link
 * to aspnet_Users, which UserId_MappedObject loads on demand. The single-column getters read one
 * field of the matching row and turn DB nulls into null.
 */
using System;
using System.Linq;
using System.Text;
using H;
using System.Data;
using System.Web.Caching;
using System.Data.SqlClient;
using H.Database;
using SortOrder = H.Database.SortOrder;

namespace H.Models
{
	/// <summary>
	/// 表:aspnet_Profile信息实体类
    /// </summary>
	public partial class aspnet_Profile : IDisposable
	{
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public aspnet_Profile()
        {
        }

        #endregion

        #region 属性

        /// <summary>
        /// Null until first use. An assigned instance replaces the lazily built one, and Dispose
        /// later releases whichever instance is held.
        /// </summary>
        private SqlDataAccess da;
        public virtual SqlDataAccess DA
        {
            // The first read creates the DA, and every instance call after that shares it.
            get { return da == null ? da = new DA() : da; }
            set { da = value; }
        }

        private Guid mUserId;
        public virtual Guid UserId
        {
            get { return this.mUserId; }
            set { this.mUserId = value; }
        }

        private String mPropertyNames;
        public virtual String PropertyNames
        {
            get { return this.mPropertyNames; }
            set { this.mPropertyNames = value; }
        }

        private String mPropertyValuesString;
        public virtual String PropertyValuesString
        {
            get { return this.mPropertyValuesString; }
            set { this.mPropertyValuesString = value; }
        }

        /// <summary>
        /// Typed as object; on insert and update the value is handed unchanged to
        /// CreateDbParameter.
        /// </summary>
        private Object mPropertyValuesBinary;
        public virtual Object PropertyValuesBinary
        {
            get { return this.mPropertyValuesBinary; }
            set { this.mPropertyValuesBinary = value; }
        }

        /// <summary>
        /// Nullable, so a DB null stays distinct from a real date.
        /// </summary>
        private DateTime? mLastUpdatedDate;
        public virtual DateTime? LastUpdatedDate
        {
            get { return this.mLastUpdatedDate; }
            set { this.mLastUpdatedDate = value; }
        }

        #region 外键属性

        private aspnet_Users _UserId_MappedObject;
        public aspnet_Users UserId_MappedObject
        {
            get
            {
                if (_UserId_MappedObject == null)
                {
                    // Built from the current UserId and filled by Reader on first access. The
                    // using block disposes it right after loading, yet the cached reference is
                    // returned on every later read, even if UserId changes.
                    using (_UserId_MappedObject = new aspnet_Users { UserId = this.UserId })
                    {
                        _UserId_MappedObject.Reader();
                    }
                }
                return _UserId_MappedObject;
            }
            set { _UserId_MappedObject = value; }
        }

        #endregion


        #endregion

        #region 加载数据方法
        
		/// <summary>
		/// 【PropertyNames】映射的数据对象
		/// <param name="UserId"></param>
        /// <returns>指定数据库字段该数据对象</returns>
        /// </summary> 
        public static string GetPropertyNames(Guid UserId)
        {
            // Fetches only this column. An absent row and a DB null both come back as null.
            var dt = Reader(UserId, "PropertyNames");
            if (dt.Rows.Count > 0)
            {
                object reval = dt.Rows[0]["PropertyNames"];
                return Convert.IsDBNull(reval) ? null : (string)reval;
            }
            return null;
        }

        /// <summary>
		/// 【PropertyValuesString】映射的数据对象
		/// <param name="UserId"></param>
        /// <returns>指定数据库字段该数据对象</returns>
        /// </summary> 
        public static string GetPropertyValuesString(Guid UserId)
        {
            var dt = Reader(UserId, "PropertyValuesString");
            if (dt.Rows.Count > 0)
            {
                object reval = dt.Rows[0]["PropertyValuesString"];
                return Convert.IsDBNull(reval) ? null : (string)reval;
            }
            return null;
        }

        /// <summary>
		/// 【PropertyValuesBinary】映射的数据对象
		/// <param name="UserId"></param>
        /// <returns>指定数据库字段该数据对象</returns>
        /// </summary> 
        public static object GetPropertyValuesBinary(Guid UserId)
        {
            // Returns the raw column value without conversion, or null for no row or a DB null.
            var dt = Reader(UserId, "PropertyValuesBinary");
            if (dt.Rows.Count > 0)
            {
                object reval = dt.Rows[0]["PropertyValuesBinary"];
                return Convert.IsDBNull(reval) ? null : reval;
            }
            return null;
        }

        /// <summary>
		/// 【LastUpdatedDate】映射的数据对象
		/// <param name="UserId"></param>
        /// <returns>指定数据库字段该数据对象</returns>
        /// </summary> 
        public static DateTime? GetLastUpdatedDate(Guid UserId)
        {
            var dt = Reader(UserId, "LastUpdatedDate");
            if (dt.Rows.Count > 0)
            {
                object reval;
				// Assigns and tests the cell in one expression. A DB null and a missing row both
				// give a null DateTime?.
				return Convert.IsDBNull(reval = dt.Rows[0]["LastUpdatedDate"]) ? default(DateTime?) : (DateTime?)reval;
            }
			return default(DateTime?);
        }

        #endregion

        #region 映射的数据对象

        #endregion

        #region 静态方法

        #region 自定义静态方法
		#endregion


		/// <summary>
		/// 依照该实体类,获取查询数据,返回查询结果集的条数
        /// <param name="queryPropertiesNameAndValue">查询条件的属性名和属性值</param>
		/// <returns>查询结果集的条数</returns>
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// Matching is delegated to DA for type aspnet_Profile. The DA is disposed as the using
			// block exits, after the return value is computed.
			using (var da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_Profile>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// 依照该实体类,获取查询数据,返回查询结果集
        /// <param name="queryPropertiesNameAndValue">查询条件的属性名和属性值</param>
		/// <returns>查询结果集</returns>
		/// </summary>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (var da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Profile>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// 添加该实体类的存储过程执行后成功的条数(已完成动态sql添加数据)
        /// <param name="propertiesNameAndValue">需要添加的属性名和属性值</param>
		/// <returns>执行后成功的结果</returns>
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (var da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_Profile>(propertiesNameAndValue);
		}

        /// <summary>
        /// 修改该实体类的存储过程执行后成功的条数(已完成动态sql修改数据)
        /// <param name="changePropertiesNameAndValue">需要修改的属性名和属性值</param>
        /// <returns>执行后成功的结果</returns>
        /// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (var da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_Profile>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}

        /// <summary>
        /// 删除该实体类的存储过程执行后成功的条数(已完成动态sql删除数据)
        /// <param name="targetPropertiesNameAndValue">删除条件的属性名和属性值</param>
        /// <returns>执行后成功的结果</returns>
        /// </summary>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (var da = new DA()) return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_Profile>(targetPropertiesNameAndValue);
		}
		
		/// <summary>
		/// 返回表,中存储过程查询的条数(已完成存储过程)
		/// <returns>表,中存储过程查询的条数</returns>
		/// </summary>
		public static decimal AllRowsCount()
		{
			// Counts all profile rows. The result is decimal, so integer paging math needs another
			// conversion.
			string spText = "select count(0) from [aspnet_Profile];";
			using (var da = new DA())
			{
				return Convert.ToDecimal(da.ExecuteScaler(spText));
			}
		}

		/// <summary>
		/// 返回表,数据集(已完成存储过程)
		/// <returns>表,数据集</returns>
		/// </summary>
		public static DataTable Query()
		{
			string spText = "select * from [aspnet_Profile] ;";
			using (var da = new DA())
			{
				return da.ExecuteDataSet(spText).Tables[0];
			}
		}

		#endregion

        #region 公共方法

		#region 增:insert into table_name values (value1,value2..)
        /// <summary>
		/// 返回(已完成动态参数sql,实现添加数据;已完成自动赋值,如果不需要自动赋值,可自行调整<c>.equals(null</c>)getODBC_PropertieMappingColumn)
        /// <returns>是否成功</returns>
        /// </summary>
        public virtual bool Insert()
        {
            // UserId is one of the inserted columns, so the caller must set it before Insert.
            // Whether a second row for the same UserId is accepted is left to the database.
            string spText = @"insert into [aspnet_Profile] ([UserId],[PropertyNames],[PropertyValuesString],[PropertyValuesBinary],[LastUpdatedDate])
					values (@UserId,@PropertyNames,@PropertyValuesString,@PropertyValuesBinary,@LastUpdatedDate);";
            int reval = this.DA.ExecuteNonQuery(spText, 
                                                this.DA.CreateDbParameter("UserId", UserId),
												this.DA.CreateDbParameter("PropertyNames", PropertyNames),
                                                this.DA.CreateDbParameter("PropertyValuesString", PropertyValuesString),
                                                this.DA.CreateDbParameter("PropertyValuesBinary", PropertyValuesBinary),
                                                this.DA.CreateDbParameter("LastUpdatedDate", LastUpdatedDate));
            // Any result except -1 is reported as success, including zero affected rows.
            return (reval == -1 ? 0 : 1) == 1;
        }

		#endregion

		#region 改:update table_name set column1=@value1 where column2=@value2..
        /// <summary>
		/// 返回(已完成动态参数sql,实现修改数据;已完成自动赋值,如果不需要自动赋值,可自行调整<c>.equals(null</c>))
        /// <returns>是否成功</returns>
        /// </summary>
        public virtual bool Edit()
        {
            // UserId picks the row and is not itself changed. Every other column is overwritten
            // from the current properties, so call Reader() first when only some fields should
            // change.
            string spText = @"update [aspnet_Profile] set
						[PropertyNames]=@PropertyNames
						,[PropertyValuesString]=@PropertyValuesString
						,[PropertyValuesBinary]=@PropertyValuesBinary
						,[LastUpdatedDate]=@LastUpdatedDate
						where 1=1 " + " and [UserId]=@UserId" + " ;";
				int reval = this.DA.ExecuteNonQuery(spText, 
                                                this.DA.CreateDbParameter("UserId", UserId),
                                                this.DA.CreateDbParameter("PropertyNames", PropertyNames),
                                                this.DA.CreateDbParameter("PropertyValuesString", PropertyValuesString),
                                                this.DA.CreateDbParameter("PropertyValuesBinary", PropertyValuesBinary),
                                                this.DA.CreateDbParameter("LastUpdatedDate", LastUpdatedDate));
            // Needs at least one affected row, so an unknown UserId returns false.
            return reval > 0;
        }

		#endregion

		#region 删:delete from table_name where column1=@value1 and column2=@value2..
        /// <summary>
		/// 返回(已完成动态参数sql,实现删除数据)
        /// <returns>是否成功</returns>
        /// </summary>
        public virtual bool Remove()
        {
            // Uses the instance DA and the current UserId. A missing row still returns true,
            // because only -1 counts as failure.
            string spText = @"delete [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + " ;";
            int reval = this.DA.ExecuteNonQuery(spText, this.DA.CreateDbParameter("UserId", UserId));
            return (reval == -1 ? 0 : 1) == 1;
        }

		/// <summary>
		/// 删除[aspnet_Profile]表数据(已完成存储过程)
		/// <param name="UserId"></param>
		/// <returns>是或否删除成功</returns>
        /// </summary>
		public static bool Remove(Guid UserId)
		{
			// Keyed delete with its own DA, for use without building an entity.
			string spText = @"delete [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + " ;";
			using (var da = new DA())
			{
				int reval = da.ExecuteNonQuery(spText, da.CreateDbParameter("UserId", UserId));
				return (reval == -1 ? 0 : 1) == 1;
			}
		}

		#endregion

        #region 查:select * from table_name where column1=@value1 ...

        #region 查询拆装
        /// <summary>
		/// 查询拆装(查询结果拆装成实体类——用于除id,name以外的字段[查询结果只有记录])
        /// </summary>
        public virtual bool Reader()
        {
            // Reads through a fresh DA rather than the DA property, so calling Reader() alone does
            // not create the instance DA.
            string spText = "select * from [aspnet_Profile] where 1=1 " + " and UserId=@UserId" + " ;";
            DataTable dt;
            using (var da = new DA())
            {
                dt = da.ExecuteDataSet(spText, da.CreateDbParameter("UserId", UserId)).Tables[0];
            }
            // Values are copied onto this object only when a row came back. With no row the object
            // is left unchanged and false is returned.
            if (dt.Rows.Count > 0)
            {
                ModelConvert.CopyToMyself(this, dt);
                return true;
            }
            return false;
        }

		/// <summary>
		/// 查询是否存在数据,如果数据库中存在该记录返回true,否则false(根据数据记录的id等索引查询)
        /// <returns>是否存在</returns>
        /// </summary>
		public bool IsExists()
		{
			// The server answers with the string 'true' or 'false', which Convert.ToBoolean
			// parses.
			string SpText = @"if exists (select * from [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + @" ) select 'true' else select 'false';";
			using (var da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(SpText, da.CreateDbParameter("UserId", UserId)));
			}
		}

		/// <summary>
		/// 查询是否存在数据,如果数据库中存在该记录返回true,否则false(根据数据记录的id等索引查询)
		/// <param name="UserId"></param>
		/// <returns>是否存在</returns>
        /// </summary>
		public static bool IsExists(Guid UserId)
		{
			string SpText = @"if exists (select * from [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + @" ) select 'true' else select 'false';";
			using (var da = new DA())
			{
				return Convert.ToBoolean(da.ExecuteScaler(SpText, da.CreateDbParameter("UserId", UserId)));
			}
		}
		#endregion

		/// <summary>
		/// 返回该记录,条件查询所有字段的select返回数据集(已完成存储过程)
		/// <param name="UserId"></param>
		/// <returns>该记录,条件查询所有字段的select返回数据集</returns>
		/// </summary>
		public static DataTable Reader(Guid UserId)
		{
			// Returns every column of the matching row; no match gives an empty table.
			string spText = @"select * from [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + " ;";
			using (var da = new DA())
			{
				return da.ExecuteDataSet(spText, da.CreateDbParameter("UserId", UserId)).Tables[0];
			}
		}

        /// <summary>
		/// 返回该记录,条件查询,查询出resultColumns参数给出字段或/且表达式的select返回数据集(已完成存储过程)
        /// <param name="UserId"></param>
		/// <param name="resultColumns"></param>
        /// <returns>该记录,条件查询,查询出resultColumns参数给出字段或/且表达式的select返回数据集</returns>
        /// </summary>
        public static DataTable Reader(Guid UserId, params string[] resultColumns)
        {
            // Each requested name is wrapped in brackets and joined with commas: ("PropertyNames",
            // "LastUpdatedDate") gives [PropertyNames],[LastUpdatedDate].
            var sbColumns = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                if (i == 0)
                    sbColumns.AppendFormat("[{0}]", resultColumns[i]);
                else
                    sbColumns.AppendFormat(",[{0}]", resultColumns[i]);
            }
            // An empty column list makes the query select *.
            string spText = string.Format("select {0} from [aspnet_Profile] where 1=1 " + " and [UserId]=@UserId" + " ;", string.IsNullOrEmpty(sbColumns.ToString()) ? "*" : sbColumns.ToString());
            using (var da = new DA())
            {
                return da.ExecuteDataSet(spText, da.CreateDbParameter("UserId", UserId)).Tables[0];
            }
        }

		#region 分页查询
        /// <summary>
		/// 返回分页数据集(已完成存储过程)
        /// <param name="startIndex">起始索引行</param>
		/// <param name="recodeSize">显示行数</param>
		/// <param name="sort">desc,asc</param>
		/// <returns>分页数据集</returns>
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, SortOrder sort)
        {
            // Rows are numbered by UserId in the direction named by sort, and the window is
            // inclusive. For example, startIndex 1 and recodeSize 10 return rows 1 to 10. The
            // returned table includes the added Row column.
            string spText = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY " + " [UserId] " + @"{0} )AS Row, * from aspnet_Profile
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(SortOrder), sort));
            using (var da = new DA())
            {
                return da.ExecuteDataSet(spText, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }
        }
		#endregion

        #endregion

        #region 删除对象

        public void Dispose()
        {
            // Goes through the DA getter, so if no DA was used yet one is built and immediately
            // disposed.
            DA.Dispose();
				
        }

        #endregion
		#endregion

        #region 非自动生成已完成代码区域


        #endregion
	}
}
