using System;
using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 往来账数据层 (tb_Account with tb_AccountDetail and tb_AccountReceiveNote).
    /// </summary>
    public class dalAccount : dalBaseBusiness
    {
        public dalAccount(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Account";
            _DetailTableNames = new string[] { "tb_AccountDetail", "tb_AccountReceiveNote" };
            _DocCode = "ZZ";
        }

        /// <summary>
        /// The lines of a document in tb_Business of the given kind, dated in the range, under the
        /// headings the account forms read; 未结数量 / 未结金额 are the line's quantity and amount less
        /// what saved accounts of accountFormName have settled of it (YQty, YAmount of their lines
        /// with that document and goods). Only lines with something still open are listed.
        /// </summary>
        public DataTable SelectOpenDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName, string accountFormName)
        {
            string settled = "(SELECT IFNULL(SUM(a.{0}),0) FROM tb_AccountDetail a JOIN tb_Account h ON h.OrderID=a.OrderID"
                + " WHERE h.FormName=@p4 AND a.InOrderID=d.OrderID AND a.GoodsID=d.GoodsID)";
            return DataProvider.GetTable("SELECT d.GoodsID AS 货品编号, d.GoodsName AS 货品名称, d.Standard AS 规格, d.Color AS 颜色, d.Unit AS 单位,"
                + " d.Qty AS 销售数量, d.Price AS 单价, d.Amount AS 金额, d.Remark AS 备注, substr(s.HappenDay,1,10) AS 销售日期, s.OrderID AS 销售单号,"
                + " d.Qty-" + string.Format(settled, "YQty") + " AS 未结数量, d.Amount-" + string.Format(settled, "YAmount") + " AS 未结金额"
                + " FROM tb_BusinessDetail d JOIN tb_Business s ON s.OrderID=d.OrderID"
                + " WHERE s.OrderID=@p0 AND s.FormName=@p1 AND substr(s.HappenDay,1,10) BETWEEN @p2 AND @p3 AND (未结数量 <> 0 OR 未结金额 <> 0) ORDER BY d.isid",
                OrderID, CurrentBusinessFormName, txtdatefrom.ToString("yyyy-MM-dd"), txtdateto.ToString("yyyy-MM-dd"), accountFormName);
        }
    }
}
