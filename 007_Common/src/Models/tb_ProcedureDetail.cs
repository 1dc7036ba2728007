/*
 * Names the tb_ProcedureDetail table and its columns, keyed by isid. ProcedureID, ProcedureName
 * and Price are names that tb_OutputDetail also carries.
 */
namespace Models
{
    /// <summary>
    /// 工序工价明细 (tb_ProcedureDetail)
    /// </summary>
    public class tb_ProcedureDetail
    {
        public const string __TableName = "tb_ProcedureDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string ProcedureID = "ProcedureID";
        public const string Queue = "Queue";
        public const string ProcedureName = "ProcedureName";
        public const string Price = "Price";
    }
}
