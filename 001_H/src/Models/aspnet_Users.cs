/*
 * Maps rows of the aspnet_Users table, keyed by the Guid UserId, to and from this model through a
 * SqlDataAccess object. Instance Insert, Edit and Remove write the current properties through the
 * DA property, and Reader() fills the object from the row whose UserId matches.
 * aspnet_PersonalizationPerUser uses Reader() to load its cached user. Static getters pull single
 * columns through the column-list Reader, and ApplicationId_MappedObject and
 * GetApplicationId_MappedObject follow ApplicationId to aspnet_Applications. Static members that
 * query this table create and dispose a data access object per call and share nothing with
 * instances.
 */
using H.Database;
using System.Data;
using System;
using System.Text;

namespace H.Models
{
    /// <summary>
    /// 简易数据映射器，数据表aspnet_Users的模型层。
    /// </summary>
    public class aspnet_Users : IDisposable
    {
        #region Constructor

        #endregion

        #region Get&Set

        /// <summary>
        /// Stays null until a caller assigns one or DA is first read. Instance Insert, Edit and
        /// Remove then run on that object, while the static members and IsExists() always create
        /// their own.
        /// </summary>
        private SqlDataAccess da = null;
        /// <summary>
        /// 数据层。
        /// </summary>
        public virtual SqlDataAccess DA
        {
            get
            {
                // With nothing assigned, the first read creates an instance and keeps it, so the
                // DA calls of this object share it.
                return da == null ? da = new DA() : da;
            }
            // Setting a new value does not dispose the previous one. Only the instance held here
            // when Dispose runs gets disposed.
            set
            {
                da = value;
            }
        }

        /// <summary>
        /// ApplicationId
        ///</summary>
        public virtual System.Guid ApplicationId { get; set; }

        /// <summary>
        /// UserId
        ///</summary>
        public virtual System.Guid UserId { get; set; }

        /// <summary>
        /// UserName
        ///</summary>
        public virtual string UserName { get; set; }

        /// <summary>
        /// LoweredUserName
        ///</summary>
        public virtual string LoweredUserName { get; set; }

        /// <summary>
        /// MobileAlias
        ///</summary>
        public virtual string MobileAlias { get; set; }

        /// <summary>
        /// IsAnonymous
        ///</summary>
        public virtual System.Nullable<System.Boolean> IsAnonymous { get; set; }

        /// <summary>
        /// LastActivityDate
        ///</summary>
        public virtual System.Nullable<System.DateTime> LastActivityDate { get; set; }

        /// <summary>
        /// Cache behind ApplicationId_MappedObject. A null value makes the next read of the
        /// property query again.
        /// </summary>
        private aspnet_Applications applicationId_MappedObject;
        /// <summary>
        /// 关联关系，引用外键：ApplicationId，子表aspnet_Users的外键对应父表aspnet_Applications。
        /// </summary>
        public aspnet_Applications ApplicationId_MappedObject
        {
            get
            {
                // Loaded on the first read only. Changing ApplicationId afterwards keeps the old
                // object until null is assigned through the setter.
                if (applicationId_MappedObject == null)
                {
                    // The using block disposes the object right after Reader has run. The field
                    // keeps the reference, so this and later reads return that disposed instance.
                    using (applicationId_MappedObject = new aspnet_Applications())
                    {
                        applicationId_MappedObject.ApplicationId = this.ApplicationId;
                        // The outcome of Reader is not checked, so the object is cached whether or
                        // not a row was found.
                        applicationId_MappedObject.Reader();
                    }
                }

                return applicationId_MappedObject;
            }
            set
            {
                applicationId_MappedObject = value;
            }
        }

        #endregion

        #region Static  Method

        #region Single

        /// <summary>
        /// 根据聚合键，获取 ApplicationId
        /// </summary>
        public static System.Guid GetApplicationId(System.Guid UserId)
        {
            // Fetches only the ApplicationId column of the row with this UserId.
            DataTable table = Reader(UserId, "ApplicationId");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["ApplicationId"];
                // default(Guid) comes back both for a missing row and for a NULL column.
                return Convert.IsDBNull(value) ? default(System.Guid) : (System.Guid)(value);
            }

