namespace H.Models
{
    /// <summary>
    /// 审核类型
    /// </summary>
    public enum ExamineType : byte
    {
        /// <summary>
        /// 未审核
        /// </summary>
        [CHName("未审核")]
        未审核,
        /// <summary>
        /// 审核未通过
        /// </summary>
        [CHName("未通过")]
        审核未通过,
        /// <summary>
        /// 审核通过
        /// </summary>
        [CHName("通　过")]
        审核通过
    }
}
