using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 计件产量单 (tb_Output, its lines tb_OutputDetail and receive notes tb_OutputReceiveNote).
    /// </summary>
    public class dalOutput : dalBaseBusiness
    {
        public dalOutput(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Output";
            _DetailTableNames = new string[] { "tb_OutputDetail", "tb_OutputReceiveNote" };
            _DocCode = "JJ";
        }

        /// <summary>
        /// 工序工价单 (tb_Procedure) whose goods code, goods name or number contains content, by number.
        /// </summary>
        public DataTable FuzzySearch(string content)
        {
            return DataProvider.GetTable("SELECT * FROM tb_Procedure WHERE GoodsID LIKE @p0 OR GoodsName LIKE @p0 OR OrderID LIKE @p0 ORDER BY OrderID", "%" + content + "%");
        }
    }
}
