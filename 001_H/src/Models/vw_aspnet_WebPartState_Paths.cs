/*
 * Maps one row of the vw_aspnet_WebPartState_Paths view and wraps data access for it. Each static
 * helper opens its own DA inside a using block. The filter helpers pass anonymous objects, whose
 * property names match the columns, to generic DA methods for counting, querying, inserting,
 * updating and removing. Two other helpers run fixed SQL for the row count and for the full table.
 * The instance Insert uses the DA property instead, which is created lazily and released by
 * Dispose.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;

using H.Database;

namespace H.Models
{
    public class vw_aspnet_WebPartState_Paths : IDisposable
    {
        /// <summary>
        /// Backing field for the lazily created data access object. The setter lets callers supply
        /// their own instance.
        /// </summary>
        private SqlDataAccess da;
        public virtual SqlDataAccess DA
        {
            // The first read creates a DA and caches it, so later calls on this instance reuse the
            // same object.
            get { return da == null ? da = new DA() : da; }
            set { da = value; }
        }


        private Guid _ApplicationId;
        public virtual Guid ApplicationId
        {
            get { return this._ApplicationId; }
            set { this._ApplicationId = value; }
        }

        private Guid _PathId;
        public virtual Guid PathId
        {
            get { return this._PathId; }
            set { this._PathId = value; }
        }

        private String _Path;
        public virtual String Path
        {
            get { return this._Path; }
            set { this._Path = value; }
        }

        private String _LoweredPath;
        public virtual String LoweredPath
        {
            get { return this._LoweredPath; }
            set { this._LoweredPath = value; }
        }
        /// <summary>
        /// 根据实体creator的属性返回查询指定计数
        /// </summary>
        /// <param name="queryPropertiesNameAndValue"></param>
        /// <returns></returns>
        static public int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            // The argument's property names pick the columns and its values the matches, as in new
            // { PathId = id }. The DA is disposed as soon as the count returns.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_WebPartState_Paths>(queryPropertiesNameAndValue);
            
        }

        /// <summary>
        /// 根据实体creator的属性返回查询指定实体
        /// </summary>
        /// <param name="queryPropertiesNameAndValue"></param>
        /// <returns></returns>
        static public DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            // Uses the same filter convention as the count. The DataTable is returned after its DA
            // has been disposed.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_WebPartState_Paths>(queryPropertiesNameAndValue);
            

        }


        /// <summary>
        /// 根据实体creator的属性值和模型的属性名一致赋值，返回插入是否成功的bool值
        /// 用法如下:
        /// bool _isSucceed = vw_aspnet_WebPartState_Paths.ThenPropertiesNameAndValueIsInsert(new {ApplicationId="7BC3BA95-32BB-4322-BE35-E859B3A8B6C4",PathId="18DAE428-683B-46E8-A9A0-4E57DD61F27A"});
        /// </summary>
        /// <param name="propertiesNameAndValue"></param>
        /// <returns></returns>
        static public bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            // The argument's property names must match this model's properties, and the generic
            // type argument ties the call to this model.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_WebPartState_Paths>(propertiesNameAndValue);
        }

        /// <summary>
        /// 根据实体creator的targetPropertiesNameAndValue的属性值和model的targetPropertiesNameAndValue属性名一致赋值，修改模型的changePropertiesNameAndValue属性名一致值，返回修改是否成功的bool值
        /// 用法如下:
        /// bool _isSucceed = vw_aspnet_WebPartState_Paths.ThenPropertiesNameAndValueIsUpdate(new{ApplicationId="7BC3BA95-32BB-4322-BE35-E859B3A8B6C4",PathId="18DAE428-683B-46E8-A9A0-4E57DD61F27A"},new {Path = "~/default.aspx"});
        /// </summary>
        /// <param name="targetPropertiesNameAndValue"></param>
        /// <param name="changePropertiesNameAndValue"></param>
        /// <returns></returns>
        static public bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            // The first object picks the rows to change, and the second names the columns and
            // their new values.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_WebPartState_Paths>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        /// <summary>
        /// 根据实体creator的targetPropertiesNameAndValue的属性值和model的targetPropertiesNameAndValue属性名一致值，删除满足条件的多条记录，返回修改是否成功的bool值
        /// 用法如下:
        /// bool _isSucceed = vw_aspnet_WebPartState_Paths.ThenPropertiesNameAndValueIsRemove(new{ApplicationId="7BC3BA95-32BB-4322-BE35-E859B3A8B6C4",PathId="18DAE428-683B-46E8-A9A0-4E57DD61F27A"});
        /// </summary>
        /// <param name="targetPropertiesNameAndValue"></param>
        /// <returns></returns>
        static public bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            // Uses the same filter convention as the update target.
            using (DA da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_WebPartState_Paths>(targetPropertiesNameAndValue);
        }

        /// <summary>
        /// 返回个数
        /// </summary>
        /// <returns>返回个数</returns>
        static public decimal AllRowsCount()
        {
			// count(0) counts every row, and the scalar result is converted to decimal for the
			// caller.
			string sql = @"select count(0) from [vw_aspnet_WebPartState_Paths];";
            using (SqlDataAccess da = new DA())
            {
               return Convert.ToDecimal(da.ExecuteScaler(sql)); 
            }
         }

        /// <summary>
        /// 返回全部数据
        /// </summary>
        /// <returns>返回全部数据</returns>
        static public DataTable Query()
        {
            string sql = @"select * from [vw_aspnet_WebPartState_Paths] ;";
            using (SqlDataAccess da = new DA())
            {
                // The first table of the returned data set holds every row and column of the view.
                return da.ExecuteDataSet(sql).Tables[0];
            }
        }

        /// <summary>
        /// Inserts this object's values as a new row
        /// </summary>
        /// <returns></returns>
        virtual public bool Insert()
        {
            string sql = @"insert into [vw_aspnet_WebPartState_Paths] ([ApplicationId],[PathId],[Path],[LoweredPath])
					values (@ApplicationId,@PathId,@Path,@LoweredPath);";
            // The parameter names match the placeholders in the SQL, and the values come from this
            // instance's properties.
            int iResult = DA.ExecuteNonQuery(sql,
                DA.CreateDbParameter("ApplicationId",ApplicationId),
                DA.CreateDbParameter("PathId",PathId),
                DA.CreateDbParameter("Path",Path),
                DA.CreateDbParameter("LoweredPath",LoweredPath)
            );
			// Any result other than -1 counts as success, so zero affected rows also returns true.
			return iResult == -1 ? false : true;
        }

        #region IDisposable 成员
        public void Dispose()
        {
            // Reading DA here creates one if none existed yet, so Dispose always has an object to
            // release.
            this.DA.Dispose();
        }

        #endregion
    }
}
