/*
 * Extension methods that let a DataTable, model array or list, or single model call ModelConvert
 * directly; each conversion and copy method passes its arguments unchanged to the static
 * ModelConvert method of the same name, so conversion rules live only there. GetDictionary is the
 * one method with its own logic: it reads public instance properties by reflection into a
 * name-to-value dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;

namespace H.Models
{
    /// <summary>
    /// Extend the function:Convert DataTable To Model
    /// </summary>
    public static class ModelConvertExtensions
    {
        public static T[] ToModels<T>(this DataTable modelTable)
        {
            return ModelConvert.ToModels<T>(modelTable);
        }
        public static List<T> ToModelList<T>(this DataTable modelTable)
        {
            return ModelConvert.ToModelList<T>(modelTable);
        }
        public static T ToModel<T>(this DataTable modelTable)
        {
            return ModelConvert.ToModel<T>(modelTable);
        }
        public static object[] ToModels(this DataTable modelTable, Type modelType)
        {
            return ModelConvert.ToModels(modelTable, modelType);
        }
        public static List<object> ToModelList(this DataTable modelTable, Type modelType)
        {
            return ModelConvert.ToModelList(modelTable, modelType);
        }

        public static DataTable ToTable<T>(this List<T> models) where T : ModelPropertyAttribute
        {
            return ModelConvert.ToTable<T>(models);
        }
        public static DataTable ToTable<T>(this T[] models) where T : ModelPropertyAttribute
        {
            return ModelConvert.ToTable<T>(models);
        }
        public static DataTable ToTable(this object[] models)
        {
            return ModelConvert.ToTable(models);
        }

        /// <summary>
        /// The target object is passed as the first argument, so ModelConvert fills this existing
        /// instance in place and nothing is returned.
        /// </summary>
        public static void CopyToMyself<T>(this T myself, DataTable tb)
        {
            ModelConvert.CopyToMyself<T>(myself, tb);
        }
        public static void CopyToMyself<T>(this T myself, T objects)
        {
            ModelConvert.CopyToMyself<T>(myself, objects);
        }

        /// <summary>
        /// The public property names and values of an object (an anonymous object or a model);
        /// a dictionary is returned as it is.
        /// </summary>
        public static IDictionary<string, object> GetDictionary(this object obj)
        {
            // A dictionary argument is returned as the same instance, so changes to the result
            // change the caller's dictionary.
            var dictionary = obj as IDictionary<string, object>;
            if (dictionary != null)
                return dictionary;
            dictionary = new Dictionary<string, object>();
            // A null object yields an empty dictionary rather than an exception.
            if (obj == null)
                return dictionary;
            // Indexers and write-only properties are skipped, since they cannot be read without
            // arguments; for example, new { Id = 1, Name = "a" } gives Id → 1 and Name → "a".
            foreach (var property in obj.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    dictionary.Add(property.Name, property.GetValue(obj, null));
            return dictionary;
        }
    }
}