            return default(System.Guid);
        }

        /// <summary>
        /// 根据聚合键，获取 UserName
        /// </summary>
        public static string GetUserName(System.Guid UserId)
        {
            // Strings are cast directly, so the column must hold text, and DBNull gives null.
            DataTable table = Reader(UserId, "UserName");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["UserName"];
                // A null result covers both a missing user and a NULL UserName.
                return Convert.IsDBNull(value) ? null : (string)(value);
            }

            return null;
        }

        /// <summary>
        /// 根据聚合键，获取 LoweredUserName
        /// </summary>
        public static string GetLoweredUserName(System.Guid UserId)
        {
            // The same pattern as GetUserName, on the LoweredUserName column.
            DataTable table = Reader(UserId, "LoweredUserName");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["LoweredUserName"];
                return Convert.IsDBNull(value) ? null : (string)(value);
            }

            return null;
        }

        /// <summary>
        /// 根据聚合键，获取 MobileAlias
        /// </summary>
        public static string GetMobileAlias(System.Guid UserId)
        {
            // The same pattern as GetUserName, on the MobileAlias column.
            DataTable table = Reader(UserId, "MobileAlias");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["MobileAlias"];
                return Convert.IsDBNull(value) ? null : (string)(value);
            }

            return null;
        }

        /// <summary>
        /// 根据聚合键，获取 IsAnonymous
        /// </summary>
        public static System.Nullable<System.Boolean> GetIsAnonymous(System.Guid UserId)
        {
            DataTable table = Reader(UserId, "IsAnonymous");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["IsAnonymous"];
                // A non-null value is unboxed into bool?, and DBNull gives null. Together with the
                // missing-row case, null therefore has two meanings.
                return Convert.IsDBNull(value) ? default(System.Nullable<System.Boolean>) : (System.Nullable<System.Boolean>)(value);
            }

            return default(System.Nullable<System.Boolean>);
        }

        /// <summary>
        /// 根据聚合键，获取 LastActivityDate
        /// </summary>
        public static System.Nullable<System.DateTime> GetLastActivityDate(System.Guid UserId)
        {
            DataTable table = Reader(UserId, "LastActivityDate");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["LastActivityDate"];
                // DBNull and a missing row both give null, so null alone does not prove that the
                // user exists.
                return Convert.IsDBNull(value) ? default(System.Nullable<System.DateTime>) : (System.Nullable<System.DateTime>)(value);
            }

            return default(System.Nullable<System.DateTime>);
        }

        /// <summary>
        /// 根据聚合键，获取 ApplicationId 对应的 aspnet_Applications
        /// </summary>
        public static aspnet_Applications GetApplicationId_MappedObject(System.Guid UserId)
        {
            // For an unknown UserId this is default(Guid), which is still passed to
            // aspnet_Applications.Reader.
            System.Guid applicationId = GetApplicationId(UserId);
            return aspnet_Applications.Reader(applicationId).ToModel<aspnet_Applications>();
        }

        #endregion

        #region Fuzzy

        #region 根据条件执行


        /// <summary>
        /// 执行动态查询总行数
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            // Each of these dynamic calls builds a data access object, passes aspnet_Users as the
            // model type and disposes the object on return.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_Users>(queryPropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态查询
        /// </summary>
        public static System.Data.DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Users>(queryPropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态插入
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_Users>(propertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态修改
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            // Takes two objects and forwards both unchanged to
            // ThenPropertiesNameAndValueExecuteIsUpdate.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_Users>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态删除
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_Users>(targetPropertiesNameAndValue);
        }

        #endregion

        /// <summary>
        /// 总行数
        /// </summary>
        public static decimal AllRowsCount()
        {
            // count(0) counts every row in the table with no filter.
            string sql = @"select count(0) from [aspnet_Users];";

            using (DA da = new DA())
            {
                // Convert.ToDecimal turns the returned scalar into a decimal whatever numeric type
                // it arrives as.
                return Convert.ToDecimal(da.ExecuteScaler(sql));
            }
        }

        /// <summary>
        /// 简易查寻。
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable Query()
        {
            string sql = @"select * from [aspnet_Users] ;";

            using (DA da = new DA())
            {
                // Loads the whole table, taking the first result set of the select.
                return da.ExecuteDataSet(sql).Tables[0];
            }

        }

        #endregion

        #endregion

        #region Tops

        /// <summary>
        /// 插入。
        /// </summary>
        public virtual bool Insert()
        {
            int result;

            #region SQL

            // UserId is not listed, so the key is never sent from this object and the UserId
            // property is not updated by the insert.
            string sql = @"insert into [aspnet_Users] ([ApplicationId],[UserName],[LoweredUserName],[MobileAlias],[IsAnonymous],[LastActivityDate])
					values (@ApplicationId,@UserName,@LoweredUserName,@MobileAlias,@IsAnonymous,@LastActivityDate);";

            // Goes through the DA property, reusing an assigned or previously created data access
            // object, or creating and keeping one.
            result = DA.ExecuteNonQuery(sql,
                DA.CreateDbParameter("ApplicationId", ApplicationId),
                DA.CreateDbParameter("UserName", UserName),
                DA.CreateDbParameter("LoweredUserName", LoweredUserName),
                DA.CreateDbParameter("MobileAlias", MobileAlias),
                DA.CreateDbParameter("IsAnonymous", IsAnonymous),
                DA.CreateDbParameter("LastActivityDate", LastActivityDate));
            #endregion

            // Only -1 means failure. A count of 0 is still reported as true.
            return result == -1 ? false : true;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public virtual bool Edit()
        {
            int result;

            #region SQL

            // The row is chosen by [UserId]=@UserId, and all six other columns are replaced with
            // the current property values.
            string sql = @"update [aspnet_Users] set
						[ApplicationId]=@ApplicationId
						,[UserName]=@UserName
						,[LoweredUserName]=@LoweredUserName
						,[MobileAlias]=@MobileAlias
						,[IsAnonymous]=@IsAnonymous
						,[LastActivityDate]=@LastActivityDate
						where 1=1  and [UserId]=@UserId ;";

            // The UserId parameter is built first and drives the where clause. The remaining
            // parameters map one to one onto the set list.
            result = DA.ExecuteNonQuery(sql,
            DA.CreateDbParameter("UserId", UserId),
            DA.CreateDbParameter("ApplicationId", ApplicationId),
            DA.CreateDbParameter("UserName", UserName),
            DA.CreateDbParameter("LoweredUserName", LoweredUserName),
            DA.CreateDbParameter("MobileAlias", MobileAlias),
            DA.CreateDbParameter("IsAnonymous", IsAnonymous),
            DA.CreateDbParameter("LastActivityDate", LastActivityDate));
            #endregion

            // An UserId with no row in the table still returns true unless the call returns -1.
            return result == -1 ? false : true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public virtual bool Remove()
        {
            int result;

            #region SQL

            string sql = @"delete [aspnet_Users] where 1=1  and [UserId]=@UserId ;";

            // Shares the DA property with Insert and Edit of the same object.
            result = DA.ExecuteNonQuery(sql,
            DA.CreateDbParameter("UserId", UserId));
            #endregion

            return result == -1 ? false : true;
        }

        /// <summary>
        /// 删除。
        /// </summary>
        public static bool Remove(System.Guid UserId)
        {
            int result;

            #region SQL

            string sql = @"delete [aspnet_Users] where 1=1  and [UserId]=@UserId ;";

            // This static overload creates its own instance and leaves any DA property untouched.
            using (DA da = new DA())
            {
                result = da.ExecuteNonQuery(sql,
                da.CreateDbParameter("UserId", UserId));
            }

            #endregion

            return result == -1 ? false : true;
        }

        /// <summary>
        /// 加载：“UserId”列。
        /// </summary>
        public virtual bool Reader()
        {
            #region SQL

            // Reads through a fresh data access object, not the DA property.
            string sql = @"select * from [aspnet_Users] where 1=1  and UserId=@UserId ;";


            DataTable dt;
            using (DA da = new DA())
            {
                dt = da.ExecuteDataSet(sql,
                da.CreateDbParameter("UserId", UserId)).Tables[0];
            }

            #endregion

            // When no row matches, this returns false and leaves the properties unchanged, so
            // UserId keeps the value the caller set.
            if (dt.Rows.Count > 0)
            {
                // Passes the table to CopyToMyself with this model type.
                this.CopyToMyself<aspnet_Users>(dt);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 如果存在。
        /// </summary>
        public bool IsExists()
        {
            #region SQL

            // The SQL returns 'true' or 'false' as text, and Convert.ToBoolean parses that text.
            string sql = @"if exists (select * from [aspnet_Users] where 1=1  and [UserId]=@UserId ) select 'true' else select 'false';";

            using (DA da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql,
                da.CreateDbParameter("UserId", UserId)));
            }

            #endregion
        }

        /// <summary>
        /// 如果存在。
        /// </summary>
        public static bool IsExists(System.Guid UserId)
        {
            #region SQL

            // The same query as IsExists(), using the argument rather than the UserId property.
            string sql = @"if exists (select * from [aspnet_Users] where 1=1  and [UserId]=@UserId ) select 'true' else select 'false';";

            using (DA da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql,
   da.CreateDbParameter("UserId", UserId)));
            }
            #endregion
        }

        /// <summary>
        /// 加载：“UserId”列。
        /// </summary>
        public static DataTable Reader(System.Guid UserId)
        {
            #region SQL

            // The table is returned even when no row matches. GetApplicationId_MappedObject in
            // aspnet_PersonalizationPerUser hands such a table straight to ToModel.
            string sql = @"select * from [aspnet_Users] where 1=1  and [UserId]=@UserId ;";

            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql,
                da.CreateDbParameter("UserId", UserId)).Tables[0];
            }
            #endregion
        }

        /// <summary>
        /// 根据UserId加载
        /// </summary>
        public static System.Data.DataTable Reader(System.Guid UserId, params string[] resultColumns)
        {
            // Joins the requested names into a bracketed list. For example, ("UserName",
            // "MobileAlias") gives [UserName],[MobileAlias].
            StringBuilder builder = new StringBuilder();
            // Passing a null array throws here at Length, while an empty array leaves the list
            // empty.
            for (int i = 0; i < resultColumns.Length; i++)
            {
                // Each ] is doubled so the name cannot close its bracket early. A null entry
                // yields [].
                string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
                if (i == 0) builder.AppendFormat("[{0}]", column);
                else builder.AppendFormat(",[{0}]", column);
            }

            #region SQL
            // An empty list becomes select *, returning every column of the matching row.
            string sql = string.Format(@"select {0} from [aspnet_Users] where 1=1  and [UserId]=@UserId ;", string.IsNullOrEmpty(builder.ToString()) ? "*" : builder.ToString());

            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql,
                da.CreateDbParameter("UserId", UserId)).Tables[0];
            }

            #endregion
        }

        /// <summary>
        /// 仅分页查询。
        /// </summary>
        /// <param name="startIndex">开始索引</param>
        /// <param name="recodeSize">所查询多少条数据</param>
        /// <param name="sort">Sql 排序规则</param>
        /// <returns></returns>
        public static System.Data.DataTable ApartPageQuery(int startIndex, int recodeSize, SortOrder sort)
        {
            // Rows are numbered from 1 by UserId, in the direction given by the SortOrder member's
            // name, which is inserted as text. startIndex 1 with recodeSize 25 gives rows 1 to 25.
            // startIndex 0 gives only recodeSize - 1 rows.
            string sql = string.Format(
                @"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [UserId] {0} )AS Row, * from aspnet_Users
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(SortOrder), sort));

            #region SQL

            using (DA da = new DA())
            {
                // Each returned row also carries the computed Row column from the CTE.
                return da.ExecuteDataSet(sql,
                    da.CreateDbParameter("startIndex", startIndex),
                    da.CreateDbParameter("recodeSize", recodeSize)).Tables[0];
            }

            #endregion
        }


        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Disposes the DA property's value. When none was assigned, that is the instance the
            // getter created and kept.
            this.DA.Dispose();
        }

        #endregion
    }

}
