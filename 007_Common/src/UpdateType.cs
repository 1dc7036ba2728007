namespace Common
{
    /// <summary>
    /// 数据更新类型. The forms' spellings AddNew/Insert/ctAdd mean Add, Update/ctUpdate mean Modify.
    /// </summary>
    public enum UpdateType
    {
        None,
        Add,
        Modify,
        Delete
    }
}
