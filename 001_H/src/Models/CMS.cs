/*
 * Maps rows of the [CMS] table to objects and back. An instance holds one row's columns: Reader()
 * fills it by ID, and Insert, Edit and Remove write it through a lazily created SqlDataAccess that
 * Dispose releases. The static members open and dispose their own DA per call. They read single
 * columns by ID through Reader(ID, columns), count, page and filter rows, and pass
 * anonymous-object criteria to the ThenPropertiesNameAndValue methods of SqlDataAccess. Two mapped
 * properties load the related MvcSetting and Dictionary rows on first access and cache them.
 */
using H.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace H.Models
{
    /// <summary>
    /// CMS Model.
    /// </summary>
    public class CMS : IDisposable
    {
        /// <summary>
        /// Shared by the instance methods Insert, Edit and Remove. Reader(), IsExists() and the
        /// static methods open their own DA instead.
        /// </summary>
        private H.Database.SqlDataAccess da;
        public virtual H.Database.SqlDataAccess DA
        {
            // The first read creates and stores a new DA, so every later instance call reuses that
            // one object until Dispose.
            get { return da == null ? da = new DA() : da; }
            // A caller-supplied access object replaces the lazy one, and Dispose on this CMS
            // disposes it too.
            set { da = value; }
        }

        #region field properties
        /// <summary>
        /// Key column used by Edit, Remove, Reader and IsExists. Insert does not send it, and the
        /// ID the new row receives is not read back into this instance.
        /// </summary>
        private System.Guid _ID;
        public virtual System.Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// The constructors set this to 0, so a CMS built with new CMS() has a value here rather
        /// than null.
        /// </summary>
        private System.Nullable<int> _MvcSettingTypeID;
        public virtual System.Nullable<int> MvcSettingTypeID
        {
            get { return _MvcSettingTypeID; }
            set { _MvcSettingTypeID = value; }
        }
        private System.Nullable<int> _SourceTypeID;
        public virtual System.Nullable<int> SourceTypeID
        {
            get { return _SourceTypeID; }
            set { _SourceTypeID = value; }
        }
        private string _Title;
        public virtual string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _ImagePath;
        public virtual string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        private string _Overview;
        public virtual string Overview
        {
            get { return _Overview; }
            set { _Overview = value; }
        }
        private System.Guid _Author;
        public virtual System.Guid Author
        {
            get { return _Author; }
            set { _Author = value; }
        }
        /// <summary>
        /// Sort key for ThenCMSTypeApartPageQuery.
        /// </summary>
        private System.Nullable<DateTime> _ReleaseData;
        public virtual System.Nullable<DateTime> ReleaseData
        {
            get { return _ReleaseData; }
            set { _ReleaseData = value; }
        }
        private string _KeyWord;
        public virtual string KeyWord
        {
            get { return _KeyWord; }
            set { _KeyWord = value; }
        }
        private string _Content;
        public virtual string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        private System.Nullable<int> _AccessCount;
        public virtual System.Nullable<int> AccessCount
        {
            get { return _AccessCount; }
            set { _AccessCount = value; }
        }
        private System.Nullable<System.Byte> _State;
        public virtual System.Nullable<System.Byte> State
        {
            get { return _State; }
            set { _State = value; }
        }
        private System.Nullable<DateTime> _EditTime;
        public virtual System.Nullable<DateTime> EditTime
        {
            get { return _EditTime; }
            set { _EditTime = value; }
        }
        private string _Discription;
        public virtual string Discription
        {
            get { return _Discription; }
            set { _Discription = value; }
        }

        #endregion field properties

        #region Mapped routines
        /// <summary>
        /// Gets the MvcSetting mapped by the field MvcSettingTypeID.
        /// </summary>
        private MvcSetting _MvcSettingTypeID_MappedObject = null;
        /// <summary>
        /// On the first get it builds an MvcSetting, copies MvcSettingTypeID into its ID and calls
        /// Reader. Because that happens inside using, Dispose runs on the object right after
        /// loading, yet the field keeps it. Later gets return that same object without querying
        /// again, even if MvcSettingTypeID has since changed. Assigning null through the setter
        /// forces a reload on the next get.
        /// </summary>
        public MvcSetting MvcSettingTypeID_MappedObject
        {
            get
            {
                if (_MvcSettingTypeID_MappedObject == null)
                {
                    using (_MvcSettingTypeID_MappedObject = new MvcSetting())
                    {
                        _MvcSettingTypeID_MappedObject.ID = this.MvcSettingTypeID;
                        _MvcSettingTypeID_MappedObject.Reader();
                    }
                }
                return _MvcSettingTypeID_MappedObject;
            }
            set
            {
                _MvcSettingTypeID_MappedObject = value;
            }
        }

        /// <summary>
        /// Gets the Dictionary mapped by the field SourceTypeID.
        /// </summary>
        private Dictionary _SourceTypeID_MappedObject = null;
        /// <summary>
        /// Works like MvcSettingTypeID_MappedObject, but loads a Dictionary by SourceTypeID. It is
        /// cached the same way and disposed right after Reader.
        /// </summary>
        public Dictionary SourceTypeID_MappedObject
        {
            get
            {
                if (_SourceTypeID_MappedObject == null)
                {
                    using (_SourceTypeID_MappedObject = new Dictionary())
                    {
                        _SourceTypeID_MappedObject.ID = this.SourceTypeID;
                        _SourceTypeID_MappedObject.Reader();
                    }
                }
                return _SourceTypeID_MappedObject;
            }
            set
            {
                _SourceTypeID_MappedObject = value;
            }
        }
        /// <summary>
        /// Fetches only this column through Reader(ID, "MvcSettingTypeID"). It returns null both
        /// when no row has that ID and when the column holds NULL, so callers cannot tell the two
        /// apart.
        /// </summary>
        public static int? GetMvcSettingTypeID(System.Guid ID)
        {
            DataTable Table = Reader(ID, "MvcSettingTypeID");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["MvcSettingTypeID"];
                // The (int?) cast unboxes, so the stored value must be a boxed int. Any other
                // boxed type throws InvalidCastException.
                return (System.Convert.IsDBNull(obj)) ? null : (int?)obj;
            }
            return null;
        }
        public static int? GetSourceTypeID(System.Guid ID)
        {
            DataTable Table = Reader(ID, "SourceTypeID");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["SourceTypeID"];
                return (System.Convert.IsDBNull(obj)) ? null : (int?)obj;
            }
            return null;
        }
        public static string GetTitle(System.Guid ID)
        {
            DataTable Table = Reader(ID, "Title");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["Title"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        public static string GetImagePath(System.Guid ID)
        {
            DataTable Table = Reader(ID, "ImagePath");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["ImagePath"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        public static string GetOverview(System.Guid ID)
        {
            DataTable Table = Reader(ID, "Overview");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["Overview"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        /// <summary>
        /// Guid cannot be null, so a missing row and a NULL column both come back as Guid.Empty.
        /// </summary>
        public static System.Guid GetAuthor(System.Guid ID)
        {
            DataTable Table = Reader(ID, "Author");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["Author"];
                return (System.Convert.IsDBNull(obj)) ? default(System.Guid) : (System.Guid)obj;
            }
            return default(System.Guid);
        }
        public static System.DateTime? GetReleaseData(System.Guid ID)
        {
            DataTable Table = Reader(ID, "ReleaseData");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["ReleaseData"];
                return (System.Convert.IsDBNull(obj)) ? null : (DateTime?)obj;
            }
            return null;
        }
        public static string GetKeyWord(System.Guid ID)
        {
            DataTable Table = Reader(ID, "KeyWord");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["KeyWord"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        public static string GetContent(System.Guid ID)
        {
            DataTable Table = Reader(ID, "Content");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["Content"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        public static int? GetAccessCount(System.Guid ID)
        {
            DataTable Table = Reader(ID, "AccessCount");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["AccessCount"];
                return (System.Convert.IsDBNull(obj)) ? null : (int?)obj;
            }
            return null;
        }
        public static System.Byte? GetState(System.Guid ID)
        {
            DataTable Table = Reader(ID, "State");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["State"];
                return (System.Convert.IsDBNull(obj)) ? null : (System.Byte?)obj;
            }
            return null;
        }
        public static System.DateTime? GetEditTime(System.Guid ID)
        {
            DataTable Table = Reader(ID, "EditTime");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["EditTime"];
                return (System.Convert.IsDBNull(obj)) ? null : (DateTime?)obj;
            }
            return null;
        }
        public static string GetDiscription(System.Guid ID)
        {
            DataTable Table = Reader(ID, "Discription");
            if (Table.Rows.Count > 0)
            {
                object obj = Table.Rows[0]["Discription"];
                return (System.Convert.IsDBNull(obj)) ? null : (string)obj;
            }
            return null;
        }
        /// <summary>
        /// Costs two queries: one to read the foreign key and one to read the MvcSetting row. If
        /// the key is null, the second query is skipped and null is returned.
        /// </summary>
        public static MvcSetting GetMvcSettingTypeID_MappedObject(System.Guid ID)
        {
            int? mvcSettingTypeID = GetMvcSettingTypeID(ID);
            return mvcSettingTypeID.HasValue ? MvcSetting.Reader(mvcSettingTypeID.Value).ToModel<MvcSetting>() : null;
        }
        public static Dictionary GetSourceTypeID_MappedObject(System.Guid ID)
        {
            int? sourceTypeID = GetSourceTypeID(ID);
            return sourceTypeID.HasValue ? Dictionary.Reader(sourceTypeID.Value).ToModel<Dictionary>() : null;
        }
        #endregion Mapped routines

        #region Static thenPropertiesNameAndValue methods

        /// <summary>
        /// Each method in this region forwards the anonymous object, for example new { Title = "x"
        /// }, to SqlDataAccess with CMS as the type argument. The return value is computed before
        /// using disposes the DA.
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            using (H.Database.SqlDataAccess da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<CMS>(queryPropertiesNameAndValue);
        }
        public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (H.Database.SqlDataAccess da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<CMS>(queryPropertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (H.Database.SqlDataAccess da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<CMS>(propertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (H.Database.SqlDataAccess da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<CMS>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (H.Database.SqlDataAccess da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<CMS>(targetPropertiesNameAndValue);
        }
        #endregion Static thenPropertiesNameAndValue methods

        #region Static sql methods
        /// <summary>
        /// count(0) counts every row, and the scalar is converted to decimal. An empty table gives
        /// 0.
        /// </summary>
        public static decimal AllRowsCount()
        {
            string sql = "select count(0) from [CMS];";
            using (H.Database.SqlDataAccess s = new DA())
            {
                return Convert.ToDecimal(s.ExecuteScaler(sql));
            }
        }
        /// <summary>
        /// Loads the whole table into memory in one round trip.
        /// </summary>
        public static DataTable Query()
        {
            string sql = "select * from [CMS] ;";
            using (H.Database.SqlDataAccess s = new DA())
            {
                return s.ExecuteDataSet(sql).Tables[0];
            }
        }
        #endregion Static sql methods

        #region Instance sql methods
        /// <summary>
        /// ID is left out of the column list. Any affected-row count other than -1 returns true.
        /// </summary>
        public virtual bool Insert()
        {
            string sql = @"insert into [CMS] ([MvcSettingTypeID],[SourceTypeID],[Title],[ImagePath],[Overview],[Author],[ReleaseData],[KeyWord],[Content],[AccessCount],[State],[EditTime],[Discription])
					values (@MvcSettingTypeID,@SourceTypeID,@Title,@ImagePath,@Overview,@Author,@ReleaseData,@KeyWord,@Content,@AccessCount,@State,@EditTime,@Discription);";
            // Uses the instance DA, which stays open after this call until Dispose is called on
            // this CMS.
            int count = DA.ExecuteNonQuery(sql, DA.CreateDbParameter("MvcSettingTypeID", this.MvcSettingTypeID), DA.CreateDbParameter("SourceTypeID", this.SourceTypeID), DA.CreateDbParameter("Title", this.Title), DA.CreateDbParameter("ImagePath", this.ImagePath), DA.CreateDbParameter("Overview", this.Overview), DA.CreateDbParameter("Author", this.Author), DA.CreateDbParameter("ReleaseData", this.ReleaseData), DA.CreateDbParameter("KeyWord", this.KeyWord), DA.CreateDbParameter("Content", this.Content), DA.CreateDbParameter("AccessCount", this.AccessCount), DA.CreateDbParameter("State", this.State), DA.CreateDbParameter("EditTime", this.EditTime), DA.CreateDbParameter("Discription", this.Discription)); return count != -1;
        }
        /// <summary>
        /// Overwrites all thirteen data columns of the row whose ID matches, so properties never
        /// set write null, or Guid.Empty for Author. A count of 0, meaning no row matched, still
        /// differs from -1 and so returns true.
        /// </summary>
        public virtual bool Edit()
        {
            string sql = @"update [CMS] set
						[MvcSettingTypeID]=@MvcSettingTypeID
						,[SourceTypeID]=@SourceTypeID
						,[Title]=@Title
						,[ImagePath]=@ImagePath
						,[Overview]=@Overview
						,[Author]=@Author
						,[ReleaseData]=@ReleaseData
						,[KeyWord]=@KeyWord
						,[Content]=@Content
						,[AccessCount]=@AccessCount
						,[State]=@State
						,[EditTime]=@EditTime
						,[Discription]=@Discription
						where 1=1  and [ID]=@ID ;";
            int count = DA.ExecuteNonQuery(sql, DA.CreateDbParameter("ID", this.ID), DA.CreateDbParameter("MvcSettingTypeID", this.MvcSettingTypeID), DA.CreateDbParameter("SourceTypeID", this.SourceTypeID), DA.CreateDbParameter("Title", this.Title), DA.CreateDbParameter("ImagePath", this.ImagePath), DA.CreateDbParameter("Overview", this.Overview), DA.CreateDbParameter("Author", this.Author), DA.CreateDbParameter("ReleaseData", this.ReleaseData), DA.CreateDbParameter("KeyWord", this.KeyWord), DA.CreateDbParameter("Content", this.Content), DA.CreateDbParameter("AccessCount", this.AccessCount), DA.CreateDbParameter("State", this.State), DA.CreateDbParameter("EditTime", this.EditTime), DA.CreateDbParameter("Discription", this.Discription)); return count != -1;
        }
        /// <summary>
        /// Deletes by this instance's ID through the shared instance DA. The static overload below
        /// opens its own DA.
        /// </summary>
        public virtual bool Remove()
        {
            string sql = "delete [CMS] where 1=1  and [ID]=@ID ;";
            int count = DA.ExecuteNonQuery(sql, DA.CreateDbParameter("ID", this.ID)); return count != -1;
        }
        public static bool Remove(System.Guid ID)
        {
            string sql = "delete [CMS] where 1=1  and [ID]=@ID ;";
            using (H.Database.SqlDataAccess s = new DA())
            {
                int count = s.ExecuteNonQuery(sql, s.CreateDbParameter("ID", ID)); return count != -1;
            }
        }

        /// <summary>
        /// Reader data by column[ID]
        /// </summary>
        public virtual bool Reader()
        {
            // Uses a fresh DA rather than the instance DA, so this works even on an instance whose
            // DA was never touched.
            string sql = "select * from [CMS] where 1=1  and ID=@ID ;";
            DataTable dt;
            using (H.Database.SqlDataAccess s = new DA())
            {
                dt = s.ExecuteDataSet(sql, s.CreateDbParameter("ID", ID)).Tables[0];
            }
            // No matching row returns false and leaves every property unchanged.
            if (dt.Rows.Count > 0)
            {
                // ModelConvert.CopyToMyself fills this instance's properties from the loaded
                // table.
                ModelConvert.CopyToMyself<CMS>(this, dt);
                return true;
            }
            else { return false; }
        }
        public bool IsExists()
        {
            // The batch selects the text 'true' or 'false', which Convert.ToBoolean parses into a
            // bool.
            string sql = "if exists (select * from [CMS] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (H.Database.SqlDataAccess s = new DA())
            {
                return Convert.ToBoolean(s.ExecuteScaler(sql, s.CreateDbParameter("ID", ID)));
            }
        }
        public static bool IsExists(System.Guid ID)
        {
            string sql = "if exists (select * from [CMS] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (H.Database.SqlDataAccess s = new DA())
            {
                return Convert.ToBoolean(s.ExecuteScaler(sql, s.CreateDbParameter("ID", ID)));
            }
        }
        /// <summary>
        /// Reader data by column[ID]
        /// </summary>
        public static DataTable Reader(System.Guid ID)
        {
            string sql = "select * from [CMS] where 1=1  and [ID]=@ID ;";
            using (H.Database.SqlDataAccess s = new DA())
            {
                return s.ExecuteDataSet(sql, s.CreateDbParameter("ID", ID)).Tables[0];
            }
        }
        /// <summary>
        /// Reader data by column[ID]
        /// </summary>
        public static DataTable Reader(System.Guid ID, params string[] resultColumns)
        {
            // Joins the requested names into a bracketed list. For example, ("Title", "Content")
            // becomes "[Title],[Content]". The names go into the SQL text as given, and only ID is
            // passed as a parameter.
            StringBuilder sbColumns = new StringBuilder();
            for (int i = 0; i < resultColumns.Length; i++)
            {
                if (i == 0) sbColumns.AppendFormat("[{0}]", resultColumns[i]);
                else sbColumns.AppendFormat(",[{0}]", resultColumns[i]);
            }
            // With no column names the list is empty, so the query falls back to "*" and returns
            // every column.
            string sql = string.Format("select {0} from [CMS] where 1=1  and [ID]=@ID ;", string.IsNullOrEmpty(sbColumns.ToString()) ? "*" : sbColumns.ToString());
            using (H.Database.SqlDataAccess s = new DA())
            {
                return s.ExecuteDataSet(sql, s.CreateDbParameter("ID", ID)).Tables[0];
            }
        }
        /// <summary>
        /// ROW_NUMBER starts at 1, so startIndex is a 1-based row number. For example, startIndex
        /// 11 and recodeSize 10 return rows 11 to 20 ordered by [ID]. The SortOrder member's name
        /// is pasted after ORDER BY, so it must be a keyword SQL accepts there. Each result also
        /// carries an extra Row column.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort)
        {
            string sql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from CMS
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
            using (H.Database.SqlDataAccess s = new DA())
            {
                return s.ExecuteDataSet(sql, s.CreateDbParameter("startIndex", startIndex), s.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }
        }
        #endregion Instance sql methods

        #region IDisposable 成员
        /// <summary>
        /// Reading DA through its getter creates a DA when none exists, so disposing a CMS that
        /// never touched the database still builds one and then disposes it.
        /// </summary>
        public void Dispose()
        {
            this.DA.Dispose();
        }
        #endregion

        /// <summary>
        /// 获取当前栏目名
        /// </summary>
        public string MvcSettingTypeName
        {
            // The first read triggers the lazy load of MvcSettingTypeID_MappedObject. A
            // default-constructed CMS has ID 0, so it looks up MvcSetting 0 rather than returning
            // empty.
            get
            {
                return MvcSettingTypeID.HasValue ?
                    MvcSettingTypeID_MappedObject.Name :
                    string.Empty;
            }
        }
        /// <summary>
        /// 文章来源
        /// </summary>
        public string SourceTypeName
        {
            get
            {
                // Calls Dictionary.GetName on every read and does not use the cached
                // SourceTypeID_MappedObject.
                return SourceTypeID.HasValue ?
                    H.Models.Dictionary.GetName(SourceTypeID.Value) :
                    string.Empty;
            }
        }




        /// <summary>
        /// Chains to the int constructor, so MvcSettingTypeID starts at 0 instead of null.
        /// </summary>
        public CMS()
            : this(0)
        {

        }
        public CMS(int mvcSettingTypeID)
        {
            this.MvcSettingTypeID = mvcSettingTypeID;
        }
        /// <summary>
        /// CMS 演示
        /// </summary>
        public void UpdateDemo()
        {
            // The first anonymous object selects the target rows and the second lists the columns
            // to change, both sent through the instance DA.
            this.DA.ThenPropertiesNameAndValueExecuteIsUpdate<CMS>(new { ID = 1 }, new { title = "test!", content = "测试一下！" });
        }

        /// <summary>
        /// 获取指定栏目和类型的文章数量
        /// </summary>
        /// <param name="mvcSettingTypeID">栏目</param>
        /// <param name="sourcesTypeID">类型</param>
        /// <returns>文章数量</returns>
        public static int ThenTypesCount(int? mvcSettingTypeID, int? sourcesTypeID)
        {
            // Each null argument drops its condition. For example, (3, null) runs "select count(0)
            // from CMS where 1=1 and mvcSettingTypeID=@mvcSettingTypeID", and (null, null) counts
            // all rows. The leading 1=1 lets every condition start with " and".
            StringBuilder sb = new StringBuilder("select count(0) from CMS where 1=1");
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            if (mvcSettingTypeID != null)
            {
                sb.Append(" and mvcSettingTypeID=@mvcSettingTypeID");
                sqlParams.Add(new SqlParameter("mvcSettingTypeID", mvcSettingTypeID));
            }
            if (sourcesTypeID != null)
            {
                sb.Append(" and SourceTypeID=@sourcesTypeID");
                sqlParams.Add(new SqlParameter("sourcesTypeID", sourcesTypeID));
            }
            string sql = sb.ToString();
            using (DA da = new DA())
            {
                return Convert.ToInt32(da.ExecuteScaler(sql, sqlParams.ToArray()));
            }
        }
        /// <summary>
        /// 获取指定栏目和类型的文章
        /// </summary>
        /// <param name="mvcSettingTypeID">栏目</param>
        /// <param name="sourcesTypeID">类型</param>
        /// <returns>文章</returns>
        public static DataTable ThenTypesQuery(int? mvcSettingTypeID, int? sourcesTypeID)
        {
            // Applies the same optional filters as ThenTypesCount but returns the matching rows
            // instead of their count.
            StringBuilder sb = new StringBuilder("select * from CMS where 1=1");
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            if (mvcSettingTypeID != null)
            {
                sb.Append(" and mvcSettingTypeID=@mvcSettingTypeID");
                sqlParams.Add(new SqlParameter("mvcSettingTypeID", mvcSettingTypeID));
            }
            if (sourcesTypeID != null)
            {
                sb.Append(" and SourceTypeID=@sourcesTypeID");
                sqlParams.Add(new SqlParameter("sourcesTypeID", sourcesTypeID));
            }
            string sql = sb.ToString();
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql, sqlParams.ToArray()).Tables[0];
            }
        }
        /// <summary>
        /// 获取CMS栏目文章个数。
        /// </summary>
        /// <returns></returns>
        public static int ThenCMSTypeCount(int mvcSettingTypeID)
        {
            // Unlike ThenTypesCount, the category is required here and there is no source filter.
            string sql = "select count(0) from CMS where mvcSettingTypeID = @mvcSettingTypeID;";
            using (DA da = new DA())
            {
                return Convert.ToInt32(da.ExecuteScaler(sql, da.CreateDbParameter("mvcSettingTypeID", mvcSettingTypeID)));
            }
        }
        /// <summary>
        /// 获取CMS栏目文章对象。
        /// </summary>
        /// <returns></returns>
        public static DataTable ThenCMSTypeApartPageQuery(int startIndex, int recodeSize, H.Database.SortOrder sort, int mvcSettingTypeID)
        {
            // Pages within one category ordered by ReleaseData. For example, startIndex 1 and
            // recodeSize 5 with a descending SortOrder member return that category's five rows
            // with the latest release dates, plus the Row column.
            string sql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  ReleaseData {0} )AS Row, * from CMS where mvcSettingTypeID = @mvcSettingTypeID
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(H.Database.SortOrder), sort));
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("mvcSettingTypeID", mvcSettingTypeID), da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }
        }
    }
}
