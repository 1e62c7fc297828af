/*
 * Maps rows of the [Resources] table to objects and back. An instance holds one row's columns in
 * nullable properties, and its Insert, Edit and Remove send those values as parameters through the
 * DA property, which keeps one instance until Dispose releases it. The instance Reader and
 * IsExists, like the static members, instead create a fresh DA inside a using block for each call.
 * The static members cover single-column lookups by ID, counts, whole-table and CMSID-filtered
 * reads, and ROW_NUMBER paging. The property-name/value helpers pass a caller's object to generic
 * DA methods typed on Resources.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using H.Database;

namespace H.Models
{
	// <summary>
	// Resources Model类
	// </summary>
	public class Resources:IDisposable{

		#region 静态获取DA和设置DA方法
		// <summary>
		// SqlDataAccess实例
		// </summary>
		private SqlDataAccess da;
		// <summary>
		// DA属性
		// </summary>		
		public virtual SqlDataAccess DA {
			// Until a DA is assigned, the first read creates one and keeps it, so uses of this.DA
			// share one instance.
			get { return da == null ? da = new DA() : da; }
			// Assigning null makes the next read create a new instance. Any instance held here is
			// disposed by Dispose, including one a caller assigned.
			set { da = value; }
		}
		#endregion


		#region 字段

		/// <summary>
		/// Insert does not send ID, so this value is left as the caller set it. Edit, Remove,
		/// Reader() and IsExists() use it as the row key.
		/// </summary>
		private Guid _ID;
		private Guid _CMSID;
		private string _Title;
		private string _Path;
		private decimal? _ContentLength;
		private int? _AccessCount;
		private DateTime? _EditTime;
		private byte? _State;
		private string _Description;
		#endregion

		#region 属性

		public virtual Guid ID { get { return _ID;} set { _ID = value; } }
		public virtual Guid CMSID { get { return _CMSID;} set { _CMSID = value; } }
		public virtual string Title { get { return _Title;} set { _Title = value; } }
		public virtual string Path { get { return _Path;} set { _Path = value; } }
		public virtual decimal? ContentLength { get { return _ContentLength;} set { _ContentLength = value; } }
		public virtual int? AccessCount { get { return _AccessCount;} set { _AccessCount = value; } }
		public virtual DateTime? EditTime { get { return _EditTime;} set { _EditTime = value; } }
		public virtual byte? State { get { return _State;} set { _State = value; } }
		public virtual string Description { get { return _Description;} set { _Description = value; } }

		#endregion

		#region Select,静态

		///<summary>
		///根据ID获取实体里面的CMSID属性值
		///</summary>
		///<returns> </returns>
		public static Guid GetCMSID(Guid ID){
			// Only the CMSID column is selected, via Reader(ID, params string[]), which brackets
			// the name.
			DataTable dt = Reader(ID,"CMSID" ) ;
			// An ID with no row and a row whose CMSID is NULL both yield default(Guid), so a
			// caller cannot tell them apart from the return value.
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["CMSID"]) ? default(Guid) : (Guid)dt.Rows[0]["CMSID"];
			else
				return default(Guid);
		}
		///<summary>
		///根据ID获取实体里面的Title属性值
		///</summary>
		///<returns> </returns>
		public static string GetTitle(Guid ID){
			// Same pattern as GetCMSID, but a missing row or NULL gives null.
			DataTable dt = Reader(ID,"Title" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["Title"]) ? null : (string)dt.Rows[0]["Title"];
			else
				return null;
		}
		///<summary>
		///根据ID获取实体里面的Path属性值
		///</summary>
		///<returns> </returns>
		public static string GetPath(Guid ID){
			DataTable dt = Reader(ID,"Path" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["Path"]) ? null : (string)dt.Rows[0]["Path"];
			else
				return null;
		}
		///<summary>
		///根据ID获取实体里面的ContentLength属性值
		///</summary>
		///<returns> </returns>
		public static decimal? GetContentLength(Guid ID){
			// The (decimal?) cast unboxes the stored value, so it succeeds only when the column's
			// runtime type is decimal; GetAccessCount and GetState likewise need int and byte.
			DataTable dt = Reader(ID,"ContentLength" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["ContentLength"]) ? default(decimal?) : (decimal?)dt.Rows[0]["ContentLength"];
			else
				return default(decimal?);
		}
		///<summary>
		///根据ID获取实体里面的AccessCount属性值
		///</summary>
		///<returns> </returns>
		public static int? GetAccessCount(Guid ID){
			DataTable dt = Reader(ID,"AccessCount" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["AccessCount"]) ? default(int?) : (int?)dt.Rows[0]["AccessCount"];
			else
				return default(int?);
		}
		///<summary>
		///根据ID获取实体里面的EditTime属性值
		///</summary>
		///<returns> </returns>
		public static DateTime? GetEditTime(Guid ID){
			DataTable dt = Reader(ID,"EditTime" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["EditTime"]) ? default(DateTime?) : (DateTime?)dt.Rows[0]["EditTime"];
			else
				return default(DateTime?);
		}
		///<summary>
		///根据ID获取实体里面的State属性值
		///</summary>
		///<returns> </returns>
		public static byte? GetState(Guid ID){
			DataTable dt = Reader(ID,"State" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["State"]) ? default(byte?) : (byte?)dt.Rows[0]["State"];
			else
				return default(byte?);
		}
		///<summary>
		///根据ID获取实体里面的Description属性值
		///</summary>
		///<returns> </returns>
		public static string GetDescription(Guid ID){
			DataTable dt = Reader(ID,"Description" ) ;
			if(dt.Rows.Count>0)
				return Convert.IsDBNull(dt.Rows[0]["Description"]) ? null : (string)dt.Rows[0]["Description"];
			else
				return null;
		}
		///<summary>
		///静态方法,条件统计(Where(propertiesName=Value)并Select)
		///</summary>
		///<returns> </returns>
		public static Int32 ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue){
			// The using statement without braces covers the return, so the count is obtained
			// before the DA is disposed. The same holds for the four helpers below.
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsCount<Resources>(queryPropertiesNameAndValue);
		}
		///<summary>
		///静态方法,条件查询(Where(propertiesName=Value)并Select)
		///</summary>
		///<returns> </returns>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue){
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsQuery<Resources>(queryPropertiesNameAndValue);
		}
		///<summary>
		///静态方法,根据属性名称和属性值添加实体
		///</summary>
		///<returns>是否添加成功</returns>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue){
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsInsert<Resources>(propertiesNameAndValue);
		}

		///<summary>
		///静态方法,根据属性名称和属性值条件修改
		///</summary>
		///<returns>是否修改成功</returns>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue){
			using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsUpdate<Resources>(targetPropertiesNameAndValue,changePropertiesNameAndValue);
		}

		///<summary>
		///静态方法,根据属性名称和属性值条件删除
		///</summary>
		///<returns>是否删除成功</returns>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue){
			 using (DA da = new DA())
			return da.ThenPropertiesNameAndValueExecuteIsRemove<Resources>(targetPropertiesNameAndValue);
		}

		///<summary> 
		///读取总数
		///</summary> 
		public static decimal AllRowsCount()
		{
			// count(0) counts every row; the scalar is converted to decimal rather than int.
			string strSql = @"select count(0) from [Resources];";
			using(SqlDataAccess sda = new DA()){
				return Convert.ToDecimal(sda.ExecuteScaler(strSql));
			}
		}
		///<summary> 
		///读取所有
		///</summary> 
		public static DataTable Query()
		{
			string strSql = @"select * from [Resources] ;";
			using(SqlDataAccess sda = new DA()){
				// Only the first result set of the batch is returned.
				return sda.ExecuteDataSet(strSql).Tables[0];
			}
		}

		#endregion

		#region Insert,实例

		///<summary>
		/// 添加
		///</summary>
		///<returns>受影响行数为-1时返回false,说明添加失败</returns>
		public virtual bool Insert(){
			// ID is absent from the column list, so it is never inserted from this object.
			string strSql = @"insert into [Resources] ([CMSID],[Title],[Path],[ContentLength],[AccessCount],[EditTime],[State],[Description])
					values (@CMSID,@Title,@Path,@ContentLength,@AccessCount,@EditTime,@State,@Description);";
			// Uses this.DA, which stays alive after the call so the same instance can be reused
			// until Dispose.
			Int32 rows = this.DA.ExecuteNonQuery(strSql,
				this.DA.CreateDbParameter("CMSID", CMSID),
				this.DA.CreateDbParameter("Title", Title),
				this.DA.CreateDbParameter("Path", Path),
				this.DA.CreateDbParameter("ContentLength", ContentLength),
				this.DA.CreateDbParameter("AccessCount", AccessCount),
				this.DA.CreateDbParameter("EditTime", EditTime),
				this.DA.CreateDbParameter("State", State),
				this.DA.CreateDbParameter("Description", Description));
			// Only -1 counts as failure; any other count, including 0, returns true.
			return rows == -1 ? false : true;
		}
		#endregion

		#region Update,实例

		///<summary>
		///修改
		///</summary>
		///<returns>受影响行数为-1时返回false,说明修改失败</returns>
		public virtual bool Edit(){
			// All eight columns are written from the current properties, so a partial update needs
			// the other properties loaded first, for example by Reader().
			string strSql = @"update [Resources] set
						[CMSID]=@CMSID
						,[Title]=@Title
						,[Path]=@Path
						,[ContentLength]=@ContentLength
						,[AccessCount]=@AccessCount
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						where 1=1  and [ID]=@ID ;";
			Int32 rows = this.DA.ExecuteNonQuery(strSql, 
this.DA.CreateDbParameter("ID", ID), 
this.DA.CreateDbParameter("CMSID", CMSID), 
this.DA.CreateDbParameter("Title", Title), 
this.DA.CreateDbParameter("Path", Path), 
this.DA.CreateDbParameter("ContentLength", ContentLength), 
this.DA.CreateDbParameter("AccessCount", AccessCount), 
this.DA.CreateDbParameter("EditTime", EditTime), 
this.DA.CreateDbParameter("State", State), 
this.DA.CreateDbParameter("Description", Description)
);
			// If no row has this ID, ExecuteNonQuery reports 0 rows and the method still returns
			// true.
			return rows == -1 ? false : true;
		}
		
		#endregion

		#region Delete,实例

		///<summary>
		///根据主键删除当前实例
		///</summary>
		///<returns>受影响行数为-1时返回false,说明删除失败</returns>
		public  virtual bool Remove(){
			// Deletes through the shared this.DA, unlike the static Remove(Guid), which opens and
			// disposes its own.
			string strSql = @"delete [Resources] where 1=1  and [ID]=@ID ;";
			Int32 rows = this.DA.ExecuteNonQuery(strSql,
this.DA.CreateDbParameter("ID", ID));
			return rows == -1 ? false : true;
		}
		///<summary>
		///根据ID删除
		///</summary>
		///<returns>受影响行数为-1时返回false,说明删除失败</returns>
		public static bool Remove(Guid ID){
			string strSql = @"delete [Resources] where 1=1  and [ID]=@ID ;";
			using(SqlDataAccess sda = new DA()){
				Int32 rows = sda.ExecuteNonQuery(strSql, 
sda.CreateDbParameter("ID", ID));
				return rows == -1 ? false : true;
			}
		}
		#endregion
		#region Select,实例
		///<summary>
		/// 读取一条记录(根据对象属性ID,查询)
		///</summary>
		///<returns> </returns>
		public virtual bool Reader(){
			// Runs on a fresh DA rather than this.DA, so it works even before any DA has been
			// assigned.
			string strSql = @"select * from [Resources] where 1=1  and ID=@ID ;";
			DataTable dt;
			using(SqlDataAccess sda = new DA()){
				dt = sda.ExecuteDataSet(strSql, 
					sda.CreateDbParameter("ID", ID)
					).Tables[0];
			}
			// When no row matches, the method returns false and leaves every property as it was.
			if (dt.Rows.Count>0)
            {
                // Copies the fetched row's values into this instance's properties.
                ModelConvert.CopyToMyself(this, dt);
                return true;
            }
            else return false;
		}
		///<summary>
		/// 查询一条记录（根据本类属性ID,返回Bool）
		///</summary>
		///<returns></returns>
		public bool IsExists(){
			// The scalar is the string 'true' or 'false', which Convert.ToBoolean parses into the
			// result.
			string strSql = @"if exists (select * from [Resources] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
			using(SqlDataAccess sda = new DA()){
				return Convert.ToBoolean(sda.ExecuteScaler(strSql, 
					sda.CreateDbParameter("ID", ID)
					));
			}
		}
		///<summary>
		/// 查询一条记录（返回Bool）
		///</summary>
		///<returns></returns>
		public static bool IsExists(Guid ID){
			string strSql = @"if exists (select * from [Resources] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
			using(SqlDataAccess sda = new DA()){
				return Convert.ToBoolean(sda.ExecuteScaler(strSql,
					sda.CreateDbParameter("ID", ID)
					));
			}
		}
		///<summary>
		/// 查询一条记录
		///</summary>
		///<returns> </returns>
		public static DataTable Reader(Guid ID){
			string strSql = @"select * from [Resources] where 1=1  and [ID]=@ID ;";
			using(SqlDataAccess sda = new DA()){
				return sda.ExecuteDataSet(strSql, 
					sda.CreateDbParameter("ID", ID)
					).Tables[0];
			}
		}
		///<summary>
		/// 查询一条记录
		///</summary>
		///<returns> </returns>
		public static DataTable Reader(Guid ID, params string[] resultColumns) {
				// Builds a bracketed column list. For example, {"Title","Path"} becomes
				// "[Title],[Path]".
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < resultColumns.Length; i++)
				{
				// A null name becomes empty, and each ] is doubled so a name stays inside its
				// brackets. For example, "a]b" becomes "[a]]b]".
				string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
				if (i == 0)
					sb.AppendFormat("[{0}]", column);
				else
					sb.AppendFormat(",[{0}]", column);
				}

				// With no columns given, the list is empty and the query selects *.
				string strSql = string.Format(@"select {0} from [Resources] where 1=1  and [ID]=@ID ;",
				(string.IsNullOrEmpty(sb.ToString()) ? "*" : sb.ToString()));
				using(SqlDataAccess sda = new DA()){
					return sda.ExecuteDataSet(strSql, 
						sda.CreateDbParameter("ID", ID)
						).Tables[0];
				}
		}
		#endregion

		#region 分页查询

		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="startIndex">开始位置</param>
		/// <param name="recodeSize">记录条数</param>
		/// <param name="sort">排序方式</param>
		/// <returns></returns>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, SortOrder sort)
		{
			// The enum member's name, not its number, is put as text after ORDER BY [ID]. Row
			// numbers start at 1, so startIndex 11 with recodeSize 10 returns rows 11 to 20, and
			// startIndex 0 returns one row fewer than recodeSize.
			string strSql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from Resources
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", System.Enum.GetName(typeof(SortOrder), sort));
			// Only the two window bounds travel as parameters; the sort text is already in the
			// string.
			using (SqlDataAccess sda=new DA())
			{
				return sda.ExecuteDataSet(strSql,
                    sda.CreateDbParameter("startIndex", startIndex),
                    sda.CreateDbParameter("recodeSize", recodeSize)
                    ).Tables[0];
			}
		}
         #region IDispose成员
        /// <summary>
        /// If no DA was created yet, reading the property here creates one only to dispose it.
        /// </summary>
        public void Dispose() {
            this.DA.Dispose();
        }
        #endregion

		
		/// <summary>
		/// 根据CMSID分页查询
		/// </summary>        
		/// <param name="startIndex">开始位置</param>
		/// <param name="recodeSize">记录数</param>
		/// <param name="sort">排序方式</param>
		/// <returns></returns>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, SortOrder sort,Guid cmsID)
		{
			// CMSID filters the rows before they are numbered, so Row counts only rows with that
			// CMSID. Paging from 1 works per CMSID the same way as the unfiltered overload.
			string strSql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from Resources where CMSID=@cmsID
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", System.Enum.GetName(typeof(SortOrder), sort));
			using (SqlDataAccess sda=new DA())
			{
				return sda.ExecuteDataSet(strSql,
                    sda.CreateDbParameter("startIndex", startIndex),
                    sda.CreateDbParameter("recodeSize", recodeSize),
                    sda.CreateDbParameter("cmsID", cmsID)).Tables[0];
			}
		}

		/// <summary>
		/// Returns every row for the CMSID, with no ordering or paging.
		/// </summary>
		public static DataTable ThenCMSIDIsQuery(Guid cmsID)
		{
			string strSql = @"select * from [Resources] where cmsID=@cmsID ;";
			using(SqlDataAccess sda = new DA()){
				return sda.ExecuteDataSet(strSql, 
					sda.CreateDbParameter("cmsID", cmsID)
					).Tables[0];
			}
		}

		/// <summary>
		/// Pairs with ThenCMSIDIsQuery or the CMSID paging overload to compute a page count. For
		/// example, 25 rows at 10 per page need 3 pages.
		/// </summary>
		public static int ThenCMSIDIsQueryCount(Guid cmsID)
		{
			string strSql = @"select count(0) from [Resources] where cmsID=@cmsID ;";
			using(SqlDataAccess sda = new DA()){
				return Convert.ToInt32(sda.ExecuteScaler(strSql,
					sda.CreateDbParameter("cmsID", cmsID)
					));
			}
		}

		#endregion
	}
}
