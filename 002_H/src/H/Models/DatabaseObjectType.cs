namespace H.Models
{
    /// <summary>
    /// 数据库对象的类型
    /// </summary>
    public enum DatabaseObjectType : byte
    {
        /// <summary>
        /// 表
        /// </summary>
        Table = 0,

        /// <summary>
        /// 视图
        /// </summary>
        View = 1,

        /// <summary>
        /// 存储过程
        /// </summary>
        StoredProcedure = 2,

        /// <summary>
        /// 函数
        /// </summary>
        Function = 3,
    }
}
