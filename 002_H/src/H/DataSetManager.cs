/*
 * Copies a run of rows from a DataTable into a new table with the same columns.
 */
using System.Data;

namespace H
{
    /// <summary>
    /// DataSet/DataTable 辅助类
    /// </summary>
    public static class DataSetManager
    {
        /// <summary>
        /// 取表中从 startIndex 开始的 count 行，返回同结构的新表。
        /// </summary>
        public static DataTable GetTableTop(DataTable table, int startIndex, int count)
        {
            if (table == null)
                return null;
            // Clone copies the structure but no rows, so imported rows fit its columns.
            DataTable top = table.Clone();
            // Stops at the table's end: startIndex 8 and count 5 on 10 rows copies rows 8 and 9.
            for (int i = startIndex; i < table.Rows.Count && i < startIndex + count; i++)
                top.ImportRow(table.Rows[i]);
            return top;
        }
    }
}
