/*
 * Reads and writes rows of the Dictionary table, whose KeyNumber codes form a tree where each
 * level appends TYPESPAN digits to its parent's code, for example parent "10" with children "1001"
 * and "1002". Static members open a new DA inside a using block on every call. The instance
 * methods Insert, Edit and Remove instead run on the one DA held in the da field, which is created
 * on first read of the DA property and released by Dispose. Single-column getters such as
 * GetKeyNumber go through the column-list Reader overload. The tree helpers chain GetKeyNumber,
 * ThenKeyNumberReaderChilds and GetNewChildKeyNumber to list or number children, while the
 * select-list builders load the whole table with Query and filter it in memory with
 * KeyNumberHelper.
 */
using H;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Linq;
using H.Database;
using System.Web.Mvc;

namespace H.Models
{
	/// <summary>
	/// Implements IDisposable to release the DA held for instance methods; static members dispose
	/// their own DA at the end of each call.
	/// </summary>
	public class Dictionary :IDisposable
	{
        /// <summary>
        /// keyNumber显示长度，一般是总长除2
        /// </summary>
        public const int TYPESPAN = 2;
        /// <summary>
        /// Largest child number one level can hold: 99 when levels are two digits wide and 9
        /// otherwise, so with TYPESPAN fixed at 2 this is 99.
        /// </summary>
        public const int CHILDTYPEMAX = Dictionary.TYPESPAN == 2 ? 99 : 9;

        /// <summary>
        /// Root-level codes for three fixed branches, exposed read-only through the static
        /// properties below.
        /// </summary>
        private const string CMSTYPEKEYNUMBER = "10";

        private const string SOURCETYPEKEYNUMBER = "11";

        private const string MSGTYPEKEYNUMBER = "12";

        /// <summary>
        /// Backing store for the DA property; it stays null until first read and is then the object
        /// that Insert, Edit, Remove and Dispose all use.
        /// </summary>
        private SqlDataAccess da;
        /// <summary>
        /// Nullable so that an instance with no ID set can be recognised; Reader() checks HasValue
        /// before querying.
        /// </summary>
        private Nullable<int> id;
        private string keyNumber;
        private string name;
        private Nullable<System.DateTime> editTime;
        private Nullable<byte> state;
        private string description;
        private Nullable<bool> enable;
        /// <summary>
		/// CMS编码
		/// </summary>
		public static string CMSTypeKeyNumber
        {
            get { return CMSTYPEKEYNUMBER; }
        }
        /// <summary>
		/// CMS来源
		/// </summary>
		public static string SourceTypeKeyNumber
        {
            get { return SOURCETYPEKEYNUMBER; }
        }
        /// <summary>
		/// CMS栏目
		/// </summary>
		public static string MsgTypeKeyNumber
        {
            get { return MSGTYPEKEYNUMBER; }
        }
        public static int? GetID(string keyNumber)
        {
            // Matches the code exactly and takes the first row returned; no ordering is given, so
            // with duplicate codes the database decides which row is used.
            string commandText = @"select top 1 * from Dictionary where keyNumber=@keyNumber;";
            Dictionary dic;
            using (DA da = new DA())
            {
                dic = da.ExecuteDataSet(commandText, da.CreateDbParameter("keyNumber", keyNumber)).Tables[0].ToModel<Dictionary>();
            }
            // When ToModel yields null, as this check allows, the method returns null instead of
            // failing on dic.ID.
            return dic == null ? null : dic.ID;
        }
        
