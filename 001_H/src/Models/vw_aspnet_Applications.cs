/*
 * Maps the vw_aspnet_Applications view to a class with one property per column, and offers two
 * ways to reach the database. Each static method opens a fresh DA in a using block, runs one
 * count, query, insert, update or remove, and disposes it before returning, so static calls share
 * no state. The instance Insert instead goes through the DA property, which creates and keeps one
 * DA on first read. Call Dispose after Insert, or assign DA beforehand so the call runs on an
 * instance the caller supplies.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace H.Models
{
    public class vw_aspnet_Applications : IDisposable
    {
        #region Private Data Member

        /// <summary>
        /// Backing field for DA. Assigning DA only overwrites this field, so an instance it held
        /// before is not disposed by this class.
        /// </summary>
        private H.Database.SqlDataAccess da;
        private string _ApplicationName;
        private string _LoweredApplicationName;
        private Guid _ApplicationId;
        private string _Description;
        #endregion

        #region Public Properties


        /// <summary>
        /// Creates a DA on the first read and keeps it, unless one is assigned.
        /// </summary>
        public virtual H.Database.SqlDataAccess DA
        {
            get
            {
                return da == null ? (da = new DA()) : da;
            }
            set { da = value; }

        }

        public virtual string ApplicationName
        {
            get { return _ApplicationName; }
            set { _ApplicationName = value; }
        }

        public virtual string LoweredApplicationName
        {
            get { return _LoweredApplicationName; }
            set { _LoweredApplicationName = value; }
        }

        public virtual Guid ApplicationId
        {
            get { return _ApplicationId; }
            set { _ApplicationId = value; }
        }

        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        #endregion

        /// <summary>
        /// Passes the argument on unchanged, with this class as the type argument. The result is
        /// computed before the using block disposes the DA.
        /// </summary>
        public static int ThenPropertiesNameAndValueIsCount(object queryPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsCount<vw_aspnet_Applications>( queryPropertiesNameAndValue);
        }

        public static DataTable ThenPropertiesNameAndValueIsQuery(object queryPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_Applications>( queryPropertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsInsert(object propertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsInsert<vw_aspnet_Applications>( propertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsUpdate(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsUpdate<vw_aspnet_Applications>( targetPropertiesNameAndValue, changePropertiesNameAndValue);
        }

        public static bool ThenPropertiesNameAndValueIsRemove(object targetPropertiesNameAndValue)
        {
            using (var da = new DA())
            return da.ThenPropertiesNameAndValueExecuteIsRemove<vw_aspnet_Applications>( targetPropertiesNameAndValue);
        }

        /// <summary>
        /// count(0) counts every row of the view, and Convert.ToDecimal widens the scalar to
        /// decimal.
        /// </summary>
        public static decimal AllRowsCount()
        {
            string sqlCmd = "select count(0) from [vw_aspnet_Applications];";
            using (var da = new DA())
            {
                return Convert.ToDecimal(da.ExecuteScaler(sqlCmd));
            }
        }

        public static DataTable Query()
        {
            string sqlCmd = "select * from [vw_aspnet_Applications] ;";

            using (var da = new DA())
            {
                // Only the first table of the returned set is used. A DataTable lives in memory,
                // so it stays readable after the DA is disposed.
                return da.ExecuteDataSet(sqlCmd).Tables[0];
            }
        }

        public virtual bool Insert()
        {
            const string sqlCmd = @"insert into [vw_aspnet_Applications] ([ApplicationName],[LoweredApplicationName],[ApplicationId],[Description])
					values (@ApplicationName,@LoweredApplicationName,@ApplicationId,@Description);";

            // Each column in the insert list has a parameter of the same name here. A new column
            // needs an entry in the column list, the values list and this array.
            var result = DA.ExecuteNonQuery(sqlCmd, new SqlParameter[]{
				DA.CreateDbParameter("ApplicationName", this.ApplicationName),
				DA.CreateDbParameter("LoweredApplicationName", this.LoweredApplicationName),
				DA.CreateDbParameter("ApplicationId", this.ApplicationId),
				DA.CreateDbParameter("Description", this.Description),
				});

            // Only a result of exactly -1 gives false. A result of 1 gives true, and so does 0, so
            // true does not prove a row was written.
            return result == -1 ? false : true;
        }


        public void Dispose()
        {
            // Without an assigned DA, this disposes the one the getter created and kept.
            this.DA.Dispose();
        }
    }
}
