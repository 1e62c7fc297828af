/*
 * Builds parameterised T-SQL text for single-table exists, select, count, delete, update and
 * insert statements, taking the table name from TModel's type name and the columns from parameters
 * made by ModelConvert.GetParameters. Each builder first turns its property object into
 * SqlParameter objects, then writes each ParameterName as a bracketed column paired with an
 * @-placeholder of the same name. Only the text is returned, so callers must build the parameter
 * array again from the same objects and pass it with the text when executing. Filters follow a
 * constant where 1=1 and are joined with and.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace H.Models
{
    /// <summary>
    /// Defines the <see cref="ModelSqlHelper" />
    /// </summary>
    public static class ModelSqlHelper
    {
        #region GetParameters

        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="parametersNameAndValues">The parametersNameAndValues<see cref="object[]"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(params object[] parametersNameAndValues)
        {
            // All three overloads hand their input to ModelConvert.GetParameters unchanged; the
            // builders below rely on the names it assigns.
            return System.Data.ModelConvert.GetParameters(parametersNameAndValues);
        }

        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="parametersNameAndValueDictionary">The parametersNameAndValueDictionary<see cref="IDictionary{string, object}"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(IDictionary<string, object> parametersNameAndValueDictionary)
        {
            return System.Data.ModelConvert.GetParameters(parametersNameAndValueDictionary);
        }

        /// <summary>
        /// The GetParameters
        /// </summary>
        /// <param name="parametersNameAndValue">The parametersNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="SqlParameter[]"/></returns>
        public static SqlParameter[] GetParameters(object parametersNameAndValue)
        {
            return System.Data.ModelConvert.GetParameters(parametersNameAndValue);
        }

        #endregion
        #region GenerateSql


        /// <summary>
        /// The GetIsExistsSql
        /// </summary>
        /// <typeparam name="TModel">The TModel<see cref="object"/></typeparam>
        /// <param name="queryPropertiesNameAndValue">The queryPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetIsExistsSql<TModel>(object queryPropertiesNameAndValue)
        {
            // The simple type name, without namespace, becomes the table, so a class Order targets
            // [Order] whatever attributes it carries.
            string table_name = typeof(TModel).Name;
            StringBuilder str = new StringBuilder();
            var parameters = GetParameters(queryPropertiesNameAndValue);
            // The constant 1=1 lets every condition start with and; for parameters Id and Name
            // this appends " and [Id] = @Id  and [Name] = @Name ". With no parameters, every row
            // matches.
            foreach (var parameter in parameters) str.AppendFormat(" and [{0}] = @{0} ", parameter.ParameterName);
            // The statement yields a single bit scalar, 1 when any row matches and 0 otherwise.
            return string.Format("if exists(select * from [{0}] where 1=1 {1}) select cast(1 as bit) else select cast(0 as bit);", table_name, str.ToString());

        }

        /// <summary>
        /// The GetQuerySql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="queryPropertiesNameAndValue">The queryPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetQuerySql<TModel>(object queryPropertiesNameAndValue)
        {
            string table_name = typeof(TModel).Name;
            StringBuilder str = new StringBuilder();
            var parameters = GetParameters(queryPropertiesNameAndValue);
            foreach (var parameter in parameters) str.AppendFormat(" and [{0}] = @{0} ", parameter.ParameterName);
            // Returns every column of the matching rows; the filter is built exactly as in the
            // exists query.
            return string.Format("select * from [{0}] where 1=1 {1}", table_name, str.ToString());
        }

        /// <summary>
        /// The GetCountSql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="queryPropertiesNameAndValue">The queryPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetCountSql<TModel>(object queryPropertiesNameAndValue)
        {
            string table_name = typeof(TModel).Name;
            StringBuilder str = new StringBuilder();
            var parameters = GetParameters(queryPropertiesNameAndValue);
            foreach (var parameter in parameters) str.AppendFormat(" and [{0}] = @{0} ", parameter.ParameterName);
            // count(0) counts rows, and the result is one integer scalar.
            return string.Format("select count(0) from [{0}] where 1=1 {1}", table_name, str.ToString());
        }

        /// <summary>
        /// The GetQuerySql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <returns>The <see cref="string"/></returns>
        public static string GetQuerySql<TModel>()
        {
            // Reuses the filtered builder with a null query object; when that yields no
            // parameters, the where clause is only 1=1 and every row is selected.
            return GetQuerySql<TModel>(null);
        }

        /// <summary>
        /// The GetCountSql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <returns>The <see cref="string"/></returns>
        public static string GetCountSql<TModel>()
        {
            // Same null delegation as the unfiltered query, giving the count of the whole table
            // when no parameters come back.
            return GetCountSql<TModel>(null);
        }

        /// <summary>
        /// The GetRemoveSql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="targetPropertiesNameAndValue">The targetPropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetRemoveSql<TModel>(object targetPropertiesNameAndValue)
        {
            string table_name = typeof(TModel).Name;
            StringBuilder str = new StringBuilder();
            var parameters = GetParameters(targetPropertiesNameAndValue);
            foreach (var parameter in parameters) str.AppendFormat(" and [{0}] = @{0} ", parameter.ParameterName);
            // With no target parameters the statement becomes delete [T] where 1=1; and removes
            // every row in the table.
            return string.Format("delete [{0}] where 1=1 {1};", table_name, str.ToString());
        }

        /// <summary>
        /// The GetUpdateSql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="targetPropertiesNameAndValue">The targetPropertiesNameAndValue<see cref="object"/></param>
        /// <param name="changePropertiesNameAndValue">The changePropertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetUpdateSql<TModel>(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
        {
            string table_name = typeof(TModel).Name;
            StringBuilder whereClause = new StringBuilder();
            StringBuilder setClause = new StringBuilder();
            // The two dictionaries are used only to compare property names before any SQL is
            // built.
            IDictionary<string, object> targetPropertiesNameAndValueDictionary = targetPropertiesNameAndValue.GetDictionary();
            IDictionary<string, object> changePropertiesNameAndValueDictionary = changePropertiesNameAndValue.GetDictionary();
            // A property in both objects would need @Name in both the SET and WHERE clauses, and
            // one parameter name cannot carry two values, so the overlap throws a DataException
            // naming the table and property.
            foreach (var item in targetPropertiesNameAndValueDictionary)
                if (changePropertiesNameAndValueDictionary.ContainsKey(item.Key))
                    throw new DataException(string.Format("错误：指定的模型属性{0}.{1}在targetPropertiesNameAndValue和changePropertiesNameAndValue中同时存在！", table_name, item.Key));
            var targetParameters = GetParameters(targetPropertiesNameAndValue);
            var changeParameters = GetParameters(changePropertiesNameAndValue);
            for (int i = 0; i < targetParameters.Length; i++)
            {
                whereClause.AppendFormat(" and [{0}] = @{0} ", targetParameters[i].ParameterName);
            }
            // Set items are separated by commas while filters are joined with and. For change
            // {Name, Age} and target {Id} the result is "update [T] set  [Name] = @Name , [Age] =
            // @Age  where 1=1  and [Id] = @Id  ;".
            for (int i = 0; i < changeParameters.Length; i++)
            {
                if (i != 0) setClause.Append(",");
                setClause.AppendFormat(" [{0}] = @{0} ", changeParameters[i].ParameterName);
            }
            return string.Format("update [{0}] set {1} where 1=1 {2} ;", table_name, setClause.ToString(), whereClause.ToString());
        }

        /// <summary>
        /// The GetInsertSql
        /// </summary>
        /// <typeparam name="TModel">.</typeparam>
        /// <param name="propertiesNameAndValue">The propertiesNameAndValue<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetInsertSql<TModel>(object propertiesNameAndValue)
        {
            string table_name = typeof(TModel).Name;
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            var parameters = GetParameters(propertiesNameAndValue);
            // Columns and placeholders are filled in the same loop, so position i in one list
            // always matches position i in the other.
            for (int i = 0; i < parameters.Length; i++)
            {
                // A comma precedes every item after the first, so {Id, Name} gives "( [Id] ,
                // [Name] ) values ( @Id , @Name )".
                if (i != 0)
                {
                    columns.Append(",");
                    values.Append(",");
                }
                columns.AppendFormat(" [{0}] ", parameters[i].ParameterName);
                values.AppendFormat(" @{0} ", parameters[i].ParameterName);
            }
            return string.Format("insert into [{0}] ({1}) values ({2});", table_name, columns.ToString(), values.ToString());
        }
        #endregion
    }
}
