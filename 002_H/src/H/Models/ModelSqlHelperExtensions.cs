namespace H.Models
{
    using System.Data;
    using System.Collections.Generic;
    using H.Database;
    using System.Data.SqlClient;

    /// <summary>
    /// Defines the <see cref="ModelSqlHelperExtensions" />
    /// </summary>
    public static class ModelSqlHelperExtensions
    {
        #region GetParameters
        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="da">The da<see cref="SqlDataAccess"/></param>
        /// <param name="parametersNameAndValueDictionary">The parametersNameAndValueDictionary<see cref="IDictionary{string, object}"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(this SqlDataAccess da, IDictionary<string, object> parametersNameAndValueDictionary)
        {
            // The da receiver is not read; it only lets callers build parameters from the
            // data-access object they already hold.
            return ModelSqlHelper.GetParameters(parametersNameAndValueDictionary);
        }

        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="da">The da<see cref="SqlDataAccess"/></param>
        /// <param name="parametersNameAndValue">The parametersNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(this SqlDataAccess da, object parametersNameAndValue)
        {
            // Same as above: da is not read, and the call goes straight to ModelSqlHelper.
            return ModelSqlHelper.GetParameters(parametersNameAndValue);
        }

        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="da">The da<see cref="SqlDataAccess"/></param>
        /// <param name="parametersNameAndValue">The parametersNameAndValue<see cref="object[]"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(this SqlDataAccess da, params object[] parametersNameAndValue)
        {
            // The params form packs several name/value objects into one call; da is not read.
            return ModelSqlHelper.GetParameters(parametersNameAndValue);
        }
        #endregion

        #region ExecuteSql
        /// <summary>
        /// The ThenPropertiesNameAndValueExecuteIsInsert
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="DA">The DA<see cref="SqlDataAccess"/></param>
        /// <param name="propertiesNameAndValue">The propertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool ThenPropertiesNameAndValueExecuteIsInsert<TModel>(this SqlDataAccess DA, object propertiesNameAndValue)
        {
            // The SQL text and the parameters come from the same object, so every @name
            // placeholder has a parameter with that name.
            string sql = ModelSqlHelper.GetInsertSql<TModel>(propertiesNameAndValue);
            SqlParameter[] parameters = ModelSqlHelper.GetParameters(propertiesNameAndValue);
            int result = DA.ExecuteNonQuery(sql, parameters);
            // Only -1 is treated as failure; zero affected rows still returns true.
            return result != -1;
        }

        /// <summary>
        /// The ThenPropertiesNameAndValueExecuteIsUpdate
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="DA">The DA<see cref="SqlDataAccess"/></param>
        /// <param name="targetPropertiesNameAndValue">The targetPropertiesNameAndValue<see cref="object"/></param>
        /// <param name="changePropertiesNameAndValue">The changePropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool ThenPropertiesNameAndValueExecuteIsUpdate<TModel>(this SqlDataAccess DA, object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            // The SQL is built first, so a property in both objects throws DataException before
            // any parameters are built or anything runs.
            string sql = ModelSqlHelper.GetUpdateSql<TModel>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
            // Both objects go into one params call, target first and then change, so every
            // placeholder in the update finds its parameter.
            SqlParameter[] parameters = ModelSqlHelper.GetParameters(targetPropertiesNameAndValue, changePropertiesNameAndValue);
            int result = DA.ExecuteNonQuery(sql, parameters);
            return result != -1;
        }

        /// <summary>
        /// The ThenPropertiesNameAndValueExecuteIsRemove
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="DA">The DA<see cref="SqlDataAccess"/></param>
        /// <param name="targetPropertiesNameAndValue">The targetPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool ThenPropertiesNameAndValueExecuteIsRemove<TModel>(this SqlDataAccess DA, object targetPropertiesNameAndValue)
        {
            // Conditions come only from the target object; when it adds no parameters, the
            // generated delete has no filter beyond 1=1.
            string sql = ModelSqlHelper.GetRemoveSql<TModel>(targetPropertiesNameAndValue);
            SqlParameter[] parameters = ModelSqlHelper.GetParameters(targetPropertiesNameAndValue);
            int result = DA.ExecuteNonQuery(sql, parameters);
            return result != -1;
        }

        /// <summary>
        /// The ThenPropertiesNameAndValueExecuteIsCount
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="DA">The DA<see cref="SqlDataAccess"/></param>
        /// <param name="queryPropertiesNameAndValue">The queryPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="int"/></returns>
        public static int ThenPropertiesNameAndValueExecuteIsCount<TModel>(this SqlDataAccess DA, object queryPropertiesNameAndValue)
        {
            // The filter parameters are built from the same object that shaped the where clause.
            string sql = ModelSqlHelper.GetCountSql<TModel>(queryPropertiesNameAndValue);
            SqlParameter[] parameters = ModelSqlHelper.GetParameters(queryPropertiesNameAndValue);
            // The scalar is the single count(0) value; Convert.ToInt32 turns the returned object
            // into an int.
            return System.Convert.ToInt32(DA.ExecuteScaler(sql, parameters));
        }


        /// <summary>
        /// The ThenPropertiesNameAndValueExecuteIsQuery
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="DA">The DA<see cref="SqlDataAccess"/></param>
        /// <param name="queryPropertiesNameAndValue">The queryPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="DataTable"/></returns>
        public static DataTable ThenPropertiesNameAndValueExecuteIsQuery<TModel>(this SqlDataAccess DA, object queryPropertiesNameAndValue)
        {
            string sql = ModelSqlHelper.GetQuerySql<TModel>(queryPropertiesNameAndValue);
            SqlParameter[] parameters = ModelSqlHelper.GetParameters(queryPropertiesNameAndValue);
            // Only the first result set is returned; the select statement produces just one.
            return DA.ExecuteDataSet(sql, parameters).Tables[0];
        }
        #endregion

    }
}
