/*
 * Reads and writes rows of the MvcSetting table, whose rows are menu entries that carry routing
 * fields, and builds menu lists from them. Static methods each open their own DA inside a using
 * block for one query. The instance methods Insert, Edit and Remove share the one instance held by
 * the DA property until Dispose is called. The menu tree is stored in the MenuSequence string: a
 * child's value is its parent's value plus TYPESPAN more characters, and the tree queries match on
 * that with SQL LIKE patterns or KeyNumberHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace H.Models
{
    public class MvcSetting : IDisposable
    {
        #region 属性

        /// <summary>
        /// 项目菜单逻辑中设计的一种垂边目录的层数
        /// </summary>
        public const int TYPESPAN = 2;
        /// <summary>
        /// 项目菜单逻辑中设计的子菜单最大数量
        /// </summary>
        public const int CHILDTYPEMAX = 99;

        /// <summary>
        /// Returns an empty string when MTypeID is null. Otherwise it reads the Name of the mapped
        /// Dictionary, and the first such read triggers the lazy load in MTypeID_MappedObject.
        /// </summary>
        public string MTypeName
        {
            get { return this.MTypeID.HasValue ? this.MTypeID_MappedObject.Name : string.Empty; }
        }

        #endregion

        #region 方法
        /// <summary>
        /// Query runs at once, but Select is deferred, so the Text values are built only when the
        /// result is enumerated. Each enumeration builds them again, and MTypeName may then read
        /// the mapped type for each row. Text is the tree-node text from KeyNumber and Name, with
        /// the type name in parentheses after it.
        /// </summary>
        public static IEnumerable<System.Web.Mvc.SelectListItem> ToMVCSelectListItem()
        {
            IEnumerable<System.Web.Mvc.SelectListItem> select
                      = Query().ToModels<MvcSetting>()
                      .Select((a) => { return new System.Web.Mvc.SelectListItem { Value = a.ID.Value.ToString(), Text = H.KeyNumberHelper.GetTreeNodeText(a.KeyNumber, a.Name) + string.Format("({0})", a.MTypeName) }; });
            return select;
        }
        /// <summary>
        /// Returns the rows whose Enable equals the flag, in MenuSequence order. Because
        /// MenuSequence is a string, the sort is by character, so "0001", "000101", "0002" come in
        /// that order and each child sits right after its parent.
        /// </summary>
        public static DataTable ThenMenuSequenceQuery(bool enable)
        {
            string sql = "select * from MvcSetting where enable=@enable order by MenuSequence ;";
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("enable", enable)).Tables[0];
            }
        }
        public static DataTable ThenMenuSequenceQuery()
        {
            string sql = "select * from MvcSetting order by MenuSequence ;";
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql).Tables[0];
            }
        }
        /// <summary>
        /// The result table holds at most one row: the one with the lowest MenuSequence. It is
        /// empty when the table has no rows.
        /// </summary>
        public static DataTable GetFirstMenu()
        {
            string sql = "select top 1 * from MvcSetting order by MenuSequence ;";
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql).Tables[0];
            }
        }
        public static DataTable GetFirstMenu(bool enable)
        {
            string sql = "select top 1 * from MvcSetting where Enable=@enable order by MenuSequence ;";
            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("enable", enable)).Tables[0];
            }
        }
        /// <summary>
        /// 根据指定菜单的菜单序列号查询与当前菜单同级的菜单项
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="selfMenuSequenceNumber"></param>
        /// <returns></returns>
        public static DataTable GetSamelevelMenu(bool enable, string selfMenuSequenceNumber)
        {
            DataTable table = ThenMenuSequenceQuery();
            // Clone copies only the schema, so the result starts empty with the same columns.
            DataTable ret = table.Clone();
            string dbMenuSequence;
            bool dbEnable;
            foreach (DataRow row in table.Rows)
            {
                // A null MenuSequence is compared as an empty string.
                dbMenuSequence = Convert.IsDBNull(row["MenuSequence"]) ? string.Empty : row["MenuSequence"].ToString();
                // A null Enable counts as false, so a call with enable=false also returns rows
                // whose Enable is null.
                dbEnable = !Convert.IsDBNull(row["Enable"]) && Convert.ToBoolean(row["Enable"]);
                if (H.KeyNumberHelper.IsSamelevelMenu(TYPESPAN, selfMenuSequenceNumber, dbMenuSequence)
                    && enable == dbEnable)//确定菜单队列的同级,暂定为TYPESPAN +是否被符合的参数
                { ret.Rows.Add(row.ItemArray); };
            }
            return ret;
        }
        /// <summary>
        /// 根据菜单队列的一个父级ID与父级菜单的菜单序列号取得父级菜单下的结构,
        /// parementMenuSequenceNumber:参数:父级菜单的菜单序列号
        /// isMidChildMenu:是否是取得菜单队列的中间层
        /// 设计的逻辑是如果是菜单队列的中间层,那么父级菜单是全体子级孙层对象
        /// 复杂条件是:取得菜单顺序序号为parementMenuSequenceNumber的菜单(MenuSequence="0001"),
        /// 子菜单是MenuSequence="0001%" (LIKE)的范围内除了本身的MenuSequence="0001"的菜单集
        /// 如果isMidChildMenu=false的条件下,query=父级的菜单顺序序号+TYPESPAN的下划线*=0001__(____)(TYPESPAN为下级子菜单间距数);
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="parementMenuSequenceNumber"></param>
        /// <returns></returns>
        public static DataTable GetChildMenu(bool enable, string parementMenuSequenceNumber, bool isMidChildMenu)
        {
            // With a null or empty parent and isMidChildMenu false, the pattern is "__", which
            // matches every two-character sequence, i.e. the top level when TYPESPAN is 2.
            if (parementMenuSequenceNumber == null) { parementMenuSequenceNumber = string.Empty; }
            string sql = string.Empty;
            StringBuilder mid = new StringBuilder();

            if (!isMidChildMenu)
            {// 思路：子层菜单序号为指定菜单序号+X条下划线,每条下划线=一个字符=TYPESPAN,
                // With parent "0001" and TYPESPAN 2 the pattern is "0001__". Each underscore in
                // LIKE matches exactly one character, so only six-character sequences match, which
                // are the direct children.
                for (int i = 0; i < TYPESPAN; i++) { mid.Append("_"); }
                sql = "select * from MvcSetting where MenuSequence like @parementMenuSequenceNumber and enable=@enable  order by MenuSequence ;";
            }
            else
            {// 思路：子层菜单序号为从指定菜单序号开始+X条下划线,每条下划线=一个字符=TYPESPAN,
                //而且这个结果集中要出去 parementMenuSequenceNumberX本身;
                mid.Append("%");
                // With parent "0001" the pattern is "0001%", so children, grandchildren and all
                // deeper levels match, and the inequality drops the "0001" row itself.
                sql = "select * from MvcSetting where MenuSequence like @parementMenuSequenceNumber and MenuSequence!=@MenuSequence and enable=@enable order by MenuSequence ;";
            }
            using (DA da = new DA())
            {
                // The same three parameters are passed for both branches. The LIKE pattern is the
                // parent sequence joined to the wildcards chosen above.
                return da.ExecuteDataSet(sql, da.CreateDbParameter("parementMenuSequenceNumber", parementMenuSequenceNumber + mid.ToString()), da.CreateDbParameter("MenuSequence", parementMenuSequenceNumber), da.CreateDbParameter("enable", enable))
                    .Tables[0];
            }
        }

        public override string ToString()
        {
            // Used for display only: it shows KeyNumber, Name and ID, and no other field.
            return string.Format("keyNumber:{0}|Name:{1}|ID:{2})", KeyNumber, Name, ID);
        }
        #region 修改状态
        /// <summary>
        /// Changes only Enable and sets EditTime to the database server's current time, not to a
        /// value from the caller.
        /// </summary>
        public static bool ChangEnable(int id, bool enable)
        {
            string sql = @"update [MvcSetting] set		 
						[Enable]=@enable
						,[EditTime]=getdate()
						where 1=1  and [ID]=@ID ;";
            int count;
            using (DA da = new DA())
            {
                count = da.ExecuteNonQuery(sql, da.CreateDbParameter("ID", id), da.CreateDbParameter("enable", enable));
            }
            // Returns false only when ExecuteNonQuery gives -1. Any other count, including 0 when
            // no row has that ID, gives true.
            return count == -1 ? false : true;
        }
        #endregion
        #endregion
        #region define

        /// <summary>
        /// Backing field for the DA property. It stays null until the property is first read or
        /// assigned.
        /// </summary>
        private Database.SqlDataAccess da;
        /// <summary>
        /// 获取和设置 [MvcSetting] 的数据源
        /// </summary>
        public virtual Database.SqlDataAccess DA
        {
            // When nothing has been assigned, the first read creates an instance and keeps it, so
            // Insert, Edit and Dispose use that one instance.
            get { return da == null ? da = new DA() : da; }
            set { da = value; }
        }
        /// <summary>
        /// Each column of MvcSetting has a property of the same name here. Insert and Edit pass
        /// them as parameters under those names, so renaming one requires changing the SQL too.
        /// </summary>
        public virtual int? ID { get; set; }
        public virtual string KeyNumber { get; set; }
        public virtual int? MTypeID { get; set; }
        public virtual string Name { get; set; }
        public virtual string ControllerName { get; set; }
        public virtual string ActionName { get; set; }
        public virtual string RouteValues { get; set; }
        public virtual string ViewName { get; set; }
        public virtual string MasterName { get; set; }
        public virtual string RouteName { get; set; }
        public virtual string MenuSequence { get; set; }
        public virtual bool? Enable { get; set; }
        public virtual DateTime? EditTime { get; set; }
        public virtual byte? State { get; set; }
        public virtual string Description { get; set; }
        #endregion
        #region Mapped
        private Dictionary _MTypeID_MappedObject;
        /// <summary>
        /// Built once and then cached in the field. A Dictionary is created with ID set to MTypeID
        /// and its Reader is called inside a using block. It is built even when MTypeID is null.
        /// Assigning the setter replaces the cached object and skips the load.
        /// </summary>
        public Dictionary MTypeID_MappedObject
        {
            get
            {
                if (this._MTypeID_MappedObject == null)
                    using (this._MTypeID_MappedObject = new Dictionary())
                    {
                        this._MTypeID_MappedObject.ID = this.MTypeID;
                        this._MTypeID_MappedObject.Reader();
                    }
                return this._MTypeID_MappedObject;
            }
            set { _MTypeID_MappedObject = value; }
        }
        #endregion
        #region Specific先Reader获得SqlDataReader再取得
        #region Specific可空处理
        /// <summary>
        /// Reads only the requested column for that ID. It returns null both when no row has that
        /// ID and when the column holds NULL, so callers cannot tell those cases apart. The sibling
        /// Get methods below follow the same pattern.
        /// </summary>
        public static string GetKeyNumber(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "KeyNumber");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["KeyNumber"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static int? GetMTypeID(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "MTypeID");
            if (dt.Rows.Count <= 0) { return default(int?); }
            object o = dt.Rows[0]["MTypeID"];
            // The unboxing cast needs the stored value to be an int exactly. A column of another
            // numeric type would throw InvalidCastException here. The same holds for the bool,
            // DateTime and byte getters below.
            return Convert.IsDBNull(o) ? null : (int?)o;
        }
        public static string GetName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "Name");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["Name"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetControllerName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "ControllerName");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["ControllerName"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetActionName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "ActionName");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["ActionName"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetRouteValues(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "RouteValues");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["RouteValues"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetViewName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "ViewName");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["ViewName"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetMasterName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "MasterName");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["MasterName"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetRouteName(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "RouteName");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["RouteName"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static string GetMenuSequence(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "MenuSequence");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["MenuSequence"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        public static bool? GetEnable(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "Enable");
            if (dt.Rows.Count <= 0) { return default(bool?); }
            object o = dt.Rows[0]["Enable"];
            return Convert.IsDBNull(o) ? null : (bool?)o;
        }
        public static System.DateTime? GetEditTime(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "EditTime");
            if (dt.Rows.Count <= 0) { return default(System.DateTime?); }
            object o = dt.Rows[0]["EditTime"];
            return Convert.IsDBNull(o) ? null : (System.DateTime?)o;
        }
        public static byte? GetState(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "State");
            if (dt.Rows.Count <= 0) { return default(byte?); }
            object o = dt.Rows[0]["State"];
            return Convert.IsDBNull(o) ? null : (byte?)o;
        }
        public static string GetDescription(int ID)
        {
            DataTable dt = MvcSetting.Reader(ID, "Description");
            if (dt.Rows.Count <= 0) { return null; }
            object o = dt.Rows[0]["Description"];
            return Convert.IsDBNull(o) ? null : (string)o;
        }
        #endregion
        /// <summary>
        /// Runs two queries: first the MTypeID for the row, then the Dictionary row it points to.
        /// It returns null when the row is missing or MTypeID is NULL.
        /// </summary>
        public static Dictionary GetMTypeID_MappedObject(int ID)
        {

            int? mTypeId = MvcSetting.GetMTypeID(ID);
            return mTypeId.HasValue ? Dictionary.Reader(mTypeId.Value).ToModel < Dictionary>() : null;
        }
        #endregion

        #region 显类结构方法段;
        #region PropertiesNameAndValue
        /// <summary>
        ///以静态模式通过Model类型的值针对以下五个方面的操作:
        ///查看数据库中是否有匹配值
        ///数据数据库表的算术个数
        ///数据库插件
        ///数据库修改
        ///数据库删除 通过属性直接来读取对象的值的方法过程体 ;2013/6/22 11:05:26
        /// </summary>
        /// <param name="queryPropertiesNameAndValue"></param>
        /// <returns></returns>
        public static int ThenPropertiesNameAndValueIsCount(System.Object queryPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<MvcSetting>(queryPropertiesNameAndValue);
        }
        public static System.Data.DataTable ThenPropertiesNameAndValueIsQuery(System.Object queryPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<MvcSetting>(queryPropertiesNameAndValue);
        }
        public static bool ThenPropertiesNameAndValueIsInsert(System.Object propertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<MvcSetting>(propertiesNameAndValue);
        }
        public static bool ThenPropertiesNameAndValueIsUpdate(System.Object targetPropertiesNameAndValue, System.Object changePropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<MvcSetting>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }
        public static bool ThenPropertiesNameAndValueIsRemove(System.Object targetPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<MvcSetting>(targetPropertiesNameAndValue);
        }
        #endregion
        #region Specific

        public static decimal AllRowsCount()
        {
            // count(0) counts every row, like count(*). The scalar is converted to decimal for the
            // return type.
            string sql = "select count(0) from [MvcSetting];";
            using (Database.SqlDataAccess da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(sql));
            }
        }
        public static DataTable Query()
        {
            // Returns the whole table in storage order, without an ORDER BY.
            string sql = "select * from [MvcSetting] ;";
            using (Database.SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql).Tables[0];
            }
        }
        /// <summary>
        /// ID is not in the column list and is not read back afterward, so after a successful
        /// Insert this object's ID stays as it was.
        /// </summary>
        public virtual bool Insert()
        {
            string sql = @"insert into [MvcSetting] ([KeyNumber],[MTypeID],[Name],[ControllerName],[ActionName],[RouteValues],[ViewName],[MasterName],[RouteName],[MenuSequence],[Enable],[EditTime],[State],[Description])
					values (@KeyNumber,@MTypeID,@Name,@ControllerName,@ActionName,@RouteValues,@ViewName,@MasterName,@RouteName,@MenuSequence,@Enable,@EditTime,@State,@Description);";
            // Goes through the shared DA property instead of a using block, so the connection
            // object stays alive until Dispose is called on this model.
            int count = this.DA.ExecuteNonQuery(sql,
				 this.DA.CreateDbParameter("KeyNumber", this.KeyNumber),
				 this.DA.CreateDbParameter("MTypeID", this.MTypeID),
				 this.DA.CreateDbParameter("Name", this.Name),
				 this.DA.CreateDbParameter("ControllerName", this.ControllerName),
				 this.DA.CreateDbParameter("ActionName", this.ActionName),
				 this.DA.CreateDbParameter("RouteValues", this.RouteValues),
				 this.DA.CreateDbParameter("ViewName", this.ViewName),
				 this.DA.CreateDbParameter("MasterName", this.MasterName),
				 this.DA.CreateDbParameter("RouteName", this.RouteName),
				 this.DA.CreateDbParameter("MenuSequence", this.MenuSequence),
				 this.DA.CreateDbParameter("Enable", this.Enable),
				 this.DA.CreateDbParameter("EditTime", this.EditTime),
				 this.DA.CreateDbParameter("State", this.State),
				 this.DA.CreateDbParameter("Description", this.Description));
            // Like ChangEnable, only -1 is treated as failure.
            return count == -1 ? false : true;
        }

        /// <summary>
        /// Overwrites every column, including EditTime with this object's own value. A property
        /// left null is written as that null value, not skipped.
        /// </summary>
        public virtual bool Edit()
        {
            string sql = @"update [MvcSetting] set
						[KeyNumber]=@KeyNumber
						,[MTypeID]=@MTypeID
						,[Name]=@Name
						,[ControllerName]=@ControllerName
						,[ActionName]=@ActionName
						,[RouteValues]=@RouteValues
						,[ViewName]=@ViewName
						,[MasterName]=@MasterName
						,[RouteName]=@RouteName
						,[MenuSequence]=@MenuSequence
						,[Enable]=@Enable
						,[EditTime]=@EditTime
						,[State]=@State
						,[Description]=@Description
						where 1=1  and [ID]=@ID ;";
            int count = this.DA.ExecuteNonQuery(sql,
				this.DA.CreateDbParameter("ID", this.ID),
				this.DA.CreateDbParameter("KeyNumber", this.KeyNumber),
				this.DA.CreateDbParameter("MTypeID", this.MTypeID),
				this.DA.CreateDbParameter("Name", this.Name),
				this.DA.CreateDbParameter("ControllerName", this.ControllerName),
				this.DA.CreateDbParameter("ActionName", this.ActionName),
				this.DA.CreateDbParameter("RouteValues", this.RouteValues),
				this.DA.CreateDbParameter("ViewName", this.ViewName),
				this.DA.CreateDbParameter("MasterName", this.MasterName),
				this.DA.CreateDbParameter("RouteName", this.RouteName),
				this.DA.CreateDbParameter("MenuSequence", this.MenuSequence),
				this.DA.CreateDbParameter("Enable", this.Enable),
				this.DA.CreateDbParameter("EditTime", this.EditTime),
				this.DA.CreateDbParameter("State", this.State),
				this.DA.CreateDbParameter("Description", this.Description));
            return count == -1 ? false : true;
        }

        /// <summary>
        /// Deletes by this object's ID and uses the shared DA. The static overload below does the
        /// same by ID with its own DA.
        /// </summary>
        public virtual bool Remove()
        {
            string sql = @"delete [MvcSetting] where 1=1  and [ID]=@ID ;";
            int count = this.DA.ExecuteNonQuery(sql,
				this.DA.CreateDbParameter("ID", this.ID));
            return count == -1 ? false : true;
        }
        public static bool Remove(int ID)
        {
            string sql = @"delete [MvcSetting] where 1=1  and [ID]=@ID ;";
            using (Database.SqlDataAccess da = new DA())
            {
                int count = da.ExecuteNonQuery(sql,
                    da.CreateDbParameter("ID", ID));
                return count == -1 ? false : true;
            }
        }
        public virtual bool Reader()
        {
            // With no ID there is nothing to look up. CopyToMyself is called with a new, empty
            // MvcSetting and false is returned without a query.
            if (this.ID == null)
            {
                this.CopyToMyself(new MvcSetting());
                return false;
            }
            string sql = @"select * from [MvcSetting] where 1=1  and ID=@ID ;";
            DataTable dt;
            // Uses a DA of its own, not the shared DA property, so reading does not create or tie
            // up that instance.
            using (Database.SqlDataAccess db = new DA())
            { dt = db.ExecuteDataSet(sql, db.CreateDbParameter("ID", ID)).Tables[0]; }
            if (dt.Rows.Count > 0)
            {
                // Copies the first returned row onto this object and returns true. No row for the
                // ID leaves the properties unchanged and returns false.
                this.CopyToMyself(dt);
                return true;
            }
            else
            {
                return false;
            }
        }
        public Boolean IsExists()
        {
            // The SQL returns the text 'true' or 'false', which Convert.ToBoolean parses into the
            // result.
            string sql = @"if exists (select * from [MvcSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (Database.SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("ID", this.ID)));
            }
        }
        public static bool IsExists(int ID)
        {
            string sql = @"if exists (select * from [MvcSetting] where 1=1  and [ID]=@ID ) select 'true' else select 'false';";
            using (Database.SqlDataAccess da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql, da.CreateDbParameter("ID", ID)));
            }
        }
        public static DataTable Reader(int ID)
        {
            string sql = @"select * from [MvcSetting] where 1=1  and [ID]=@ID ;";
            using (Database.SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("ID", ID)).Tables[0];
            }
        }
        /// <summary>
        /// Builds a column list, bracketing each name and doubling any "]", e.g. {"Name","A]B"}
        /// gives "[Name],[A]]B]". A null entry becomes "[]". An empty array leaves the list empty,
        /// and "*" is used instead.
        /// </summary>
        public static DataTable Reader(int ID, params string[] resultColumns)
        {
            StringBuilder sbResultColumns = new StringBuilder();
            for (int column = 0; column < resultColumns.Length; column++)
            {
                string columnName = (resultColumns[column] ?? string.Empty).Replace("]", "]]");
                if (column == 0)
                {
                    sbResultColumns.AppendFormat("[{0}]", columnName);
                }
                else
                {
                    sbResultColumns.AppendFormat(",[{0}]", columnName);
                }
            }

            string sql = string.Format(@"select {0} from [MvcSetting] where 1=1  and [ID]=@ID ;", string.IsNullOrEmpty(sbResultColumns.ToString()) ? "*" : sbResultColumns.ToString());
            using (Database.SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("ID", ID)).Tables[0];
            }
        }
        /// <summary>
        /// startIndex is a 1-based row position, not a page number. With startIndex 11 and
        /// recodeSize 10, rows 11 to 20 are returned. The result has an extra Row column.
        /// </summary>
        public static DataTable ApartPageQuery(int startIndex, int recodeSize, Database.SortOrder sort)
        {
            // The sort direction is the enum member's name placed in the SQL text. A value with no
            // name gives null, which formats as empty, so the order falls back to SQL's default
            // ascending order.
            string sql = string.Format(@"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [ID] {0} )AS Row, * from MvcSetting
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(Database.SortOrder), sort));
            using (Database.SqlDataAccess da = new DA())
            {
                return da.ExecuteDataSet(sql, da.CreateDbParameter("startIndex", startIndex), da.CreateDbParameter("recodeSize", recodeSize))
                    .Tables[0];
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 执行与释放或重置非托管资源关联的应用程序定义的任务。
        /// </summary>
        public void Dispose()
        {
            // Reads through the property, so if DA was never used or assigned, an instance is
            // created here just to be disposed.
            this.DA.Dispose();
        }

    }
}