        public static IEnumerable<SelectListItem> ToMVCSelectListItem(int id)
        {
            IEnumerable<SelectListItem> collection; 
            // An ID with no row, or a row whose KeyNumber is NULL, gives null here, so the method
            // throws before any list is built.
            var keyNumber = GetKeyNumber(id);
            if (string.IsNullOrEmpty(keyNumber)) throw new Exception("未获取数据词典编号");

            // Query has already loaded every row; the filter and projection run in memory, lazily,
            // each time the returned sequence is enumerated, and a.ID.Value expects every row to
            // have an ID.
            collection = Query().ToModels<Dictionary>()
                                        .Where(a => KeyNumberHelper.IsChildKeyNumber(TYPESPAN, keyNumber, a.KeyNumber))
                                        .Select(a=> new SelectListItem(){Value=a.ID.Value.ToString(),Text= KeyNumberHelper.GetTreeNodeText(a.KeyNumber, a.Name,TYPESPAN)});
            return collection;
        }
        /// <summary>
        /// 获取指定keyNumber层次的类型集合
        /// </summary>
        /// <param name="keyNumber"></param>
        /// <returns></returns>
        public static IEnumerable<SelectListItem> ToMVCSelectListItem(string keyNumber)
        {
            // Rejects codes shorter than one level, such as "1"; a null argument fails on the
            // Length read instead.
            if (keyNumber.Length < TYPESPAN) throw new Exception("数据词典编号长度不能小于" + TYPESPAN);
            var temp = Query().ToModels<Dictionary>();
            return temp
                .Where(a => KeyNumberHelper.IsChildKeyNumber(TYPESPAN, keyNumber, a.KeyNumber))
                     .Select(a => new SelectListItem() { Value = a.ID.Value.ToString(), Text = KeyNumberHelper.GetTreeNodeText(a.KeyNumber, a.Name, TYPESPAN) });
        }
        public static IEnumerable<SelectListItem> ToMVCSelectListItemThenRoot()
        {
            // Passing null makes the child query use the pattern "__", so only top-level entries
            // such as "10", "11" and "12" are listed, shown by plain name without tree formatting.
            var collection = ThenKeyNumberReaderChilds(null)
                                     .ToModels<Dictionary>()
                                        .Select(a=> new SelectListItem(){Value=a.ID.Value.ToString(),Text=a.Name});
            return collection;
        }
        public override string ToString()
        {
            return string.Format("keyNumber:{0}|Name:{1}|ID:{2})",KeyNumber,Name, ID);
        }
        /// <summary>
        /// 注意，竟然对id(keynumber)进行parent下级查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable ThenIDReaderChilds(int id)
        {
            // An unknown ID gives a null key, which the called method turns into "", so the result
            // is the top-level rows rather than an empty table.
            return ThenKeyNumberReaderChilds(GetKeyNumber(id));
        }
        public static DataTable ThenKeyNumberReaderChilds(string keyNumber)
        {
            // Null and "" both stand for the root, so a root query matches codes that are exactly
            // two characters long.
            if (keyNumber == null) keyNumber = "";
            string commandText = @"select * from Dictionary where keyNumber like @childKeyNumber order by keyNumber;";
            using (DA da = new DA())
            {
                // Each '_' in LIKE matches one character, so parent "10" gives the pattern "10__",
                // which returns "1001" but neither "10" itself nor "100101". Sorting by keyNumber
                // puts the highest sibling last, which GetNewChildKeyNumber relies on.
                return da.ExecuteDataSet(commandText, da.CreateDbParameter("childKeyNumber", keyNumber + "__")).Tables[0];
            }
        }
        public static int? GetTopID()
        {
            string commandText = @"select top 1 id from Dictionary  ;";
            using (DA da = new DA())
            {
                object scalerTemp = da.ExecuteScaler(commandText);
                // A null scalar, as from an empty table, gives null; any other value is converted
                // to int.
                int? id = scalerTemp == null ? null : (int?)Convert.ToInt32(scalerTemp);
                return id;
            }
        }
        /// <summary>
        /// 获得新下级keyNumber的编号
        /// </summary>
        /// <param name="parementKeyNumber"></param>
        /// <returns></returns>
        public static string GetNewChildKeyNumber(string parementKeyNumber)
        {
            // Rows arrive sorted by keyNumber, so the last row holds the highest existing sibling
            // code.
            DataTable child = ThenKeyNumberReaderChilds(parementKeyNumber);

            StringBuilder sb = new StringBuilder();
            // Builds the first-child suffix from TYPESPAN-1 zeros followed by "1", which is "01"
            // when TYPESPAN is 2.
            for (int i = 0; i < TYPESPAN; i++)
            {
                if (i == TYPESPAN - 1)
                    sb.Append("1");
                else
                    sb.Append("0");
            }
            if (child.Rows.Count > 0)
            {
                // Example: parent "10" with children "1001" to "1003" takes "1003", and the next
                // line turns it into "1004". Because the code is parsed as an int, any value above
                // Int32.MaxValue makes int.Parse throw.
                string newKeyNumber = child.Rows[child.Rows.Count - 1]["KeyNumber"].ToString();
                newKeyNumber = (int.Parse(newKeyNumber) + 1).ToString();
                // This throws when the incremented number no longer fits below the parent: it
                // gains a digit beyond the parent length plus TYPESPAN (parent "99" with last child
                // "9999" gives "10000"), or it carries into the parent part (parent "10" with last
                // child "1099" gives "1100", a code under "11").
                if (newKeyNumber.Length - parementKeyNumber.Length > TYPESPAN || !newKeyNumber.StartsWith(parementKeyNumber))
                    throw new Exception("新的KeyNumber已经超出了制定的长度，请增大编号长度");
                return newKeyNumber;
            }
            else
            {
                // No children yet: parent "10" gives "1001", and an empty parent gives "01".
                return parementKeyNumber + sb.ToString();
            }
        }

