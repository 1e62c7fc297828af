/*
 * Maps rows of the aspnet_PersonalizationPerUser table, keyed by the Guid Id, to and from this
 * model through a SqlDataAccess object. Instance Insert, Edit and Remove send the current property
 * values through the DA property, and Reader() fills the object from the row whose Id matches. The
 * static getters read one column at a time through the column-list overload of Reader, and the
 * mapped-object members follow PathId and UserId to aspnet_Paths and aspnet_Users. Static members
 * that query this table create and dispose their own data access object on each call, so they
 * share no state with any instance.
 */
using H.Database;
using System.Data;
using System;
using System.Text;

namespace H.Models
{
    /// <summary>
    /// 简易数据映射器，数据表aspnet_PersonalizationPerUser的模型层。
    /// </summary>
    public class aspnet_PersonalizationPerUser : IDisposable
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
                // With nothing assigned, the first read creates an instance and keeps it.
                return da == null ? da = new DA() : da;
            }
            set
            {
                // Assigning replaces the kept instance and does not dispose the old one. Dispose
                // later acts on whatever is stored here at that time.
                da = value;
            }
        }

        /// <summary>
        /// Id
        ///</summary>
        public virtual System.Guid Id { get; set; }

        /// <summary>
        /// PathId
        ///</summary>
        public virtual System.Guid PathId { get; set; }

        /// <summary>
        /// UserId
        ///</summary>
        public virtual System.Guid UserId { get; set; }

        /// <summary>
        /// PageSettings
        ///</summary>
        public virtual object PageSettings { get; set; }

        /// <summary>
        /// LastUpdatedDate
        ///</summary>
        public virtual System.Nullable<System.DateTime> LastUpdatedDate { get; set; }

        /// <summary>
        /// Cache behind PathId_MappedObject. While it is null, the next read of the property
        /// queries again.
        /// </summary>
        private aspnet_Paths _PathId_MappedObject;
        /// <summary>
        /// 关联关系，引用外键：PathId，子表aspnet_PersonalizationPerUser的外键对应父表aspnet_Paths。
        /// </summary>
        public aspnet_Paths PathId_MappedObject
        {
            get
            {
                // The object is loaded only once, so a later change to PathId does not refresh it.
                // Assign null through the setter to make the next read load it again.
                if (_PathId_MappedObject == null)
                {
                    // The using block disposes the new object as soon as Reader has filled it. The
                    // field still keeps that reference, and it is what this getter returns from
                    // then on.
                    using (_PathId_MappedObject = new aspnet_Paths())
                    {
                        _PathId_MappedObject.PathId = this.PathId;
                        // Nothing here checks whether Reader found a row, so the object is cached
                        // and returned either way.
                        _PathId_MappedObject.Reader();
                    }
                }

                return _PathId_MappedObject;
            }
            set
            {
                _PathId_MappedObject = value;
            }
        }

        private aspnet_Users _UserId_MappedObject;
        /// <summary>
        /// 关联关系，引用外键：UserId，子表aspnet_PersonalizationPerUser的外键对应父表aspnet_Users。
        /// </summary>
        public aspnet_Users UserId_MappedObject
        {
            get
            {
                // Lazy load, the same as for PathId. aspnet_Users.Reader() returns false and
                // changes nothing when no user matches, and that result is dropped here. The
                // cached object then holds only the UserId copied below.
                if (_UserId_MappedObject == null)
                {
                    using (_UserId_MappedObject = new aspnet_Users())
                    {
                        _UserId_MappedObject.UserId = this.UserId;
                        _UserId_MappedObject.Reader();
                    }
                }

                return _UserId_MappedObject;
            }
            set
            {
                _UserId_MappedObject = value;
            }
        }

        #endregion

        #region Static  Method

        #region Single

        /// <summary>
        /// 根据聚合键，获取 PathId
        /// </summary>
        public static System.Guid GetPathId(System.Guid Id)
        {
            // Asks the column-list Reader for only the PathId column of the row with this Id.
            DataTable table = Reader(Id, "PathId");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["PathId"];
                // A missing row and a NULL column both give default(Guid), so a caller cannot tell
                // the two cases apart from the result.
                return Convert.IsDBNull(value) ? default(System.Guid) : (System.Guid)(value);
            }

            return default(System.Guid);
        }

        /// <summary>
        /// 根据聚合键，获取 UserId
        /// </summary>
        public static System.Guid GetUserId(System.Guid Id)
        {
            // The same single-column pattern as GetPathId, on the UserId column.
            DataTable table = Reader(Id, "UserId");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["UserId"];
                return Convert.IsDBNull(value) ? default(System.Guid) : (System.Guid)(value);
            }

            return default(System.Guid);
        }

        /// <summary>
        /// 根据聚合键，获取 PageSettings
        /// </summary>
        public static object GetPageSettings(System.Guid Id)
        {
            DataTable table = Reader(Id, "PageSettings");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["PageSettings"];
                // PageSettings comes back as the raw column object, and DBNull is turned into null
                // so callers test for one value only.
                return Convert.IsDBNull(value) ? null : value;
            }

            return null;
        }

        /// <summary>
        /// 根据聚合键，获取 LastUpdatedDate
        /// </summary>
        public static System.Nullable<System.DateTime> GetLastUpdatedDate(System.Guid Id)
        {
            DataTable table = Reader(Id, "LastUpdatedDate");

            if (table.Rows.Count > 0)
            {
                object value = table.Rows[0]["LastUpdatedDate"];
                // A non-null value is unboxed into DateTime?, and both DBNull and a missing row
                // become null.
                return Convert.IsDBNull(value) ? default(System.Nullable<System.DateTime>) : (System.Nullable<System.DateTime>)(value);
            }

            return default(System.Nullable<System.DateTime>);
        }

        /// <summary>
        /// 根据聚合键，获取 PathId 对应的 aspnet_Paths
        /// </summary>
        public static aspnet_Paths GetPathId_MappedObject(System.Guid Id)
        {
            // When no row has this Id, GetPathId returns default(Guid), and that value is still
            // passed to aspnet_Paths.Reader.
            System.Guid pathId = GetPathId(Id);
            return aspnet_Paths.Reader(pathId).ToModel<aspnet_Paths>();
        }

        /// <summary>
        /// 根据聚合键，获取 UserId 对应的 aspnet_Users
        /// </summary>
        public static aspnet_Users GetUserId_MappedObject(System.Guid Id)
        {
            // aspnet_Users.Reader(Guid) returns an empty table when no user matches, and that
            // table goes to ToModel as it is.
            System.Guid userId = GetUserId(Id);
            return aspnet_Users.Reader(userId).ToModel<aspnet_Users>();
        }

        #endregion

        #region Fuzzy

        #region 根据条件执行


        /// <summary>
        /// 执行动态查询总行数
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            // The generic argument tells the dynamic call which model it works on. The instance is
            // created for this call only and disposed when the call returns, and the four members
            // below follow the same pattern.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<aspnet_PersonalizationPerUser>(queryPropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态查询
        /// </summary>
        public static System.Data.DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_PersonalizationPerUser>(queryPropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态插入
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<aspnet_PersonalizationPerUser>(propertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态修改
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<aspnet_PersonalizationPerUser>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        /// <summary>
        /// 执行动态删除
        /// </summary>
        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<aspnet_PersonalizationPerUser>(targetPropertiesNameAndValue);
        }

        #endregion

        /// <summary>
        /// 总行数
        /// </summary>
        public static decimal AllRowsCount()
        {
            // count(0) counts every row, because the constant 0 is never NULL.
            string sql = @"select count(0) from [aspnet_PersonalizationPerUser];";

            using (DA da = new DA())
            {
                // The scalar is converted through Convert.ToDecimal rather than cast, so any
                // numeric type it comes back as is accepted.
                return Convert.ToDecimal(da.ExecuteScaler(sql));
            }
        }

        /// <summary>
        /// 简易查寻。
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable Query()
        {
            string sql = @"select * from [aspnet_PersonalizationPerUser] ;";

            using (DA da = new DA())
            {
                // Tables[0] is the one result set of the select, and the whole table is loaded
                // into memory at once.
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

            // Id is not in the column list, so this insert never sends the Id property and does
            // not write any new key back into it.
            string sql = @"insert into [aspnet_PersonalizationPerUser] ([PathId],[UserId],[PageSettings],[LastUpdatedDate])
					values (@PathId,@UserId,@PageSettings,@LastUpdatedDate);";

            // Runs on the DA property, so a data access object assigned beforehand is used. If
            // none was assigned, one is created here and kept.
            result = DA.ExecuteNonQuery(sql,
                DA.CreateDbParameter("PathId", PathId),
                DA.CreateDbParameter("UserId", UserId),
                DA.CreateDbParameter("PageSettings", PageSettings),
                DA.CreateDbParameter("LastUpdatedDate", LastUpdatedDate));
            #endregion

            // Only -1 maps to false. Any other count, including 0, maps to true.
            return result == -1 ? false : true;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public virtual bool Edit()
        {
            int result;

            #region SQL

            // 1=1 is a constant true term. The row is picked only by [Id]=@Id, and every other
            // column is overwritten from the current properties.
            string sql = @"update [aspnet_PersonalizationPerUser] set
						[PathId]=@PathId
						,[UserId]=@UserId
						,[PageSettings]=@PageSettings
						,[LastUpdatedDate]=@LastUpdatedDate
						where 1=1  and [Id]=@Id ;";

            result = DA.ExecuteNonQuery(sql,
            DA.CreateDbParameter("Id", Id),
            DA.CreateDbParameter("PathId", PathId),
            DA.CreateDbParameter("UserId", UserId),
            DA.CreateDbParameter("PageSettings", PageSettings),
            DA.CreateDbParameter("LastUpdatedDate", LastUpdatedDate));
            #endregion

            // An Id that matches no row still returns true unless the call returns -1.
            return result == -1 ? false : true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public virtual bool Remove()
        {
            int result;

            #region SQL

            string sql = @"delete [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ;";

            // Uses the DA property, so this call and Insert and Edit on the same object share one
            // data access instance.
            result = DA.ExecuteNonQuery(sql,
            DA.CreateDbParameter("Id", Id));
            #endregion

            return result == -1 ? false : true;
        }

        /// <summary>
        /// 删除。
        /// </summary>
        public static bool Remove(System.Guid Id)
        {
            int result;

            #region SQL

            string sql = @"delete [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ;";

            // Unlike the instance Remove, this overload never reads or creates the DA property.
            using (DA da = new DA())
            {
                result = da.ExecuteNonQuery(sql,
                da.CreateDbParameter("Id", Id));
            }

            #endregion

            return result == -1 ? false : true;
        }

        /// <summary>
        /// 加载：“Id”列。
        /// </summary>
        public virtual bool Reader()
        {
            #region SQL

            // Uses its own data access object rather than the DA property, so an assigned DA has
            // no effect on loading.
            string sql = @"select * from [aspnet_PersonalizationPerUser] where 1=1  and Id=@Id ;";


            DataTable dt;
            using (DA da = new DA())
            {
                dt = da.ExecuteDataSet(sql,
                da.CreateDbParameter("Id", Id)).Tables[0];
            }

            #endregion

            // With no matching row the method returns false and leaves every property as it was.
            if (dt.Rows.Count > 0)
            {
                // The loaded table is passed to CopyToMyself with this model type.
                this.CopyToMyself<aspnet_PersonalizationPerUser>(dt);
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

            // The batch selects the string 'true' or 'false', and Convert.ToBoolean parses that
            // string into the result.
            string sql = @"if exists (select * from [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ) select 'true' else select 'false';";

            using (DA da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql,
                da.CreateDbParameter("Id", Id)));
            }

            #endregion
        }

        /// <summary>
        /// 如果存在。
        /// </summary>
        public static bool IsExists(System.Guid Id)
        {
            #region SQL

            // The same check as IsExists(), keyed by the argument instead of the Id property.
            string sql = @"if exists (select * from [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ) select 'true' else select 'false';";

            using (DA da = new DA())
            {
                return Convert.ToBoolean(da.ExecuteScaler(sql,
   da.CreateDbParameter("Id", Id)));
            }
            #endregion
        }

        /// <summary>
        /// 加载：“Id”列。
        /// </summary>
        public static DataTable Reader(System.Guid Id)
        {
            #region SQL

            // Returns the table even when it is empty, so callers test Rows.Count.
            string sql = @"select * from [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ;";

            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql,
                da.CreateDbParameter("Id", Id)).Tables[0];
            }
            #endregion
        }

        /// <summary>
        /// 根据Id加载
        /// </summary>
        public static System.Data.DataTable Reader(System.Guid Id, params string[] resultColumns)
        {
            // Builds a bracketed column list. For example, ("PathId", "UserId") gives
            // [PathId],[UserId].
            StringBuilder builder = new StringBuilder();
            // A null array throws at resultColumns.Length, while an empty array leaves the builder
            // empty.
            for (int i = 0; i < resultColumns.Length; i++)
            {
                // Doubling ] keeps each name inside its brackets, so a]b becomes [a]]b]. A null
                // entry becomes [].
                string column = (resultColumns[i] ?? string.Empty).Replace("]", "]]");
                if (i == 0) builder.AppendFormat("[{0}]", column);
                else builder.AppendFormat(",[{0}]", column);
            }

            #region SQL
            // An empty column list falls back to select *, so calling with no names returns every
            // column.
            string sql = string.Format(@"select {0} from [aspnet_PersonalizationPerUser] where 1=1  and [Id]=@Id ;", string.IsNullOrEmpty(builder.ToString()) ? "*" : builder.ToString());

            using (DA da = new DA())
            {
                return da.ExecuteDataSet(sql,
                da.CreateDbParameter("Id", Id)).Tables[0];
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
            // ROW_NUMBER counts from 1, so startIndex is 1-based. startIndex 11 with recodeSize 10
            // gives rows 11 to 20. startIndex 0 gives at most recodeSize - 1 rows, and recodeSize
            // 0 gives none. The SortOrder member's name is pasted into ORDER BY as text.
            string sql = string.Format(
                @"with temptbl as 
					(
						--partition by
						select ROW_NUMBER() OVER (ORDER BY  [Id] {0} )AS Row, * from aspnet_PersonalizationPerUser
					)
					SELECT * FROM temptbl where Row between @startIndex and @recodeSize + @startIndex - 1;", Enum.GetName(typeof(SortOrder), sort));

            #region SQL

            using (DA da = new DA())
            {
                // The result keeps the extra Row column next to the table's own columns.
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
            // Disposes what the DA property returns: the assigned instance, or the one the getter
            // created and kept.
            this.DA.Dispose();
        }

        #endregion
    }

}
