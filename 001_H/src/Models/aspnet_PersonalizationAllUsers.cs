/*
 * Maps one row of the aspnet_PersonalizationAllUsers table, keyed by PathId, to an object with
 * PageSettings and LastUpdatedDate. It also offers static and instance helpers that build
 * parameterised SQL for that table. Instance Insert, Edit and Remove run through the DA property,
 * which is created on first use and kept until Dispose. Reader, IsExists and the static helpers
 * each open their own DA in a using block. PathId must be set before calling Reader or any
 * key-based instance method, and the single-column getters reuse the column-list Reader overload.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using H.Database;

namespace H.Models
{
	public class aspnet_PersonalizationAllUsers:IDisposable
	{

		public virtual SqlDataAccess DA
		{
			get
			{
				// Created lazily on the first get and then reused by every later instance call
				// until Dispose; a value assigned through the setter replaces it.
				return da==null? da=new DA(): da;
			}
			set
			{
				da=value;
			}
		}
		SqlDataAccess da;
		
		aspnet_Paths _PathId_MappedObject;
		///<summary>
		///References:aspnet_Paths
		///Mapping property on database column:<see cref="PathId"/>
		///</summary>
		public aspnet_Paths PathId_MappedObject
		{
		  get
		  {
		    // Loaded only once: a new aspnet_Paths gets this object's PathId, its Reader is
		    // called, and the result is cached in the field, so later changes to PathId do not
		    // reload it.
		    if (_PathId_MappedObject==null)
		    {
					using(_PathId_MappedObject=new aspnet_Paths())
					{
						_PathId_MappedObject.PathId=PathId;
						_PathId_MappedObject.Reader();
					}
				}
				return _PathId_MappedObject;
			}
			set
			{
				_PathId_MappedObject=value;
			}
		}

		#region Public Properties

		/// <summary>    
		/// 所有用户所共享的设置
		/// <para> 主键,索引,长度:36</para>
		/// </summary>
		public virtual System.Guid PathId { get; set; }

		/// <summary>    
		/// 用户共享设置,一个 System.Byte 值
		/// </summary>
		public virtual object PageSettings { get; set; }

		/// <summary>    
		/// 上次更新用户设置的日期和时间。
		/// </summary>
		public virtual System.DateTime? LastUpdatedDate { get; set; }

		#endregion Public Properties

		#region Static Method

		public static object GetPageSettings(System.Guid PathId)
		{
			// Asks the column-list Reader for only the PageSettings column of the row with this
			// key.
			DataTable dt= Reader(PathId,"PageSettings");
			if(dt.Rows.Count>0)
			{
				object v=dt.Rows[0]["PageSettings"];
				// A missing row and a database NULL both give null, so a caller cannot tell them
				// apart from the return value.
				if(!Convert.IsDBNull(v))
				{
					return v;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public static System.DateTime? GetLastUpdatedDate(System.Guid PathId)
		{
			DataTable dt= Reader(PathId,"LastUpdatedDate");
			if(dt.Rows.Count>0)
			{
				object v=dt.Rows[0]["LastUpdatedDate"];
				// Follows the same pattern as GetPageSettings: DBNull maps to null, and any other
				// value is cast to DateTime.
				return Convert.IsDBNull(v)? null: (System.DateTime?)v;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Each of the five ThenPropertiesNameAndValue helpers opens a fresh DA for one call. It
		/// passes this type as the generic argument along with the caller's object of property
		/// names and values.
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			using (DA da=new DA())
			return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_PersonalizationAllUsers>( queryPropertiesNameAndValue);
		}

		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da=new DA())
			return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_PersonalizationAllUsers>( queryPropertiesNameAndValue);
		}

		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da=new DA())
			return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_PersonalizationAllUsers>( propertiesNameAndValue);
		}

		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue)
		{
			using (DA da=new DA())
			return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_PersonalizationAllUsers>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}

		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da=new DA())
			return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_PersonalizationAllUsers>(targetPropertiesNameAndValue);
		}

		/// <summary>
		/// 获取当前所有数据行数
		/// <para> 返回数据表格所有数据行数</para>
		/// </summary>
		public static decimal AllRowsCount()
		{
			string safeSqlLiteral = "select count(0) from [aspnet_PersonalizationAllUsers];";
			using (DA da = new DA())
			{
				// The scalar count is converted to decimal, and an empty table gives 0.
				return Convert.ToDecimal(da.ExecuteScaler(safeSqlLiteral));
			}
		}

		/// <summary>
		/// 返回当前所有数据
		/// <para> 返回数据表格 aspnet_PersonalizationAllUsers 中所有数据</para>
		/// </summary>
		public static DataTable Query()
		{
			string safeSqlLiteral = @"select * from [aspnet_PersonalizationAllUsers] ;";
			using (DA da = new DA())
			{
				// Only the first table of the returned set is used.
				return da.ExecuteDataSet(safeSqlLiteral).Tables[0];
			}
		}
		#endregion Static Method

		#region Default Method

		/// <summary>
		/// 根据主键向数据表格中插入数据
		/// <para> 添加当前类型中所有属性值到数据表格 aspnet_PersonalizationAllUsers 对应的列中</para>
		/// </summary>
		public virtual bool Insert()
		{
			// The row is stored under this object's PathId.
			string safeSqlLiteral =@"insert into [aspnet_PersonalizationAllUsers] ([PathId],[PageSettings],[LastUpdatedDate])
					values (@PathId,@PageSettings,@LastUpdatedDate);";
			// Runs on the shared DA property rather than a new one, so it is not disposed here and
			// stays open until Dispose.
			int result = DA.ExecuteNonQuery(safeSqlLiteral,
				DA.CreateDbParameter("PathId",PathId)
				,DA.CreateDbParameter("PageSettings",PageSettings)
				,DA.CreateDbParameter("LastUpdatedDate",LastUpdatedDate)
			);
			// Returns false only when the count is -1; any other count, including 0, yields true.
			return result == -1 ? false: true;
		}

		/// <summary>
		/// 根据主键更新相关数据
		/// <para> 使用当前类型中所有属性值（除了主键）更新数据表格 aspnet_PersonalizationAllUsers 列中的数据，其中列中主键与对象主键相同</para>
		/// </summary>
		public virtual bool Edit()
		{
			string safeSqlLiteral = @"update [aspnet_PersonalizationAllUsers] set
						[PageSettings]=@PageSettings
						,[LastUpdatedDate]=@LastUpdatedDate
						where 1=1  and [PathId]=@PathId ;";
			// PathId appears only in the where clause, so the key itself is never changed. If no
			// row matches, the count is 0 and the method still returns true.
			int result = DA.ExecuteNonQuery(safeSqlLiteral,
				DA.CreateDbParameter("PathId",PathId)
				,DA.CreateDbParameter("PageSettings",PageSettings)
				,DA.CreateDbParameter("LastUpdatedDate",LastUpdatedDate)
			);
			return result == -1 ? false: true;
		}

		/// <summary>
		/// 根据主键从表中移除当前信息
		/// <para> 从表 aspnet_PersonalizationAllUsers 中删除当前类型的所有信息，其中列主键值与对象主键值相同</para>
		/// </summary>
		public virtual bool Remove()
		{
			string safeSqlLiteral =
				 "delete [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ;";
			int result = DA.ExecuteNonQuery(safeSqlLiteral, 
				DA.CreateDbParameter("PathId",PathId)
			);
			return result == -1 ? false : true;
		}

		/// <summary>
		/// 根据主键值从表中移除信息
		/// <para> 从表 aspnet_PersonalizationAllUsers 中删除信息</para>
		/// </summary>
		public static bool Remove(System.Guid PathId)
		{
			string safeSqlLiteral =
				 "delete [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ;";
			// Unlike the instance Remove, this overload needs no object and disposes its own DA.
			using (DA da = new DA())
			{
				int result = da.ExecuteNonQuery(safeSqlLiteral,
					 da.CreateDbParameter("PathId",PathId)
				);
				return result == -1 ? false : true;
			}
		}

		/// <summary>
		/// 根据主键从表中读取相关数据
		/// <para> 通过主键值匹配数据表格 aspnet_PersonalizationAllUsers 中的数据到当前的对象，其中列中主键与对象主键相同</para>
		/// </summary>
		public virtual bool Reader()
		{
			string safeSqlLiteral =
			 "select * from [aspnet_PersonalizationAllUsers] where 1=1  and PathId=@PathId ;";
		    DataTable dt;
			using (DA da = new DA())
			{
				dt = da.ExecuteDataSet(safeSqlLiteral, 
					 da.CreateDbParameter("PathId",PathId)
				).Tables[0];
			}
			// Only a found row is copied onto this object through ModelConvert.CopyToMyself. With
			// no match, the properties keep their current values and false is returned.
			if (dt.Rows.Count > 0)
			{
				ModelConvert.CopyToMyself(this, dt);
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 判断表 aspnet_PersonalizationAllUsers 中是否存在当前数据
		/// <para> 检测当前对象是否存在。（通过匹配列,与该列数据是否与对象主键值相同）</para>
		/// </summary>
		public bool IsExists()
		{
			// The query returns the text 'true' or 'false', which Convert.ToBoolean parses into
			// the result.
			string safeSqlLiteral =
					  "if exists (select * from [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(
					da.ExecuteScaler(safeSqlLiteral, 
					      da.CreateDbParameter("PathId",PathId)
					)
				);
			}
		}

		/// <summary>
		/// 判断表 aspnet_PersonalizationAllUsers 中是否存在指定的数据
		/// <para> 检测当前对象是否存在。（通过匹配列,与该列数据是否与该对象主键值相同）</para>
		/// </summary>
		public static bool IsExists(System.Guid PathId)
		{
			string safeSqlLiteral ="if exists (select * from [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ) select 'true' else select 'false';";
			using (DA da = new DA())
			{
				return Convert.ToBoolean(
					da.ExecuteScaler(safeSqlLiteral, 
					     da.CreateDbParameter("PathId",PathId)
					)
				);
			}
		}
		/// <summary>
		/// 从数据表格 aspnet_PersonalizationAllUsers 中读取信息
		/// <para> 读取数据表格中列为 'PathId' 的值与主键值相同的记录</para>
		/// </summary>
		public static DataTable Reader(System.Guid PathId)
		{
			string safeSqlLiteral = @"select * from [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ;";
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(safeSqlLiteral, 
					da.CreateDbParameter("PathId",PathId)
				).Tables[0];
			}
		}
		public static DataTable Reader(System.Guid PathId,params string[] resultColumns)
		{
			System.Text.StringBuilder sbColumns = new System.Text.StringBuilder();
			for (int i = 0; i < resultColumns.Length; i++)
			{
				// Each name is wrapped in brackets with any ']' doubled, so a name such as a]b
				// becomes [a]]b]; a null entry becomes an empty bracket pair.
				string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
				if (i == 0)
				{
					sbColumns.AppendFormat("[{0}]", column);
				}
				else
				{
					sbColumns.AppendFormat(",[{0}]", column);
				}
			}
			// With no columns requested the list is empty and select * is used. For
			// ("PageSettings","LastUpdatedDate") the query selects
			// [PageSettings],[LastUpdatedDate].
			string safeSqlLiteral = string.Format("select {0} from [aspnet_PersonalizationAllUsers] where 1=1  and [PathId]=@PathId ;",string.IsNullOrEmpty(sbColumns.ToString()) ? "*" : sbColumns.ToString());
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(safeSqlLiteral,
					        da.CreateDbParameter("PathId",PathId)
				).Tables[0];
			}
		}
		#endregion Default Method

		#region Extended Method

		/// <summary>
		/// 返回分页数据
		/// </summary>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
		{
			// Rows are numbered from 1 in PathId order, in the direction named by the SortOrder
			// value. The window runs from startIndex to startIndex+recodeSize-1, so startIndex 11
			// with recodeSize 10 returns rows 11 to 20.
			string safeSqlLiteral = string.Format(
				@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [PathId] {0} )AS Row, * from aspnet_PersonalizationAllUsers
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;"
				, Enum.GetName(typeof(H.Database.SortOrder), sort));
			using (DA da = new DA())
			{
				return da.ExecuteDataSet(safeSqlLiteral,da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize",recodeSize)).Tables[0];
			}
		}

		#endregion Extended Method

		#region IDisposable 成员

		public void Dispose()
		{
			// Goes through the DA property, so disposing an object that never used it first
			// creates one and then disposes it.
			DA.Dispose();
		}

		#endregion		
	}
}
