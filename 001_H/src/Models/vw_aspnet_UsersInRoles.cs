/*
 * Maps the vw_aspnet_UsersInRoles view, which pairs a UserId with a RoleId, and offers the same
 * two paths to the database as the vw_aspnet_Users model. Static methods each open and dispose a
 * private DA. They pass anonymous property-name objects to the generic SqlDataAccess helpers, or
 * run fixed SQL for the count and the full listing. An instance keeps one lazily created DA behind
 * the DA property for Insert and releases it in Dispose, so instances belong in a using block.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using H.Database;

// 数据库视图(vw_aspnet_UsersInRoles)模型
namespace H.Models 
{
	/// <summary>
    /// 模型  
    /// </summary>
	public class vw_aspnet_UsersInRoles : IDisposable
	{
		#region 属性
        /// <summary>
        /// Null until DA is first read or assigned; after that it holds the single data access
        /// object this instance uses.
        /// </summary>
        private SqlDataAccess da;

        /// <summary>数据处理器(若没有使用默认数据处理器)</summary>
        public virtual SqlDataAccess DA
        {
            // Creates a DA on first read and caches it, so Insert and Dispose work on the same
            // object.
            get { return da == null ? da = new DA() : da; }
            // A caller-supplied object replaces the cached one, and Dispose will dispose it.
            set { da = value; }
        }

        /// <summary>
        /// Together with RoleId this forms one user-role pairing; both are non-nullable, so an
        /// unset property still carries a value into Insert.
        /// </summary>
        public virtual global::System.Guid UserId { get; set; }
        
        public virtual global::System.Guid RoleId { get; set; }
        #endregion
        #region (静态方法)
        #region 查询
        #region ThenPropertiesNameAndValueIsCount(条件属性名和值,.,.) 返回满足条件的数量。
        /// <summary>
        /// 返回满足条件的数量。
        /// </summary>
        /// <param name="queryPropertiesNameAndValue">null或new{属性名=值，属性名=值}; null则返回当前表的所有数量</param>
        /// <returns>数量</returns>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            // Each static method creates and disposes its own DA per call, independent of any
            // instance.
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_UsersInRoles>(queryPropertiesNameAndValue);
        }
        #endregion

        #region ThenPropertiesNameAndValueIsQuery(条件属性名和值,.,.) 查询满足条件的记录。
        /// <summary>
        /// 查询满足条件的记录。
        /// </summary>
        /// <param name="queryPropertiesNameAndValue">null或new{属性名=值，属性名=值}; null则查询当前表全部记录;或使用 (参数名='其值') 做为条件</param>
        /// <returns>DataTable</returns>
        public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_UsersInRoles>(queryPropertiesNameAndValue);
        }
        #endregion
        #endregion
        #region 新建，编辑,删除
        #region ThenPropertiesNameAndValueIsInsert(属性名和值) 新建记录，并返回是否成功。
        /// <summary>
        /// 新建记录，并返回是否成功。
        /// </summary>
        /// <param name="propertiesNameAndValue">new{属性名=值，属性名=值}; </param>
        /// <returns>是否成功</returns>
        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_UsersInRoles>(propertiesNameAndValue);
        }
        #endregion

        #region ThenPropertiesNameAndValueIsUpdate(执行Edit的目标与变化的键值对) 更新记录，并返回是否成功。
        /// <summary>
        /// 更新记录，并返回是否成功。
        /// </summary>
        /// <param name="targetPropertiesNameAndValue">new{属性名=值，属性名=值...}  符合此条件的执行更新操作;   null表示为当前对象的所有属性</param>
        /// <param name="changePropertiesNameAndValue">new{属性名=值，属性名=值...}  这些属性将被更新成这些新的值;   null表示为当前对象的所有属性</param>
        /// <returns>是否成功</returns>
        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_UsersInRoles>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }
        #endregion

        #region ThenPropertiesNameAndValueIsRemove((条件属性名和值))	按条件删除记录，并返回是否成功。
        /// <summary>
        /// 按条件删除记录，并返回是否成功。
        /// </summary>
        /// <param name="targetPropertiesNameAndValue">new{属性名=值，属性名=值}; null则无条件</param>
        /// <returns>是否成功</returns>
        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            // Following the doc comment, a null target applies the removal without any condition.
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_UsersInRoles>(targetPropertiesNameAndValue);
        }
        #endregion
        #endregion
        #endregion

        #region (静态方法)


        #region AllRowsCount() 返回数量
        /// <summary>
        /// 返回数量
        /// </summary>
        public static decimal AllRowsCount()
        {
            // count(0) counts every row; the scalar result is converted to decimal.
            string strsql = @"select count(0) from [vw_aspnet_UsersInRoles];";
            using (var da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(strsql));
            }
        }
        #endregion

        #region Query() 查询所有记录
        /// <summary>
        /// 查询所有记录
        /// </summary>
        public static DataTable Query()
        {
            string strsql = @"select * from [vw_aspnet_UsersInRoles] ;";
            using (var da = new DA())
            {
                // The single SELECT yields one result set, so only the first table is returned.
                return da.ExecuteDataSet(strsql).Tables[0];
            }
        }
        #endregion

        #endregion

        #region (实例方法)


        #region Insert() 新建记录，并返回是否成功。
        /// <summary>
        /// 新建记录，并返回是否成功。
        /// </summary>
        public virtual bool Insert()
        {
            // Both IDs are passed as named parameters rather than written into the SQL text.
            string strsql =
				@"insert into [vw_aspnet_UsersInRoles] ([UserId],[RoleId])
					values (@UserId,@RoleId);";
			int num = this.DA.ExecuteNonQuery(strsql,
				this.DA.CreateDbParameter("UserId", UserId),
				this.DA.CreateDbParameter("RoleId", RoleId)
			);
            // Only -1 from ExecuteNonQuery is treated as failure; any other affected-row count,
            // including 0, returns true.
            return num == -1 ? false : true;
        }
        #endregion
        #endregion
	
		#region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Reading DA here creates a data access object if none existed yet, and that object is
            // disposed straight away.
            this.DA.Dispose();
        }

        #endregion		
	}
}
