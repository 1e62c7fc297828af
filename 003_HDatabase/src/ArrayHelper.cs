/*
 * Array helpers built on LINQ. Both produce new arrays and never change the input array object.
 */
using System;
using System.Linq;

namespace H.Database
{
    /// <summary>
    /// 数组辅助类
    /// </summary>
    public static class ArrayHelper
    {
        /// <summary>
        /// 去掉数组中为 null 的元素
        /// </summary>
        public static T[] FilterIsNullObject<T>(T[] array)
        {
            return array.Where(item => item != null).ToArray();
        }

        /// <summary>
        /// 按索引删除数组中的元素
        /// </summary>
        public static void ForIndexRemove<T>(ref T[] array, int index)
        {
            var list = array.ToList();
            // An index outside the array throws ArgumentOutOfRangeException here and leaves array
            // unchanged.
            list.RemoveAt(index);
            array = list.ToArray();
        }
    }
}