        /// <summary>
        /// 冻结开关
        /// </summary>
        /// <param name="id"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        public static bool ChangEnable(int id, bool enable)
        {
            // EditTime is set by the server clock here, unlike Edit, which writes whatever
            // EditTime the instance holds.
            string commandText = @"update [Dictionary] set		 
						[Enable]=@enable
						,[EditTime]=getdate()
						where 1=1  and [ID]=@ID ;";
            int result;
            using (DA da = new DA())
            {
                result = da.ExecuteNonQuery(commandText
                        , da.CreateDbParameter("ID", id)
                        , da.CreateDbParameter("enable", enable));
            }
            // Only -1 from ExecuteNonQuery counts as failure; an ID that matches no row affects
            // zero rows and still returns true.
            return result == -1 ? false : true;
        }
		
    /// <summary>
    /// When no instance has been set, the first read creates a DA and stores it, so later reads
    /// share that object.
    /// </summary>
    public virtual SqlDataAccess DA{get{return da==null?da=new DA():da;}set{this.da=value;}}
    /// <summary>
    /// 注释：[数据字典ID]。
    /// </summary>
    /// <remarks>
    /// column: [ID][int]
    /// </remarks>
    public virtual Nullable<int> ID {get{return id;}set{id = value;}}
    /// <summary>
    /// 注释：[关键字码]。
    /// </summary>
    /// <remarks>
    /// column: [KeyNumber][nchar](16)
    /// </remarks>
    public virtual string KeyNumber {get{return keyNumber;}set{keyNumber = value;}}
    /// <summary>
    /// 注释：[编号]头部后4位为节点类型。
    /// </summary>
    /// <remarks>
    /// column: [Name][nvarchar](128)
    /// </remarks>
    public virtual string Name {get{return name;}set{name = value;}}
    /// <summary>
    /// 注释：[编辑时间]。
    /// </summary>
    /// <remarks>
    /// column: [EditTime][datetime]
    /// </remarks>
    public virtual Nullable<System.DateTime> EditTime {get{return editTime;}set{editTime = value;}}
    /// <summary>
    /// 注释：[状态]信息状态（发布，存档，草稿，提交审核）。
    /// </summary>
    /// <remarks>
    /// column: [State][tinyint]
    /// </remarks>
    public virtual Nullable<byte> State {get{return state;}set{state = value;}}
    /// <summary>
    /// 注释：[描述]。
    /// </summary>
    /// <remarks>
    /// column: [Description][nvarchar](128)
    /// </remarks>
    public virtual string Description {get{return description;}set{description = value;}}
    /// <summary>
    /// 注释：[可用性]可用性对字段设置为1，显示记录，对字段设置为0，冻结记录。缺省为1。。
    /// </summary>
    /// <remarks>
    /// column: [Enable][bit]
    /// </remarks>
    public virtual Nullable<bool> Enable {get{return enable;}set{enable = value;}}
        #region Select
        /// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static string GetKeyNumber(int ID)
        {
            
            // Selects only the KeyNumber column for this ID; an empty table means no row has that
            // ID.
            DataTable dt = Reader(ID,"KeyNumber");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["KeyNumber"];
                // A NULL column maps to null; each getter below repeats this pattern, with a cast
                // that matches its column type.
                return Convert.IsDBNull(reader) ? null : (string)reader;

            }
            return null;
        }
		/// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static string GetName(int ID)
        {
            
            DataTable dt = Reader(ID,"Name");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["Name"];
                return Convert.IsDBNull(reader) ? null : (string)reader;

            }
            return null;
        }
		/// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static Nullable<DateTime> GetEditTime(int ID)
        {
            
            DataTable dt = Reader(ID,"EditTime");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["EditTime"];
                // Unboxing a boxed DateTime directly to Nullable<DateTime> is allowed in C#, so
                // this cast succeeds for any non-NULL value.
                return Convert.IsDBNull(reader) ? null : (Nullable<DateTime>)reader;

            }
            return null;
        }
		/// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static Nullable<byte> GetState(int ID)
        {
            
            DataTable dt = Reader(ID,"State");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["State"];
                // The tinyint column arrives as a boxed byte, which is why the cast targets
                // Nullable<byte>.
                return Convert.IsDBNull(reader) ? null : (Nullable<byte>)reader;

            }
            return null;
        }
		/// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static string GetDescription(int ID)
        {
            
            DataTable dt = Reader(ID,"Description");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["Description"];
                return Convert.IsDBNull(reader) ? null : (string)reader;

            }
            return null;
        }
		/// <summary>
		/// 可公共调用
		/// </summary>
		/// <param name="ID"></param>
        /// <returns></returns>
        public static Nullable<bool> GetEnable(int ID)
        {
            
            DataTable dt = Reader(ID,"Enable");
            if(dt.Rows.Count>0)
            {
                object reader=dt.Rows[0]["Enable"];
                return Convert.IsDBNull(reader) ? null : (Nullable<bool>)reader;

            }
            return null;
        }
		
		#endregion
		/// <summary>
		/// 返回受影响行数
		/// <param name="queryPropertiesNameAndValue">
		///  要求属性的顺序与数据库相同
		/// </param>
		/// <returns></returns>
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
		{
			// This using has no braces, so the DA is disposed as soon as the helper returns. The
			// four wrappers below follow the same shape, each passing the caller's object
			// unchanged to ModelSqlHelperExtensions.
			using (DA da=new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsCount<Dictionary>(da,queryPropertiesNameAndValue);
		}
		/// <summary>
		/// 返回
		/// <param name="queryPropertiesNameAndValue">
		/// 要求属性的顺序与数据库相同
		/// </param>
		/// </summary>
		public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
		{
			using (DA da=new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsQuery<Dictionary>(da,queryPropertiesNameAndValue);
		}
		/// <summary>
		/// 
		/// <param name="propertiesNameAndValue">
		/// 要求属性的顺序与数据库相同
		/// </param>
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
		{
			using (DA da=new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsInsert<Dictionary>(da,propertiesNameAndValue);
		}
		/// <summary>
		/// 
		/// <param name="targetPropertiesNameAndValue">
		/// 要求属性的顺序与数据库相同
		/// </param>
		/// <param name="changePropertiesNameAndValue">
		/// 要求属性的顺序与数据库相同
		/// </param>
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue,object changePropertiesNameAndValue)
		{
			using (DA da=new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsUpdate<Dictionary>(da,targetPropertiesNameAndValue,changePropertiesNameAndValue);
		}
		/// <summary>
		/// 
		/// <param name="targetPropertiesNameAndValue">
		/// </param>
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
		{
			using (DA da=new DA())
			return ModelSqlHelperExtensions.ThenPropertiesNameAndValueExecuteIsRemove<Dictionary>(da,targetPropertiesNameAndValue);
		}
        /// <summary>
        /// 公共调用
        /// </summary>
        /// <returns></returns>
        public static decimal AllRowsCount()
        {
            // count(0) counts every row, and the int result is converted to decimal for the
            // caller.
            string commandText = @"select count(0) from [Dictionary];";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(commandText));
            }
        }
        /// <summary>
		/// 公共调用
		/// </summary>
		/// <returns></returns>
        public static DataTable Query()
        {
            // Loads the entire table into memory; both ToMVCSelectListItem overloads filter this
            // result.
            string commandText = @"select * from [Dictionary] ;";
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(commandText).Tables[0];
            }
        }
		/// <summary>
		/// 实例方法
		/// <remarks> 
		/// 插入记录完整参数
		/// </remarks>
		/// </summary>
		public virtual bool Insert()
		{
				// ID is not written, and nothing reads a new one back, so the instance's ID keeps
				// whatever value it had before.
				string commandText = @"insert into [Dictionary] ([KeyNumber],[Name],[EditTime],[State],[Description],[Enable])
					values (@KeyNumber,@Name,@EditTime,@State,@Description,@Enable);";
				int result = this.DA.ExecuteNonQuery(commandText
				, DA.CreateDbParameter("KeyNumber", KeyNumber)
				, DA.CreateDbParameter("Name", Name)
				, DA.CreateDbParameter("EditTime", EditTime)
				, DA.CreateDbParameter("State", State)
				, DA.CreateDbParameter("Description", Description)
				, DA.CreateDbParameter("Enable", Enable)
				);
			return result == -1 ? false : true;
		}

		/// <summary>
		/// 实例方法
		/// <remarks>
		/// 所有字段的值更新完整参数 
		/// 基础语句适用字段：[ID]
		/// </remarks>
		/// </summary>
		public virtual bool Edit()
		{
				// Overwrites every column with the instance's values, nulls included, so a record
				// being partly changed should be loaded with Reader() first.
				string commandText = @"update [Dictionary] set
						[KeyNumber]=@KeyNumber
						,[Name]=@Name
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						,[Enable]=@Enable
						where 1=1  and [ID]=@ID ;";
            int result = this.DA.ExecuteNonQuery(commandText, DA.CreateDbParameter("ID", ID), DA.CreateDbParameter("KeyNumber", KeyNumber), DA.CreateDbParameter("Name", Name), DA.CreateDbParameter("EditTime", EditTime), DA.CreateDbParameter("State", State), DA.CreateDbParameter("Description", Description), DA.CreateDbParameter("Enable", Enable));
            return result == -1 ? false : true;
		}
		/// <summary>
		/// 实例方法
		/// <remarks> 
		/// 删除记录基础参数 
		/// 基础语句适用字段：[ID]
		/// </remarks> 
		/// </summary>
		public virtual bool Remove()
		{
				string commandText = @"delete [Dictionary] where 1=1  and [ID]=@ID ;";
				// Runs on the shared DA like Insert and Edit; disposing the instance releases it.
				int result = this.DA.ExecuteNonQuery(commandText
						, DA.CreateDbParameter("ID", ID)
						);
			return result == -1 ? false : true;
		}
		/// <summary>
		/// 公共调用
		/// <remarks> 
		/// 删除记录基础参数 
		/// </remarks>
		/// </summary>
		public static bool Remove(int ID)
		{
            // Static counterpart of the instance Remove; it opens and disposes its own DA, so no
            // instance is needed.
            string commandText = @"delete [Dictionary] where 1=1  and [ID]=@ID ;";
            using (SqlDataAccess da = new DA())
            {
                int result = da.ExecuteNonQuery(commandText, da.CreateDbParameter("ID", ID));
                return result == -1 ? false : true;
            }
		}
		/// <summary>
		/// 实例方法
		/// <remarks>
		/// 读取记录完整参数
		/// </remarks>
		/// </summary>
		public virtual bool Reader()
		{
			// With no ID nothing is queried: the instance is handed to ModelConvert.CopyToMyself
			// together with a fresh Dictionary, and the method returns false.
			if(!this.ID.HasValue)
			{
				ModelConvert.CopyToMyself<Dictionary>(this, new Dictionary());
				return false;
			}

			string commandText = @"select * from [Dictionary] where 1=1  and ID=@ID ;";
				DataTable dt;
        // Opens its own DA rather than this.DA, so reading never creates the instance's shared DA.
        using (SqlDataAccess da = new DA())
        {
            dt = da.ExecuteDataSet(commandText, da.CreateDbParameter("ID", ID)).Tables[0];
        }
            if (dt.Rows.Count > 0)
            {
                // Copies the found row into this instance; when no row matches, the fields stay as
                // they were and the method returns false.
                ModelConvert.CopyToMyself<Dictionary>(this, dt);
                return true;
            }
			return false;
		}
        /// <summary>
		/// 公共调用
		/// </summary>
		/// <returns></returns>
        public bool IsExists()
        {
            // The batch selects the text 'true' or 'false', which Convert.ToBoolean parses into
            // the result.
            string commandText = @"if exists (select * from [Dictionary] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(commandText, da.CreateDbParameter("ID", ID)));
            }
        }
		/// <summary>
		/// 公共调用
		/// </summary>
		/// <returns></returns>
        public static bool IsExists(int ID)
        {
            string commandText = @"if exists (select * from [Dictionary] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(commandText, da.CreateDbParameter("ID", ID)));
            }
        }
		/// <summary>
		/// 公共调用
		/// <returns></returns>
		/// </summary>
		public static DataTable Reader(int ID)
		{
            string commandText = @"select * from [Dictionary] where 1=1  and [ID]=@ID ;";
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(commandText, da.CreateDbParameter("ID", ID)).Tables[0];
            } 
		}
		/// <summary>
		/// 公共调用
		/// <returns></returns>
		/// </summary>
		public static DataTable Reader(int ID,params string[] resultColumns)
		{
			// Builds a bracketed column list, so the arguments "KeyNumber" and "Name" become
			// "[KeyNumber],[Name]".
			StringBuilder sb=new StringBuilder();
			for(int i=0;i<resultColumns.Length;i++)
			{
				// A ']' inside a name is doubled so that the name stays a single bracketed
				// identifier; a null entry becomes "[]".
				string column = (resultColumns[i] ?? "").Replace("]", "]]");
				if(i==0)
				sb.AppendFormat("[{0}]",column);
				else
				sb.AppendFormat(",[{0}]",column);
			}
			// When no column names are given, the list is empty and every column is selected
			// instead.
			string commandText = String.Format(@"select {0} from [Dictionary] where 1=1  and [ID]=@ID ;",string.IsNullOrEmpty(sb.ToString())?"*":sb.ToString());

            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(commandText, da.CreateDbParameter("ID", ID)).Tables[0];
            }
		}

		/// <summary>
		/// 公共调用
		/// </summary>
		public static DataTable ApartPageQuery(int startIndex,int recodeSize,H.Database.SortOrder sort)
		{
			// ROW_NUMBER starts at 1, so startIndex is 1-based: startIndex 11 with recodeSize 10
			// returns Row 11 to 20. The enum name is placed in ORDER BY, and each result row also
			// carries the Row column.
			string commandText = String.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from Dictionary
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;",Enum.GetName(typeof(H.Database.SortOrder),sort));
            using (SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(commandText, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }
		}
        public void Dispose()
        {
            // Reads through the DA property, so if no DA existed yet, one is created here and then
            // disposed.
            this.DA.Dispose();
        }
	}
}
