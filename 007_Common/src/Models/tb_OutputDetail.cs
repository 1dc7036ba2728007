/*
 * Names the tb_OutputDetail table and its columns, keyed by isid, with OrderID carrying the name
 * of tb_Output's key. Each row's names cover workers (WorkersID, WorkersName, Organization),
 * GoodsID and ContractID, a procedure group (ProcedureOrderID, ProcedureID, ProcedureName,
 * ProcedureQty), quantities, Price and Amount, and two dates.
 */
namespace Models
{
    /// <summary>
    /// 计件产量明细 (tb_OutputDetail)
    /// </summary>
    public class tb_OutputDetail
    {
        public const string __TableName = "tb_OutputDetail";
        public const string __KeyName = "isid";
        public const string isid = "isid";
        public const string OrderID = "OrderID";
        public const string Queue = "Queue";
        public const string WorkersID = "WorkersID";
        public const string WorkersName = "WorkersName";
        public const string Organization = "Organization";
        public const string GoodsID = "GoodsID";
        public const string ContractID = "ContractID";
        /// <summary>
        /// ProcedureID and ProcedureName repeat the column names of tb_ProcedureDetail, next to
        /// ProcedureOrderID.
        /// </summary>
        public const string ProcedureOrderID = "ProcedureOrderID";
        public const string ProcedureID = "ProcedureID";
        public const string ProcedureName = "ProcedureName";
        public const string ProcedureQty = "ProcedureQty";
        public const string OutPutfQty = "OutPutfQty";
        public const string OutPutDiffQty = "OutPutDiffQty";
        public const string Price = "Price";
        public const string Qty = "Qty";
        public const string Amount = "Amount";
        public const string ProduceDate = "ProduceDate";
        public const string BalanceDate = "BalanceDate";
        public const string Remark = "Remark";
    }
}
