/*
 * Maps the full name of a CLR type to the ADO.NET DbType used for a parameter of that type.
 */
using System.Data;

namespace H
{
    /// <summary>
    /// CLR 类型与 DbType 的对应
    /// </summary>
    public static class DbTypeHelper
    {
        /// <summary>
        /// 按 CLR 类型全名取 DbType。
        /// </summary>
        public static DbType TypeConvertToDbType(string fullTypeName)
        {
            // The match is exact and case-sensitive on names as Type.FullName gives them; for
            // example, typeof(int).FullName, "System.Int32", gives DbType.Int32. Names not listed,
            // including nullable types such as "System.Nullable`1[...]", and null all fall to
            // DbType.Object.
            switch (fullTypeName)
            {
                case "System.Boolean": return DbType.Boolean;
                case "System.Byte": return DbType.Byte;
                case "System.SByte": return DbType.SByte;
                case "System.Int16": return DbType.Int16;
                case "System.Int32": return DbType.Int32;
                case "System.Int64": return DbType.Int64;
                case "System.UInt16": return DbType.UInt16;
                case "System.UInt32": return DbType.UInt32;
                case "System.UInt64": return DbType.UInt64;
                case "System.Single": return DbType.Single;
                case "System.Double": return DbType.Double;
                case "System.Decimal": return DbType.Decimal;
                case "System.DateTime": return DbType.DateTime;
                case "System.DateTimeOffset": return DbType.DateTimeOffset;
                case "System.TimeSpan": return DbType.Time;
                case "System.Guid": return DbType.Guid;
                // Only a byte array maps to Binary. Char arrays and other arrays fall to Object.
                case "System.Byte[]": return DbType.Binary;
                case "System.String": return DbType.String;
                default: return DbType.Object;
            }
        }
    }
}
