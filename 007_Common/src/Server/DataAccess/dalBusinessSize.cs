using System;
using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 单据 with size breakdown: tb_Business with its detail, size detail and receive notes.
    /// </summary>
    public class dalBusinessSize : dalBaseBusiness
    {
        public dalBusinessSize(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_Business";
            _DetailTableNames = new string[] { "tb_BusinessDetail", "tb_BusinessSizeDetail", "tb_BusinessReceiveNote" };
        }

        /// <summary>
        /// Runs a query the program built.
        /// </summary>
        public DataTable QueryBySql(string tempSql)
        {
            return DataProvider.GetTable(tempSql);
        }

        /// <summary>
        /// 单据统计: the detail lines (with their document's number, date, customer and warehouse)
        /// of the documents of form OrderType in the date range; each other non-empty value
        /// narrows the lines (numbers and ids exactly, names, standard and colour by part).
        /// ReportName (the report's title) and OtherName do not change the lines.
        /// </summary>
        public DataTable StockReportSql(string ReportName, string OrderType, DateTime FrmDate, DateTime ToDate, string OrderID, string TraderID, string GoodsID, string GoodsName, string Standard, string Color, string OtherName)
        {
            return DataProvider.GetTable("SELECT s.OrderID, s.HappenDay, s.CustomerID, s.WarehouseID, s.IsAddStock, d.* FROM tb_BusinessDetail d JOIN tb_Business s ON s.OrderID=d.OrderID"
                + " WHERE (@p0='' OR s.FormName=@p0) AND substr(s.HappenDay,1,10) BETWEEN @p1 AND @p2 AND (@p3='' OR s.OrderID=@p3) AND (@p4='' OR s.CustomerID=@p4)"
                + " AND (@p5='' OR d.GoodsID=@p5) AND IFNULL(d.GoodsName,'') LIKE @p6 AND IFNULL(d.Standard,'') LIKE @p7 AND IFNULL(d.Color,'') LIKE @p8"
                + " ORDER BY s.OrderID, d.isid",
                ConvertEx.ToString(OrderType), FrmDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd"), ConvertEx.ToString(OrderID), ConvertEx.ToString(TraderID),
                ConvertEx.ToString(GoodsID), "%" + GoodsName + "%", "%" + Standard + "%", "%" + Color + "%");
        }
    }
}
