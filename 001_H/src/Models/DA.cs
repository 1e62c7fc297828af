/*
 * Binds the shared SqlDataAccess base to the connection string named ApplicationServices in
 * configuration and adds static helpers on top of it. The GetParameters overloads pass straight to
 * ModelSqlHelper to build SqlParameter arrays from name/value pairs, a dictionary or an object's
 * properties. Each ThenPropertiesNameAndValue helper opens a new DA, runs the matching instance
 * call typed by TModel, and disposes it before returning. No connection or state is shared between
 * calls.
 */
using System.Collections.Generic;
using H.Database;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

namespace H.Models
{
	/// <summary>
	/// 数据访问类
	/// </summary>
	public class DA : SqlDataAccess
	{
		/// <summary>
		/// 取默认 DBCONNSTRING 连接文件
		/// </summary>
		public const string DBCONNSTRING = "ApplicationServices";

		/// <summary>
		/// 获得默认连接串
		/// </summary>
		public static string GetConnectionString {
			get
			{
				// The setting is looked up on every read. If the named entry is absent, the
				// indexer returns null and reading ConnectionString throws NullReferenceException.
				return ConfigurationManager.ConnectionStrings[DBCONNSTRING].ConnectionString;
			}
		}

		/// <summary>
		/// 使用默认连接串初始化数据访问类
		/// </summary>
		public DA() : base(GetConnectionString) { }

		/// <summary>
		/// 传入一个参数列表转换为一个SqlParameter集合 参数格式 名称：值
		/// </summary>
		/// <param name="parametersNameAndValues"></param>
		/// <returns></returns>
		public static SqlParameter[] GetParameters(params object[] parametersNameAndValues)
		{
			// Several arguments, or one object[] argument, bind to this overload. A single
			// IDictionary binds to the dictionary overload, and any other single object binds to
			// GetParameters(object), because a normal-form match is preferred over a params
			// expansion.
			return ModelSqlHelper.GetParameters(parametersNameAndValues);
		}

		/// <summary>
		/// 传入名称 字典 转为SqlParameter集合
		/// </summary>
		/// <param name="parametersNameAndValueDictionary"></param>
		/// <returns></returns>
		public static SqlParameter[] GetParameters(IDictionary<string, object> parametersNameAndValueDictionary)
		{
			return ModelSqlHelper.GetParameters(parametersNameAndValueDictionary);
		}

		/// <summary>
		/// 传入一个对象 以其属性名称和值转为SqlParameter集合
		/// </summary>
		/// <param name="parametersNameAndValue"></param>
		/// <returns></returns>
		public static SqlParameter[] GetParameters(object parametersNameAndValue)
		{
			return ModelSqlHelper.GetParameters(parametersNameAndValue);
		}

		/// <summary>
		/// 以属性名称和值标准查询
		/// queryPropertiesNameAndValue为  ID 、Model 或其他
		/// </summary>
		public static int ThenPropertiesNameAndValueIsCount<TModel>(object queryPropertiesNameAndValue)
		{
			// The using statement disposes the DA once the count has been computed, even when the
			// call throws.
			using (var da = new DA())
				return da.ThenPropertiesNameAndValueExecuteIsCount<TModel>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// 以属性名称和值标准查询
		///  queryPropertiesNameAndValue为  ID 、Model 或其他
		/// </summary>
		public static DataTable ThenPropertiesNameAndValueIsQuery<TModel>(object queryPropertiesNameAndValue)
		{
			// The DataTable is handed back after the DA is disposed; it is an in-memory table and
			// stays readable.
			using (var da = new DA())
				return da.ThenPropertiesNameAndValueExecuteIsQuery<TModel>(queryPropertiesNameAndValue);
		}

		/// <summary>
		/// 以属性名称和值标准插入
		/// propertiesNameAndValue为 ID 、Model 或其他
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsInsert<TModel>(object propertiesNameAndValue)
		{
			using (var da = new DA())
				return da.ThenPropertiesNameAndValueExecuteIsInsert<TModel>(propertiesNameAndValue);
		}

		/// <summary>
		/// 以属性名称和值标准更新
		///  targetPropertiesNameAndValue为  ID 、Model 或其他
		/// <param name="targetPropertiesNameAndValue">目标属性列表</param>
		/// <param name="changePropertiesNameAndValue">修改后的属性名称列表，以可能拥有相同属性名的分隔开</param>
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsUpdate<TModel>(object targetPropertiesNameAndValue, object changePropertiesNameAndValue)
		{
			using (var da = new DA())
				return da.ThenPropertiesNameAndValueExecuteIsUpdate<TModel>(targetPropertiesNameAndValue, changePropertiesNameAndValue);
		}

		/// <summary>
		/// 以属性名称和值标准删除
		/// targetPropertiesNameAndValue为  ID 、Model 或其他
		/// </summary>
		public static bool ThenPropertiesNameAndValueIsRemove<TModel>(object targetPropertiesNameAndValue)
		{
			using (var da = new DA())
				return da.ThenPropertiesNameAndValueExecuteIsRemove<TModel>(targetPropertiesNameAndValue);
		}
	}
}
