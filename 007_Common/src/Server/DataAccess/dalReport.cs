using System;
using System.Collections.Generic;
using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// The queries behind the report forms, chosen by the report's name (the form's caption).
    /// </summary>
    public class dalReport
    {
        private Loginer _loginer;

        /// <summary>Report name → the form whose documents it lists.</summary>
        private static readonly Dictionary<string, string> DocumentReports = new Dictionary<string, string>
        {
            { "采购入库单明细表", "frmPurchaseReceipt" },
            { "零售退货单明细表", "frmRetailReturn" },
            { "配货发货单明细表", "frmStockSaleReceipt" },
            { "产品入库单明细表", "frmProductionReceipt" },
            { "库存盘点单明细表", "frmStockTake" },
            { "仓库调拨单明细表", "frmStockAllocate" },
        };

        private const string LineColumns = @"b.OrderID, b.CreationDate, b.CreatedBy, b.CustomerID, b.ContractID, d.GoodsID, d.GoodsName,
 d.Standard, d.Color AS ColorID, d.Unit, d.Price, d.Amount, d.stknum, d.buyqty, c.CategoryName AS type, t.BusinessName";

        private const string LineTables = @" FROM tb_Business b JOIN tb_BusinessDetail d ON d.OrderID = b.OrderID
 LEFT JOIN tb_Goods g ON g.GoodsID = d.GoodsID LEFT JOIN tb_GoodsCategory c ON c.CategoryID = g.CategoryID
 LEFT JOIN sys_BusinessTables t ON t.FormName = b.FormName
 WHERE substr(b.CreationDate,1,10) BETWEEN @p0 AND @p1";

        /// <summary>
        /// Stock movements: each line of a document that changes stock adds Qty × IsAddStock to
        /// its WarehouseID, and a transfer takes the same from its FromWarehouseID. Lines without a
        /// goods code are not stock.
        /// </summary>
        private const string StockLines = LineTables + " AND b.IsAddStock <> 0 AND IFNULL(d.GoodsID, '') <> ''";

        private const string StockSql = "SELECT " + LineColumns + ", b.WarehouseID, CAST(d.Qty * b.IsAddStock AS REAL) AS Qty" + StockLines
            + " UNION ALL SELECT " + LineColumns + ", b.FromWarehouseID, CAST(-d.Qty * b.IsAddStock AS REAL)" + StockLines + " AND IFNULL(b.FromWarehouseID, '') <> ''";

        public dalReport(Loginer loginer)
        {
            _loginer = loginer;
        }

        /// <summary>
        /// The lines of the report named reportName whose document was made between the days
        /// dateFrom and dateTo. A non-empty orderID, goodsID, customerID or warehouseID keeps only the lines
        /// equal to it; when any find value is non-empty, only the lines whose document number,
        /// goods code, goods name or warehouse (in that order) contains its find value stay.
        /// 库存汇总表 and 库存明细表 list the stock movements of all documents.
        /// </summary>
        public DataTable ReportSearch(string reportName, string orderID, string goodsID, string customerID, string warehouseID,
            string findOrderID, string findGoodsID, string findGoodsName, string findWarehouseID, DateTime dateFrom, DateTime dateTo)
        {
            string sql;
            List<object> args = new List<object> { dalBaseBusiness.Day(dateFrom), dalBaseBusiness.Day(dateTo) };
            if (reportName == "库存汇总表" || reportName == "库存明细表")
                sql = StockSql;
            else if (DocumentReports.ContainsKey(reportName))
            {
                sql = "SELECT " + LineColumns + ", b.WarehouseID, b.FromWarehouseID, d.ToWarehouseID, d.Qty" + LineTables + " AND b.FormName = @p2";
                args.Add(DocumentReports[reportName]);
            }
            else
                throw new ArgumentException("没有这个报表: " + reportName);

            int p = args.Count;
            args.AddRange(new object[] { orderID ?? "", goodsID ?? "", customerID ?? "", warehouseID ?? "",
                findOrderID ?? "", findGoodsID ?? "", findGoodsName ?? "", findWarehouseID ?? "" });
            sql = "SELECT * FROM (" + sql + ") r WHERE"
                + string.Format(" (@p{0} = '' OR OrderID = @p{0}) AND (@p{1} = '' OR GoodsID = @p{1})", p, p + 1)
                + string.Format(" AND (@p{0} = '' OR CustomerID = @p{0}) AND (@p{1} = '' OR WarehouseID = @p{1})", p + 2, p + 3)
                + string.Format(" AND ((@p{0} = '' AND @p{1} = '' AND @p{2} = '' AND @p{3} = '')", p + 4, p + 5, p + 6, p + 7)
                + string.Format(" OR (@p{0} <> '' AND OrderID LIKE '%' || @p{0} || '%') OR (@p{1} <> '' AND GoodsID LIKE '%' || @p{1} || '%')", p + 4, p + 5)
                + string.Format(" OR (@p{0} <> '' AND GoodsName LIKE '%' || @p{0} || '%') OR (@p{1} <> '' AND WarehouseID LIKE '%' || @p{1} || '%'))", p + 6, p + 7)
                + " ORDER BY CreationDate, OrderID";
            return DataProvider.GetTable(sql, args.ToArray());
        }
    }
}
