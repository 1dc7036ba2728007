/*
 * Names the tb_AttachFile table and its columns: FileTitle, FileName, FileExt, FileSize, FileBody,
 * CreatedBy and CreationDate beside the isid key and DocID.
 */
namespace Models
{
    /// <summary>
    /// 单据附件 (tb_AttachFile): files attached to a document, DocID being its number
    /// </summary>
    public class tb_AttachFile
    {
        public const string __TableName = "tb_AttachFile";
        /// <summary>
        /// Rows are keyed by isid, so DocID is a plain column here.
        /// </summary>
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string DocID = "DocID";
        public const string FileTitle = "FileTitle";
        public const string FileName = "FileName";
        public const string FileExt = "FileExt";
        public const string FileSize = "FileSize";
        public const string FileBody = "FileBody";
        public const string CreatedBy = "CreatedBy";
        public const string CreationDate = "CreationDate";
    }
}
