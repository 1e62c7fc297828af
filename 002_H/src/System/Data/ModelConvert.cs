/*
 * Moves data between plain model objects, DataTable rows and ADO.NET parameter objects by
 * reflecting over public properties. Rows become models by matching column names to property names
 * without regard to case. Models become tables whose schema is taken from the first model's
 * properties and values. The parameter builders emit one parameter for each public property, or
 * for each property carrying ModelPropertyAttribute, with DbType chosen through DbTypeHelper and
 * Nullable`1 types unwrapped by parsing the generic type name. The name/value builders merge
 * objects into one dictionary, keeping the first value seen for each key, and then create
 * parameters that carry only a name and a value.
 */
namespace System.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Data;
    using System.Linq;
    using System.Data.Common;
    using System.Data.SqlClient;
    using H;
    using H.Models;
    using H.Database;

    /// <summary>
    /// Used for Model <-> DataTable conversion
    /// </summary>
    
    public static class ModelConvert
    {
        /// <summary>
        /// Copies the property values of one object to another
        /// </summary>
        public static void CopyToMyself<T>(T myself, T objects) 
        {
            // A freshly constructed T supplies fallback values: whenever the source property is
            // null, the target gets what the parameterless constructor leaves in that property. T
            // therefore needs a public parameterless constructor.
            T t = Activator.CreateInstance<T>();
            Type type = typeof(T);
            // Public instance properties are listed here, and the CanWrite test below is what
            // excludes getter-only ones.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < properties.Length; i++)
            {
                string name = properties[i].Name;
                // Read-only properties, such as MvcSetting.MTypeName, are skipped.
                if (!properties[i].CanWrite)
                    continue;
                // Properties come from the static type T, so when an argument's runtime type
                // derives from T, members that exist only on the derived type are left untouched.
                object value = type.GetProperty(name).GetValue(objects, null);

                // Example: objects.Name = "abc" sets myself.Name to "abc"; objects.Name = null
                // sets myself.Name to whatever new T() holds in Name, which is null unless the
                // constructor assigns something.
                if (value != null)
                    type.GetProperty(name).SetValue(myself, value, null);
                else
                    type.GetProperty(name).SetValue(myself, type.GetProperty(name).GetValue(t, null), null);
            }
        }

        /// <summary>
        /// 将DataTable的第1行数据复制到指定的实体类中
        /// </summary>
        public static void CopyToMyself<T>(T myself, DataTable tb) 
        {
            // Only row 0 is read, so the table must have at least one row and any further rows are
            // ignored; a fresh T supplies the value for DBNull cells.
            T t = Activator.CreateInstance<T>();
            Type type = typeof(T);

            // Every column name must equal a property name of T exactly, case included, because
            // each GetProperty result is used directly. The cell's runtime type must also be
            // assignable to that property, since no conversion is done.
            for (int i = 0; i < tb.Columns.Count; i++)
            {
                string name = tb.Columns[i].ColumnName;
                // A DBNull cell resets the property to the constructor default of a new T, rather
                // than keeping the value myself already had.
                if (Convert.IsDBNull(tb.Rows[0][i]))
                {
                    type.GetProperty(name).SetValue(myself, type.GetProperty(name).GetValue(t, null), null);
                }
                else
                {
                    // Reading by name here addresses the same cell as index i of row 0.
                    type.GetProperty(name).SetValue(myself, tb.Rows[0][name], null);
                }
            }
        }
      
        /// <summary>
        /// Whether a value may be set on the property (always true)
        /// </summary>
        private static bool HasSet(object obj, PropertyInfo pInfo)
        {
            // The row-to-model converters call this as part of their name-match test; with a
            // constant true, a property is chosen by name alone and writability is decided later
            // by CanWrite.
            return true;
        }

        // Table rows to models
        #region DataTable to models
        /// <summary>
        /// Converts each row of the table into a model
        /// </summary>
        /// <param name="modelTable">Model table</param>
        /// <returns>The model object collection</returns>
        public static T[] ToModels<T>(DataTable modelTable)
        {
            // A null table and a table without rows both give null, not an empty array, so callers
            // must test for null before indexing or iterating.
            if (modelTable == null)
                return null;
            if (modelTable.Rows.Count < 1)
                return null;

            // This instance exists only to obtain the property list and to pass to HasSet; each
            // row gets its own new T below.
            T t = Activator.CreateInstance<T>();
            PropertyInfo[] tinfo = t.GetType().GetProperties();
            T[] models = new T[modelTable.Rows.Count];
            // The work is rows times columns times properties name comparisons, because each
            // column scans the whole property list for every row.
            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                T temp = Activator.CreateInstance<T>();
                // For each column the properties are scanned in order, and the first one whose
                // name matches ignoring case is used. Example: column USERNAME fills property
                // UserName. A column with no matching property is ignored, and a property with no
                // matching column keeps its constructor value.
                for (int j = 0; j < modelTable.Columns.Count; j++)
                {
                    for (int k = 0; k < tinfo.Length; k++)
                    {
                        // ToLower uses the current culture, so the comparison follows that
                        // culture's casing rules.
                        if (tinfo[k].Name.ToLower() == modelTable.Columns[j].ColumnName.ToLower()
                                 && HasSet(t, tinfo[k]))
                        {
                            // A DBNull cell leaves the property at its constructor value instead
                            // of writing null, which also keeps null away from value-type
                            // properties.
                            if (DBNull.Value == modelTable.Rows[i][j])
                            {
                                break;
                            }
                            if (temp.GetType().GetProperty(tinfo[k].Name) != null)
                            {
                                // The cell value is assigned without conversion, so its runtime
                                // type must fit the property type. For example, an Int64 cell
                                // written to an Int32 property makes SetValue throw
                                // ArgumentException.
                                if (temp.GetType().GetProperty(tinfo[k].Name).CanWrite) 
                                    temp.GetType().GetProperty(tinfo[k].Name).SetValue(temp, modelTable.Rows[i][j], null);
                            }
                            // Once a column has been matched, including when it was skipped as
                            // DBNull, the break stops looking at further properties for that
                            // column.
                            break;
                        }
                    }
                }
                // Array slots correspond one-to-one to rows, so models[i] was built from
                // modelTable.Rows[i].
                models[i] = temp;
            }
            return models;
        }

        /// <summary>
        /// Converts each row of the table into a model
        /// </summary>
        /// <param name="modelTable">Model table</param>
        /// <returns>The model object collection</returns>
        public static List<T> ToModelList<T>(DataTable modelTable)
        {
            // Same matching rules as ToModels<T>, and the same null result for a missing or empty
            // table rather than an empty list.
            if (modelTable == null)
                return null;
            if (modelTable.Rows.Count < 1)
                return null;

            var tList = new List<T>();

            // Used only to read the property list and as the HasSet argument; every row below gets
            // a separate instance.
            T t = Activator.CreateInstance<T>();
            PropertyInfo[] tinfo = t.GetType().GetProperties();

            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                T temp = Activator.CreateInstance<T>();
                for (int j = 0; j < modelTable.Columns.Count; j++)
                {
                    for (int k = 0; k < tinfo.Length; k++)
                    {
                        if (tinfo[k].Name.ToLower() == modelTable.Columns[j].ColumnName.ToLower() 
                            && HasSet(t, tinfo[k]))
                        {
                            // DBNull keeps the constructor value, as in ToModels<T>.
                            if (DBNull.Value == modelTable.Rows[i][j])
                            {
                                break;
                            }
                            if (temp.GetType().GetProperty(tinfo[k].Name) != null)
                            {
                                if (temp.GetType().GetProperty(tinfo[k].Name).CanWrite)
                                    temp.GetType().GetProperty(tinfo[k].Name).SetValue(temp, modelTable.Rows[i][j], null);
                            }
                            break;
                        }
                    }
                }

                // The list order follows the table's row order.
                tList.Add(temp);
            }
            return tList;
        }

        /// <param name="modelTable">Model table</param>
        /// <returns>The the first line of the completion properties of model object</returns>
        public static T ToModel<T>(DataTable modelTable)
        {
            // The argument is replaced by the result of DataSetManager.GetTableTop called with 0
            // and 1, and the null and row-count checks apply to that result.
            modelTable = DataSetManager.GetTableTop(modelTable, 0, 1);
            if (modelTable == null)
                return default(T);
            if (modelTable.Rows.Count < 1)
                return default(T);
            // ToModels does not return null for a table with at least one row, so index 0 holds
            // the model built from the first row of that result.
            return ToModels<T>(modelTable)[0];
        }
        #endregion

        // Without generics
        #region DataTable to models of a given type
        /// <summary>
        /// Converts each row of the table into a model
        /// </summary>
        /// <param name="modelTable">Model table</param>
        /// <param name="modelType">The type of extraction model</param>
        /// <returns>The model object collection</returns>
        public static object[] ToModels(DataTable modelTable, Type modelType)
        {
            // Non-generic counterpart of ToModels<T>. Activator.CreateInstance(Type) needs a
            // public parameterless constructor on modelType, and results come back typed as
            // object.
            if (modelTable == null)
                return null;
            if (modelTable.Rows.Count < 1)
                return null;

            // This instance only feeds the HasSet calls; each row gets its own instance below.
            object t = Activator.CreateInstance(modelType);
            // Properties come from modelType. Because temp is created from modelType itself, the
            // name lookups below resolve on that same type.
            PropertyInfo[] tinfo = modelType.GetProperties();
            object[] models = new object[modelTable.Rows.Count];
            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                object temp = Activator.CreateInstance(modelType);
                for (int j = 0; j < modelTable.Columns.Count; j++)
                {
                    for (int k = 0; k < tinfo.Length; k++)
                    {
                        // Column and property names are compared after lowering both, so ID, Id
                        // and id all match the same property.
                        if (tinfo[k].Name.ToLower() == modelTable.Columns[j].ColumnName.ToLower()
                                && HasSet(t, tinfo[k]))
                        {
                            // A DBNull cell leaves the constructor value in place.
                            if (DBNull.Value == modelTable.Rows[i][j])
                            {
                                break;
                            }
                            if (temp.GetType().GetProperty(tinfo[k].Name) != null)
                            {
                                if(temp.GetType().GetProperty(tinfo[k].Name).CanWrite)
                                    modelType.GetProperty(tinfo[k].Name).SetValue(temp, modelTable.Rows[i][j], null);
                            }
                            break;
                        }
                    }
                }
                // Each slot holds the model for the row with the same index.
                models[i] = temp;
            }
            return models;
        }

        /// <summary>
        /// Converts each row of the table into a model of the given type
        /// </summary>
        /// <param name="modelTable">Model table</param>
        /// <param name="modelType">The type of extraction model</param>
        /// <returns>The model object collection</returns>
        public static List<object> ToModelList(DataTable modelTable, Type modelType)
        {
            // Missing or empty tables give null here as well, so callers of the list form must
            // check for null too.
            if (modelTable == null)
                return null;
            if (modelTable.Rows.Count < 1)
                return null;

            var tList = new List<object>();

            object t = Activator.CreateInstance(modelType);
            PropertyInfo[] tinfo = modelType.GetProperties();

            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                // A new modelType instance for every row, so no values carry over between rows.
                object temp = Activator.CreateInstance(modelType);
                for (int j = 0; j < modelTable.Columns.Count; j++)
                {
                    for (int k = 0; k < tinfo.Length; k++)
                    {
                        if (tinfo[k].Name.ToLower() == modelTable.Columns[j].ColumnName.ToLower()
                             && HasSet(t, tinfo[k]))
                        {
                            if (DBNull.Value == modelTable.Rows[i][j])
                            {
                                break;
                            }
                            // Matching, DBNull skipping and CanWrite checks are the same as in the
                            // array form.
                            if (temp.GetType().GetProperty(tinfo[k].Name) != null)
                            {
                                if (temp.GetType().GetProperty(tinfo[k].Name).CanWrite)
                                    modelType.GetProperty(tinfo[k].Name).SetValue(temp, modelTable.Rows[i][j], null);
                            }
                            break;
                        }
                    }
                }

                // The list order follows row order.
                tList.Add(temp);
            }
            return tList;
        }

        #endregion

        // Models to a table
        #region Models into a table
        /// <param name="models">Model List Collection</param>
        public static DataTable ToTable<T>(List<T> models) where T : ModelPropertyAttribute
        {
            // The list is converted with ToArray before any check, so a null list throws here,
            // while an empty list reaches the array overload and gives null.
            return ToTable<T>(models.ToArray());
        }

        /// <param name="models">model array collection</param>
        public static DataTable ToTable<T>(T[] models) where T : ModelPropertyAttribute
        {
            // Null or empty input gives null, not an empty table.
            if (models == null)
                return null;
            if (models.Length < 1)
                return null;

            // The table is named after the first model's runtime type; a Customer model, for
            // example, gives a table named Customer.
            var dt = new DataTable(models[0].GetType().Name);
            // The schema comes only from models[0]: each of its public properties becomes a column
            // with the property's name.
            PropertyInfo[] props = models[0].GetType().GetProperties();

            foreach (PropertyInfo info in props)
            {
                // The column type is the runtime type of the first model's value, not the declared
                // property type. When that value is null, the column is added without a type,
                // which DataColumn treats as string. Example: if models[0].Age is null, Age
                // becomes a string column and later values are stored as strings; if it is 5, the
                // column is Int32.
                if (info.GetValue(models[0], null) == null)
                    dt.Columns.Add(info.Name);
                else
                    dt.Columns.Add(info.Name, info.GetValue(models[0], null).GetType());
            }

            for (int i = 0; i < models.Length; i++)
            {
                DataRow dr = dt.NewRow();
                // Each row reads the properties of its own model's runtime type, and dr[info.Name]
                // throws for a name that has no column. Every model must therefore expose no
                // property beyond those of models[0].
                PropertyInfo[] properties = models[i].GetType().GetProperties();
                foreach (PropertyInfo info in properties)
                {
                    // Null values are stored as DBNull.Value, the DataTable form of a missing
                    // value.
                    dr[info.Name] = info.GetValue(models[i], null) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            // AcceptChanges turns the added rows into Unchanged rows, so the returned table
            // reports no pending changes, and a DataAdapter update would not insert these rows.
            dt.AcceptChanges();
            return dt;
        }

        /// <param name="models">model array collection</param>
        public static DataTable ToTable(object[] models)
        {
            // Same construction as the generic overload, but for models of any type. All elements
            // are expected to share the property set of models[0].
            if (models == null)
                return null;
            if (models.Length < 1)
                return null;

            // The table name and the schema are both taken from the first element only.
            var dt = new DataTable(models[0].GetType().Name);
            PropertyInfo[] props = models[0].GetType().GetProperties();

            foreach (PropertyInfo info in props)
            {
                if (info.GetValue(models[0], null) == null)
                    dt.Columns.Add(info.Name);
                else
                    dt.Columns.Add(info.Name, info.GetValue(models[0], null).GetType());
            }

            for (int i = 0; i < models.Length; i++)
            {
                DataRow dr = dt.NewRow();
                PropertyInfo[] properties = models[i].GetType().GetProperties();
                foreach (PropertyInfo info in properties)
                {
                    // Column typing follows the first model, so a later value that cannot be
                    // converted to that column's type makes the assignment throw.
                    dr[info.Name] = info.GetValue(models[i], null) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            dt.AcceptChanges();
            // Rows are already accepted, so the table has no pending inserts.
            return dt;
        }

        #endregion

        #region object into Parameter
        /// <summary>
        /// Maps a property's declared type to a DbType. For Nullable`1, the full name of the
        /// underlying type is cut out of the generic FullName, which has the form
        /// System.Nullable`1[[System.Int32, assembly details]]. That gives System.Int32, which is
        /// passed to DbTypeHelper.TypeConvertToDbType.
        /// </summary>
        private static DbType GetPropertyInfoValueIsDbType(PropertyInfo info)
        {
            var nullableTypeName = "Nullable`1";

            if (info.PropertyType.Name == nullableTypeName)
            {
                string sName = info.PropertyType.FullName;
                // The search for [[ starts at the length of Nullable`1, and the +2 moves past the
                // two brackets to the first character of the type argument's name.
                int nStart = sName.IndexOf("[[", nullableTypeName.Length) + 2;
                if (nStart >= 0)
                {
                    // The first comma after that start ends the type name, because the assembly
                    // details follow it.
                    int nEnd = sName.IndexOf(',', nStart);
                    // When there is no comma, no name can be cut out, and AnsiString is the
                    // fallback.
                    if (nEnd < 0)
                        return DbType.AnsiString;
                    string sFullTypeName = sName.Substring(nStart, nEnd - nStart);
                    return DbTypeHelper.TypeConvertToDbType(sFullTypeName);
                }
                return DbType.AnsiString;
            }
            else
            {
                // Non-nullable types are mapped directly from their full name, such as
                // System.String or System.DateTime.
                return DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
            }
        }

        // Nullable<T> helpers (HasValue and Value)
        private static bool IsNullType(object obj)
        {
            // Looks up a property named HasValue on the runtime type, passing only
            // BindingFlags.Public as the binding flags.
            const BindingFlags flags = BindingFlags.Public;
            var propertyInfo = obj.GetType().GetProperty("HasValue", flags);
            return (propertyInfo != null);
        }

        /// <summary>
        /// Reads the property named Value found with the same flags as IsNullType.
        /// </summary>
        private static object GetIsNullTypeValue(object obj)
        {
            const BindingFlags flags = BindingFlags.Public;
            var propertyInfo = obj.GetType().GetProperty("Value", flags);
            return propertyInfo.GetValue(obj, null);
        }

        /// <summary>
        /// Returns the runtime type of the Value property's content, or string when no Value
        /// property is found with these flags.
        /// </summary>
        private static Type GetIsNullTypeMappingNotNullType(object obj)
        {
            const BindingFlags flags = BindingFlags.Public;
            var propertyInfo = obj.GetType().GetProperty("Value", flags);
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(obj, null).GetType();
            }
            return typeof(string);
        }
        /// <summary>
        /// Model data is converted to database parameters
        /// </summary>
        public static Tparameter[] GetDbParameters<Tparameter>(object model) where Tparameter : DbParameter, IDataParameter
        {
            // A null model gives null. Otherwise the result has exactly one parameter for each
            // public property, in the order GetProperties returns them, whether or not the
            // property carries ModelPropertyAttribute.
            if (model == null)
                return null;
            var properties = model.GetType().GetProperties();
            var param = new Tparameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                // Tparameter is created through its public parameterless constructor, as
                // SqlParameter provides.
                var p = Activator.CreateInstance<Tparameter>();
                var value = properties[i].GetValue(model, null);
                // Nullable`1 is recognised by the generic type's short name. Example: an int?
                // property gets the DbType DbTypeHelper gives for System.Int32 and is flagged as
                // mapping a nullable source column.
                if (properties[i].PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                    p.SourceColumnNullMapping = true;
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                }
                // The property name is used unchanged, with no prefix added, so placeholders in
                // the SQL text must match the property names.
                p.ParameterName = properties[i].Name;

                // A null property value becomes DBNull.Value, so the command still sends the
                // parameter.
                p.Value = value ?? DBNull.Value;

                param[i] = p;
            }
            return param;
        }
        /// <summary>
        /// Model data into database parameters
        /// </summary>
        public static List<Tparameter> GetDbParameterList<Tparameter>(object model) where Tparameter : DbParameter, IDataParameter
        {
            // List form of GetDbParameters<Tparameter>, with the same per-property mapping and the
            // same null handling.
            if (model == null)
                return null;
            var param = new List<Tparameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                var p = Activator.CreateInstance<Tparameter>();
                // Here the DbType is chosen before the value is read; the order does not change
                // the result.
                if (info.PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(info);
                    p.SourceColumnNullMapping = true;
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                }
                var value = info.GetValue(model, null);
                p.ParameterName = info.Name;
                // A null property gets DBNull.Value.
                if (value != null)
                {
                    p.Value = value;
                }
                else
                    p.Value = DBNull.Value;
                // Every public property adds exactly one parameter, so the list length equals the
                // property count.
                param.Add(p);
            }
            return param;
        }
        /// <summary>
        /// Model data into database parameters [No template]
        /// </summary>
        public static DbParameter[] GetDbParameters(object model, DbParameter types)
        {
            // The types argument serves only as a prototype: its runtime type is instantiated once
            // for each property, and none of its own settings are copied. It must therefore be
            // non-null, and its type needs a public parameterless constructor.
            if (model == null)
                return null;
            var type = types.GetType();
            var properties = model.GetType().GetProperties();
            var param = new DbParameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                var obj = properties[i].GetValue(model, null);
                // Each parameter is a new instance of the prototype's runtime type, for example
                // SqlParameter when a SqlParameter was passed.
                var p = (DbParameter)Activator.CreateInstance(type);
                if (properties[i].PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                    p.SourceColumnNullMapping = true;
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                }
                p.ParameterName = properties[i].Name;
                // A null property value is sent as DBNull.Value, so every property still yields a
                // parameter.
                if (obj != null)
                {
                    p.Value = obj;
                }
                else
                    p.Value = DBNull.Value;
                param[i] = p;
            }
            return param;
        }
        /// <summary>
        /// Model data into database parameters [No template]
        /// </summary>
        public static List<DbParameter> GetDbParameterList(object model, DbParameter types)
        {
            // List form of the prototype-based builder, with the same instantiation and mapping
            // rules.
            if (model == null)
                return null;
            var type = types.GetType();
            var param = new List<DbParameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                // A new instance of the prototype's type for each property.
                var p = (DbParameter)Activator.CreateInstance(type);
                var value = info.GetValue(model, null);
                if (info.PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(info);
                    p.SourceColumnNullMapping = true;
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                }
                p.ParameterName = info.Name;
                if (value != null)
                {
                    p.Value = value;
                }
                else
                    p.Value = DBNull.Value;
                param.Add(p);
            }
            return param;
        }

        /// <summary>
        /// Model data into database parameters [No template, Return IDataParameters]
        /// </summary>
        /// <param name="types">IDataParameter subclass objects</param>
        public static IDataParameter[] GetDbParameters(object model, IDataParameter types)
        {
            // IDataParameter version of the prototype builder. SourceColumnNullMapping is not set
            // because IDataParameter does not expose it; only DbType, name and value are assigned.
            if (model == null)
                return null;
            var type = types.GetType();
            var properties = model.GetType().GetProperties();
            var param = new IDataParameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                // The prototype's runtime type must implement IDataParameter and have a public
                // parameterless constructor.
                var p = (IDataParameter)Activator.CreateInstance(type);
                if (properties[i].PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                }
                var obj = properties[i].GetValue(model, null);
                p.ParameterName = properties[i].Name;
                if (obj != null)
                {
                    p.Value = obj;
                }
                else
                    p.Value = DBNull.Value;
                param[i] = p;
            }
            return param;
        }

        /// <summary>
        /// Model data into database parameters [No template, Return IDataParameters]
        /// </summary>
        /// <param name="types">IDataParameter subclass objects</param>
        public static List<IDataParameter> GetDbParameterList(object model, IDataParameter types)
        {
            // List form of the IDataParameter builder, with the same rules and no
            // SourceColumnNullMapping.
            if (model == null)
                return null;
            var type = types.GetType();
            var param = new List<IDataParameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                // A new IDataParameter of the prototype's runtime type for each property.
                var p = (IDataParameter)Activator.CreateInstance(type);
                if (info.PropertyType.Name == nullableTypeName)
                {
                    p.DbType = GetPropertyInfoValueIsDbType(info);
                }
                else
                {
                    p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                }
                var value = info.GetValue(model, null);
                p.ParameterName = info.Name;
                if (value != null)
                {
                    p.Value = value;
                }
                else
                    p.Value = DBNull.Value;
                param.Add(p);
            }
            return param;
        }

        /// <summary>
        /// Model data to insert a database parameter with Attribute set
        /// </summary>
        public static Tparameter[] GetHasAttrDbParameters<Tparameter>(object model) where Tparameter : DbParameter, IDataParameter
        {
            // Only properties carrying ModelPropertyAttribute produce parameters; the type mapping
            // and null handling match GetDbParameters<Tparameter>.
            if (model == null)
                return null;
            var properties = model.GetType().GetProperties();
            // The array is sized for all properties, so the positions of unmarked properties stay
            // null. The array is handed to ArrayHelper.FilterIsNullObject with those null entries
            // in it.
            var param = new Tparameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                // Attribute lookup is done for each property on every call, with inherit set to
                // false.
                var attr = properties[i].GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var p = Activator.CreateInstance<Tparameter>();
                    var value = properties[i].GetValue(model, null);
                    if (properties[i].PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                        p.SourceColumnNullMapping = true;
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                    }
                    p.ParameterName = properties[i].Name;

                    p.Value = value ?? DBNull.Value;

                    param[i] = p;
                }
            }
            // The result comes from ArrayHelper.FilterIsNullObject applied to the partly filled
            // array.
            return ArrayHelper.FilterIsNullObject(param);
        }
        /// <summary>
        /// Model data to insert a database parameter with Attribute set
        /// </summary>
        public static List<Tparameter> GetHasAttrDbParameterList<Tparameter>(object model) where Tparameter : DbParameter, IDataParameter
        {
            // The list form adds only marked properties, so it holds no null entries and needs no
            // filtering step.
            if (model == null)
                return null;
            var param = new List<Tparameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                // Properties without ModelPropertyAttribute are skipped entirely.
                var attr = info.GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var p = Activator.CreateInstance<Tparameter>();
                    if (info.PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(info);
                        p.SourceColumnNullMapping = true;
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                    }
                    var value = info.GetValue(model, null);
                    p.ParameterName = info.Name;
                    if (value != null)
                    {
                        p.Value = value;
                    }
                    else
                        p.Value = DBNull.Value;
                    param.Add(p);
                }
            }
            return param;
        }

        #region Without generics
        /// <summary>
        /// Model data into database parameters with Attribute set [No template]
        /// </summary>
        public static DbParameter[] GetHasAttrDbParameters(object model, DbParameter types)
        {
            // Prototype-based version of the attribute filter: types supplies only the runtime
            // type to instantiate, and it must be non-null.
            if (model == null)
                return null;
            var type = types.GetType();
            var properties = model.GetType().GetProperties();
            // Sized for all properties; unmarked positions stay null until FilterIsNullObject
            // receives the array.
            var param = new DbParameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                var attr = properties[i].GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var obj = properties[i].GetValue(model, null);
                    var p = (DbParameter)Activator.CreateInstance(type);
                    if (properties[i].PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                        p.SourceColumnNullMapping = true;
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                    }
                    p.ParameterName = properties[i].Name;
                    if (obj != null)
                    {
                        p.Value = obj;
                    }
                    else
                        p.Value = DBNull.Value;
                    param[i] = p;
                }
            }
            // The array with its null slots for unmarked properties goes to
            // ArrayHelper.FilterIsNullObject.
            return ArrayHelper.FilterIsNullObject(param);
        }

        /// <summary>
        /// Model data into database parameters with Attribute set [No template]
        /// </summary>
        public static List<DbParameter> GetHasAttrDbParameterList(object model, DbParameter types)
        {
            // List form of the prototype-based attribute filter; only marked properties are added.
            if (model == null)
                return null;
            var type = types.GetType();
            var param = new List<DbParameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                var attr = info.GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var p = (DbParameter)Activator.CreateInstance(type);
                    var value = info.GetValue(model, null);
                    if (info.PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(info);
                        p.SourceColumnNullMapping = true;
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                    }
                    p.ParameterName = info.Name;
                    if (value != null)
                    {
                        p.Value = value;
                    }
                    else
                        p.Value = DBNull.Value;
                    param.Add(p);
                }
            }
            return param;
        }

        /// <summary>
        /// Model data into database parameters with Attribute set, return IDataParameter [No template]
        /// </summary>
        public static IDataParameter[] GetHasAttrDbParameters(object model, IDataParameter types)
        {
            // IDataParameter version of the attribute filter, so SourceColumnNullMapping is not
            // set.
            if (model == null)
                return null;
            var type = types.GetType();
            var properties = model.GetType().GetProperties();
            // Unmarked properties leave null entries at their positions.
            var param = new IDataParameter[properties.Length];

            var nullableTypeName = "Nullable`1";
            for (var i = 0; i < properties.Length; i++)
            {
                var attr = properties[i].GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var p = (IDataParameter)Activator.CreateInstance(type);
                    if (properties[i].PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(properties[i]);
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(properties[i].PropertyType.FullName);
                    }
                    var obj = properties[i].GetValue(model, null);
                    p.ParameterName = properties[i].Name;
                    if (obj != null)
                    {
                        p.Value = obj;
                    }
                    else
                        p.Value = DBNull.Value;
                    param[i] = p;
                }
            }
            // The partly filled array is passed to ArrayHelper.FilterIsNullObject.
            return ArrayHelper.FilterIsNullObject(param);
        }

        /// <summary>
        /// Model data into database parameters with Attribute set, return IDataParameter [No template]
        /// </summary>
        public static List<IDataParameter> GetHasAttrDbParameterList(object model, IDataParameter types)
        {
            // List form of the IDataParameter attribute filter; only marked properties are added,
            // so no nulls appear.
            if (model == null)
                return null;
            var type = types.GetType();
            var param = new List<IDataParameter>();
            var properties = model.GetType().GetProperties();

            var nullableTypeName = "Nullable`1";
            foreach (var info in properties)
            {
                var attr = info.GetCustomAttributes(typeof(ModelPropertyAttribute), false);
                if (attr.Length > 0)
                {
                    var p = (IDataParameter)Activator.CreateInstance(type);
                    if (info.PropertyType.Name == nullableTypeName)
                    {
                        p.DbType = GetPropertyInfoValueIsDbType(info);
                    }
                    else
                    {
                        p.DbType = DbTypeHelper.TypeConvertToDbType(info.PropertyType.FullName);
                    }
                    var value = info.GetValue(model, null);
                    p.ParameterName = info.Name;
                    if (value != null)
                    {
                        p.Value = value;
                    }
                    else
                        p.Value = DBNull.Value;
                    param.Add(p);
                }
            }
            return param;
        }
        #endregion

        /// <summary>
        /// Convert parameter name and value pairs to Db parameters
        /// </summary>
        public static TDataParameter[] GetDataParameters<TDataParameter>(params object[] parametersNameAndValues)
            where TDataParameter : DbParameter, IDataParameter
        {
            // A null argument array gives null. Null items are skipped, and each remaining item is
            // turned into a name/value dictionary by GetDictionary.
            if (parametersNameAndValues == null)
                return null;
            var dic = new Dictionary<string, object>();
            foreach (var item in parametersNameAndValues)
            {
                if (item == null)
                    continue;
                IDictionary<string, object> ids = item.GetDictionary();
                foreach (var item1 in ids)
                {
                    // The first value seen for a key wins. If the first item yields {Id: 1} and
                    // the second {Id: 2, Name: "a"}, the merged dictionary holds Id = 1 and Name =
                    // "a". The default string comparer is ordinal and case-sensitive, so Id and ID
                    // would both survive.
                    if (!dic.ContainsKey(item1.Key))
                    {
                        dic.Add(item1.Key, item1.Value);
                    }
                }
            }
            // The merged dictionary is passed to the dictionary overload, which builds the
            // parameters.
            return GetDataParameters<TDataParameter>(dic);
        }

        /// <summary>
        /// Convert parameter name and value pairs to Db parameters
        /// </summary>
        public static TDataParameter[] GetDataParameters<TDataParameter>(
            IDictionary<string, object> parametersNameAndValueDictionary)
            where TDataParameter : DbParameter, IDataParameter
        {
            // A null dictionary gives null; an empty one gives an empty array.
            if (parametersNameAndValueDictionary == null)
                return null;
            var parameters = new List<TDataParameter>();
            foreach (var item in parametersNameAndValueDictionary)
            {
                var keyName = item.Key;
                // Entries with a null or empty key are dropped rather than producing an unnamed
                // parameter.
                if (!string.IsNullOrEmpty(keyName))
                {
                    // Only name and value are set; DbType and Direction stay as the constructor
                    // leaves them, so a provider such as SqlParameter works out the type from
                    // Value.
                    var parameter = Activator.CreateInstance<TDataParameter>();
                    parameter.ParameterName = keyName;
                    // A null value becomes DBNull.Value, the form ADO.NET uses to send SQL NULL.
                    parameter.Value = item.Value ?? DBNull.Value;
                    parameters.Add(parameter);
                }
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Convert parameter name and value pairs to Db parameters
        /// </summary>
        public static TDataParameter[] GetDataParameters<TDataParameter>(object parametersNameAndValue)
            where TDataParameter : DbParameter, IDataParameter
        {
            // A single object is converted with GetDictionary and handed to the dictionary
            // overload; a null object gives null.
            if (parametersNameAndValue == null)
                return null;
            var dictionary = parametersNameAndValue.GetDictionary();

            return GetDataParameters<TDataParameter>(dictionary);
        }

        #region SQL Parameters
        /// <summary>
        /// SqlParameter-specific counterpart of the generic merge. Null items are skipped and keys
        /// are merged first-value-wins before any parameter is built.
        /// </summary>
        public static SqlParameter[] GetParameters(params object[] parametersNameAndValues)
        {
            if (parametersNameAndValues == null)
                return null;
            var dic = new Dictionary<string, object>();
            foreach (var item in parametersNameAndValues)
            {
                if (item == null)
                    continue;
                IDictionary<string, object> ids = item.GetDictionary();
                foreach (var item1 in ids)
                {
                    // A later duplicate key is ignored, so the earliest argument decides that
                    // parameter's value.
                    if (!dic.ContainsKey(item1.Key))
                    {
                        dic.Add(item1.Key, item1.Value);
                    }
                }
            }
            return GetParameters(dic);
        }

        /// <summary>
        /// Builds one SqlParameter for each entry with a non-empty key. Null values become
        /// DBNull.Value, and SqlParameter infers SqlDbType from the assigned value because no type
        /// is set.
        /// </summary>
        public static SqlParameter[] GetParameters(IDictionary<string, object> parametersNameAndValueDictionary)
        {
            if (parametersNameAndValueDictionary == null)
                return null;
            List<SqlParameter> parameters = new List<SqlParameter>();
            foreach (var item in parametersNameAndValueDictionary)
            {
                var keyName = item.Key;
                if (!string.IsNullOrEmpty(keyName))
                {
                    SqlParameter parameter = new SqlParameter();
                    parameter.ParameterName = keyName;
                    parameter.Value = item.Value ?? DBNull.Value;
                    parameters.Add(parameter);
                }
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Converts one object with GetDictionary and delegates to the dictionary overload; null
        /// gives null.
        /// </summary>
        public static SqlParameter[] GetParameters(object parametersNameAndValue)
        {
            if (parametersNameAndValue == null)
                return null;
            var dictionary = parametersNameAndValue.GetDictionary();

            return GetParameters(dictionary);
        } 
        #endregion
        #endregion

    }
}
