namespace H.Database
{
    /// <summary>
    /// 排序方式：成员名直接写入 ORDER BY。
    /// </summary>
    public enum SortOrder
    {
        Desc,
        desc
    }
}
