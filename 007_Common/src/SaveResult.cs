namespace Common
{
    /// <summary>
    /// 保存单据的结果: DocNo is the document number (new for a new document), Tag the new
    /// version number after a version change.
    /// </summary>
    public class SaveResult
    {
        public bool Success;
        public string DocNo;
        public object Tag;
    }
}
