/*
 * Maps rows of the Msg table to a disposable model and runs its SQL. Static methods each open
 * their own data access in a using block. Insert, Edit and the instance Remove instead go through
 * the DA property, whose object lives until Dispose. Single-column getters go through Reader(ID,
 * columns) and turn a missing row or DB null into null or Guid.Empty. Paging methods number rows
 * by ID with ROW_NUMBER and return a window of them, optionally filtered by the examine value, and
 * the count methods give the totals to pair with them. Generic query, count, insert, update and
 * delete by property-name/value objects are passed on to ModelSqlHelperExtensions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using H.Database;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace H.Models
{
	/// <summary>
	/// 留言
	/// </summary>
	public class Msg : IDisposable
	{
		#region Overridable 虚拟属性        
		/// <summary>
		/// Backing field of DA; Dispose acts on whatever this holds, so an object assigned through
		/// the setter is disposed together with this model.
		/// </summary>
		private global::H.Database.SqlDataAccess da;

		private Guid _ID;
		private Guid _ParamentID;
		private int? _MsgTypeID;
		private string _Title;
		private string _Author;
		private string _Content;
		private DateTime? _ReleaseData;
		private byte? _Examine;
		private DateTime? _EditTime;
		private byte? _State;
		private string _Description;
		/// <summary>
		/// Each read calls Dictionary.Reader with the current MsgTypeID and converts the result
		/// with ToModel, so nothing is cached; with no MsgTypeID it returns null without any
		/// lookup.
		/// </summary>
		public global::H.Models.Dictionary MsgType
		{
			get
			{
				if (!this.MsgTypeID.HasValue)
					return null;
				return global::H.Models.Dictionary.Reader(this.MsgTypeID.Value).ToModel<global::H.Models.Dictionary>();
			}
		}
		/// <summary>
		/// Reads MsgType up to twice, so a set MsgTypeID causes two lookups; gives an empty string
		/// when there is no type id or MsgType comes back null.
		/// </summary>
		public string MsgTypeName
		{
			get
			{
				if (this.MsgType == null)
					return string.Empty;
				return this.MsgType.Name;
			}
		}
		//自定义方法  获取信息处理状态的
		public static DataTable ThenStateApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort, ExamineType examine)
		{
			// ROW_NUMBER counts from 1 over rows whose examine matches, ordered by ID, and the
			// outer select keeps the inclusive range startIndex to startIndex+recodeSize-1;
			// startIndex 11 with recodeSize 10 returns rows 11 to 20, while startIndex 0 returns
			// only 9.
			string query_template = @"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from Msg where examine=@examine
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;";
			// Only the sort direction is spliced into the text, as the SortOrder member's name,
			// while other values go as parameters; an undefined enum value yields a null name,
			// which string.Format writes as empty text, leaving ORDER BY [ID] in its default
			// ascending order.
			string query_cmdText = string.Format(query_template, System.Enum.GetName(typeof(H.Database.SortOrder), sort));
			using (H.Database.SqlDataAccess da = new DA())
			{
				// Convert.ToByte takes the enum's numeric value and throws OverflowException if it
				// falls outside 0 to 255; the result is the first table of the returned data set.
				return da.ExecuteDataSet(query_cmdText, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize), da.CreateDbParameter("examine", Convert.ToByte(examine))).Tables[0];
			}
		}

		/// <summary>
		/// Counts rows for the same examine filter as ThenStateApartPageQuery, for working out page
		/// totals; the scalar is turned into text and back with int.Parse.
		/// </summary>
		public static int ThenStateApartPageQueryCount(ExamineType examine)
		{
			string query_template = @"select  count(0) as rc from Msg where examine=@examine;";
			using (H.Database.SqlDataAccess da = new DA())
			{
				return int.Parse(da.ExecuteScaler(query_template, da.CreateDbParameter("examine", Convert.ToByte(examine))).ToString());
			}
		}
		/// <summary>
		/// Data access used by Insert, Edit and the instance Remove; assigning one lets several
		/// models or calls share it.
		/// </summary>
		public virtual H.Database.SqlDataAccess DA
		{
			get
			{
				// Unless a value has been assigned, the first read creates an instance and keeps
				// it, so later reads and Dispose share that object.
				return this.da == null ? this.da = new DA() : this.da;
			}
			set
			{
				this.da = value;
			}
		}

		/// <summary>
		///编码
		/// </summary>
		public virtual Guid ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

		/// <summary>
		///范文
		/// </summary>
		public virtual Guid ParamentID
        {
            get { return this._ParamentID; }
            set { this._ParamentID = value; }
        }

		/// <summary>
		///类别
		/// </summary>
		public virtual int? MsgTypeID
        {
            get { return this._MsgTypeID; }
            set { this._MsgTypeID = value; }
        }

		/// <summary>
		///标题
		/// </summary>
		public virtual string Title
        {
            get { return this._Title; }
            set { this._Title = value; }
        }

		/// <summary>
		///作者
		/// </summary>
		public virtual string Author
        {
            get { return this._Author; }
            set { this._Author = value; }
        }

		/// <summary>
		///内容
		/// </summary>
		public virtual string Content
        {
            get { return this._Content; }
            set { this._Content = value; }
        }

		/// <summary>
		///发表时间
		/// </summary>
		public virtual DateTime? ReleaseData
        {
            get { return this._ReleaseData; }
            set { this._ReleaseData = value; }
        }

		/// <summary>
		///审核 1审核 2不通过
		/// </summary>
		public virtual byte? Examine
        {
            get { return this._Examine; }
            set { this._Examine = value; }
        }

		/// <summary>
		///编辑时间
		/// </summary>
		public virtual DateTime? EditTime
        {
            get { return this._EditTime; }
            set { this._EditTime = value; }
        }

		/// <summary>
		///处理状态 0未处理 1已处理
		/// </summary>
		public virtual byte? State
        {
            get { return this._State; }
            set { this._State = value; }
        }

		/// <summary>
		///描述
		/// </summary>
		public virtual string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }
		#endregion

		#region 静态方法
		/// <summary>
		/// 获取范文
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>范文</returns>
		public static Guid GetParamentID(Guid ID)
		{
			// Asks Reader for only this column; no matching row and a DB null both give
			// Guid.Empty, so an empty Guid cannot be told apart from a missing record.
			DataTable dt = Msg.Reader(ID, "ParamentID");
			if (!(dt.Rows.Count > 0))
				return new Guid();
			object retObj = dt.Rows[0]["ParamentID"];
			// The unboxing cast requires the stored value to be a Guid; any other type throws
			// InvalidCastException.
			return Convert.IsDBNull(retObj) ? new Guid() : (Guid) retObj;
		}

		/// <summary>
		/// 获取类别
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>类别</returns>
		public static int? GetMsgTypeID(Guid ID)
		{
			// Same pattern as GetParamentID but returning null; the (int?) cast needs the value
			// boxed as int, so a column of another numeric type would throw.
			DataTable dt = Msg.Reader(ID, "MsgTypeID");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["MsgTypeID"];
			return Convert.IsDBNull(retObj) ? null : (int?)retObj;
		}

		/// <summary>
		/// 获取标题
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>标题</returns>
		public static string GetTitle(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "Title");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["Title"];
			return Convert.IsDBNull(retObj) ? null : (string) retObj;
		}

		/// <summary>
		/// 获取作者
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>作者</returns>
		public static string GetAuthor(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "Author");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["Author"];
			return Convert.IsDBNull(retObj) ? null : (string) retObj;
		}

		/// <summary>
		/// 获取内容
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>内容</returns>
		public static string GetContent(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "Content");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["Content"];
			return Convert.IsDBNull(retObj) ? null : (string) retObj;
		}

		/// <summary>
		/// 获取发表时间
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>发表时间</returns>
		public static DateTime? GetReleaseData(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "ReleaseData");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["ReleaseData"];
			return Convert.IsDBNull(retObj) ? null : (DateTime?)retObj;
		}

		/// <summary>
		/// 获取审核 1审核 2不通过
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>审核 1审核 2不通过</returns>
		public static byte? GetExamine(Guid ID)
		{
			// As with every getter here, the cast needs the column to come back as exactly that
			// CLR type, here byte.
			DataTable dt = Msg.Reader(ID, "Examine");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["Examine"];
			return Convert.IsDBNull(retObj) ? null : (byte?)retObj;
		}

		/// <summary>
		/// 获取编辑时间
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>编辑时间</returns>
		public static DateTime? GetEditTime(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "EditTime");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["EditTime"];
			return Convert.IsDBNull(retObj) ? null : (DateTime?)retObj;
		}

		/// <summary>
		/// 获取处理状态 0未处理 1已处理
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>处理状态 0未处理 1已处理</returns>
		public static byte? GetState(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "State");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["State"];
			return Convert.IsDBNull(retObj) ? null : (byte?)retObj;
		}

		/// <summary>
		/// 获取描述
		/// </summary>
		/// <param name="ID">编码</param>
		/// <returns>描述</returns>
		public static string GetDescription(Guid ID)
		{
			DataTable dt = Msg.Reader(ID, "Description");
			if (!(dt.Rows.Count > 0))
				return null;
			object retObj = dt.Rows[0]["Description"];
			return Convert.IsDBNull(retObj) ? null : (string) retObj;
		}
		/// <summary>
		/// Opens a data access for this single call and disposes it once ModelSqlHelperExtensions
		/// returns; the four methods below follow the same pattern for query, insert, update and
		/// remove.
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsCount<global::H.Models.Msg>(da, queryPropertiesNameAndValue);
		}
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsQuery<global::H.Models.Msg>(da, queryPropertiesNameAndValue);
		}
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsInsert<global::H.Models.Msg>(da, propertiesNameAndValue);
		}
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (DA da = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsUpdate<global::H.Models.Msg>(da, targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da = new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsRemove<global::H.Models.Msg>(da, targetPropertiesNameAndValue);
		}
		/// <summary>
		/// 查询所有记录的行数
		/// </summary>
		/// <returns>总行数</returns>
		public static decimal AllRowsCount()
		{
			 // count(0) counts every row; Convert.ToDecimal turns the scalar into the decimal this
			 // method returns.
			 string cmdText = @"select count(0) from [Msg];";
			using (H.Database.SqlDataAccess da = new DA())
				 return System.Convert.ToDecimal(da.ExecuteScaler(cmdText));
		}
		/// <summary>
		/// 查询所有记录
		/// </summary>
		public static DataTable Query()
		{
			 // Loads the whole table at once with no paging; ApartPageQuery gives a window
			 // instead.
			 string cmdText = @"select * from [Msg] ;";
			using (H.Database.SqlDataAccess da = new DA())
				return da.ExecuteDataSet(cmdText).Tables[0];
		}
		public virtual bool Insert()
		{
			// ID is not in the column list, so this.ID is neither sent nor refreshed after the
			// insert.
			string cmdText = @"insert into [Msg] ([ParamentID],[MsgTypeID],[Title],[Author],[Content],[ReleaseData],[Examine],[EditTime],[State],[Description])
					values (@ParamentID,@MsgTypeID,@Title,@Author,@Content,@ReleaseData,@Examine,@EditTime,@State,@Description);";
            
            // Runs on the shared DA instance, which stays open until Dispose; the result is false
            // only when the call returns -1, so any other value, including 0, counts as success.
            int nFlag = this.DA.ExecuteNonQuery(cmdText,
				this.DA.CreateDbParameter("ParamentID",ParamentID),
				this.DA.CreateDbParameter("MsgTypeID",MsgTypeID),
				this.DA.CreateDbParameter("Title",Title),
				this.DA.CreateDbParameter("Author",Author),
				this.DA.CreateDbParameter("Content",Content),
				this.DA.CreateDbParameter("ReleaseData",ReleaseData),
				this.DA.CreateDbParameter("Examine",Examine),
				this.DA.CreateDbParameter("EditTime",EditTime),
				this.DA.CreateDbParameter("State",State),
				this.DA.CreateDbParameter("Description",Description)
				);
            return nFlag == -1 ? false : true;
		}
		public virtual bool Edit()
		{
			// Every column is overwritten from the current properties, nulls included, so fields
			// not meant to change must already hold their stored values, for example after
			// Reader().
			string cmdText = @"update [Msg] set
						[ParamentID]=@ParamentID
						,[MsgTypeID]=@MsgTypeID
						,[Title]=@Title
						,[Author]=@Author
						,[Content]=@Content
						,[ReleaseData]=@ReleaseData
						,[Examine]=@Examine
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						where 1=1 " + @" and [ID]=@ID ;";
            
			int nFlag = this.DA.ExecuteNonQuery(cmdText,
						this.DA.CreateDbParameter("ID",ID),
						this.DA.CreateDbParameter("ParamentID",ParamentID),
						this.DA.CreateDbParameter("MsgTypeID",MsgTypeID),
						this.DA.CreateDbParameter("Title",Title),
						this.DA.CreateDbParameter("Author",Author),
						this.DA.CreateDbParameter("Content",Content),
						this.DA.CreateDbParameter("ReleaseData",ReleaseData),
						this.DA.CreateDbParameter("Examine",Examine),
						this.DA.CreateDbParameter("EditTime",EditTime),
						this.DA.CreateDbParameter("State",State),
						this.DA.CreateDbParameter("Description",Description)
						);
			return nFlag == -1 ? false : true;
		}
		public virtual bool Remove()
		{
			// Deletes by this.ID through the shared DA, with the same -1 check as Insert.
			string cmdText = @"delete [Msg] where 1=1 " + @" and [ID]=@ID ;";
			int nFlag = this.DA.ExecuteNonQuery(cmdText,
						this.DA.CreateDbParameter("ID",ID)
						);
			return nFlag == -1 ? false : true;
		}
		/// <summary>
		/// Static form of Remove that uses and disposes its own data access instead of DA.
		/// </summary>
		public static bool Remove(Guid ID)
		{
			string cmdText = @"delete [Msg] where 1=1 " + @" and [ID]=@ID ;";
			using (H.Database.SqlDataAccess da = new DA())
			{
				int nFlag = da.ExecuteNonQuery(cmdText,
				da.CreateDbParameter("ID",ID));
				return nFlag == -1 ? false : true;
			}
		}
		/// <summary>
		/// Uses its own data access, not DA, and hands the table to CopyToMyself only when a row
		/// came back; with none the properties stay as they were and false is returned.
		/// </summary>
		public virtual bool Reader()
		{
			string cmdText = @"select * from [Msg] where 1=1 " + @" and ID=@ID ;";
			DataTable dt;
			using (H.Database.SqlDataAccess da = new DA())
			{
				dt = da.ExecuteDataSet(cmdText, 
					da.CreateDbParameter("ID",ID)).Tables[0];
			}
			if(dt.Rows.Count >0)
			{
				this.CopyToMyself<Msg>(dt);
				return true;
			}
			return false;
		}
		public bool IsExists()
		{
			// The batch yields the text 'true' or 'false', which Convert.ToBoolean parses into the
			// result.
			string cmdText = @"if exists (select * from [Msg] where 1=1 " + @" and [ID]=@ID ) select 'true' else select 'false';";
			using (H.Database.SqlDataAccess da = new DA())
			{
		        return Convert.ToBoolean(da.ExecuteScaler(cmdText,
				da.CreateDbParameter("ID",ID)
				));
			}
		}
		/// <summary>
		/// Same existence check for a given ID, without needing a loaded model.
		/// </summary>
		public static bool IsExists(Guid ID)
		{
			string cmdText = @"if exists (select * from [Msg] where 1=1 " + @" and [ID]=@ID ) select 'true' else select 'false';";
			using (H.Database.SqlDataAccess da = new DA())
			{
		        return Convert.ToBoolean(da.ExecuteScaler(cmdText,
				da.CreateDbParameter("ID",ID)));
			}
		}

		/// <summary>
		/// 根据条件读取信息
		/// </summary>
		public static DataTable Reader(Guid ID)
		{
			// Whole row for one ID; the table is empty when nothing matches.
			string cmdText = @"select * from [Msg] where 1=1 " + @" and [ID]=@ID ;";
			using (H.Database.SqlDataAccess da = new DA())
				return da.ExecuteDataSet(cmdText, da.CreateDbParameter("ID",ID)).Tables[0];
		}

		/// <summary>
		/// 根据条件读取信息
		/// </summary>
		public static DataTable Reader(Guid ID, params string[] resultColumns)
		{
			// Builds a bracketed column list, so ("Title", "Author") gives [Title],[Author].
			StringBuilder sb=new StringBuilder();
			for(int i=0; i<resultColumns.Length; i++)
			{
				// Doubling ']' keeps a name inside its brackets, so a]b becomes [a]]b]; a null
				// entry becomes an empty name.
				string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
				if (i==0)
					sb.AppendFormat("[{0}]", column);
				else
					sb.AppendFormat(",[{0}]", column);
			}
			// With no column names the list is empty and the query falls back to *.
			string cmdText = string.Format(@"select {0} from [Msg] where 1=1 " + @" and [ID]=@ID ;", string.IsNullOrEmpty(sb.ToString()) ? "*" : sb.ToString());
			using (H.Database.SqlDataAccess da = new DA())
				return da.ExecuteDataSet(cmdText, da.CreateDbParameter("ID",ID)).Tables[0];
		}

		/// <summary>
		/// 分页方法代码
		/// </summary>
		/// <returns>返回该页的DataTable</returns>
		public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
		{
			// Same paging window as ThenStateApartPageQuery, over all rows with no examine filter.
			string query_template = @"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from Msg
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;";     
			string query_cmdText = string.Format(query_template, System.Enum.GetName(typeof(H.Database.SortOrder), sort));
			using (H.Database.SqlDataAccess da = new DA())
				return da.ExecuteDataSet(query_cmdText, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Without this call, the object held or created by DA is not disposed by this class.
		/// </summary>
		public void Dispose()
		{
			// This disposes the assigned instance, or the one the DA getter created and kept.
			this.DA.Dispose();
		}
		#endregion
	}
}
