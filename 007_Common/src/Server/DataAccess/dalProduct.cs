using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 货品资料 (tb_Goods) and the goods searches.
    /// </summary>
    public class dalProduct : dalBaseDataDict
    {
        public dalProduct(Loginer loginer) : base(loginer)
        {
            _TableName = "tb_Goods";
            _KeyName = "GoodsID";
        }

        /// <summary>
        /// Goods whose number, name or barcode contains content.
        /// </summary>
        public DataTable FuzzySearch(string content)
        {
            return DataProvider.GetTable("SELECT * FROM tb_Goods WHERE GoodsID LIKE @p0 OR GoodsName LIKE @p0 OR Barcode LIKE @p0 ORDER BY GoodsID", "%" + content + "%");
        }

        /// <summary>
        /// 选货: goods whose number or name contains content, under the headings the pick dialog
        /// hands on (货品编号, 货品名称, 规格, 颜色, 单位, 单价).
        /// </summary>
        public DataTable SelectGoods(string content)
        {
            return DataProvider.GetTable("SELECT GoodsID AS 货品编号, GoodsName AS 货品名称, Standard AS 规格, Color AS 颜色, Unit AS 单位, SellPrice AS 单价 FROM tb_Goods"
                + " WHERE GoodsID LIKE @p0 OR GoodsName LIKE @p0 ORDER BY GoodsID", "%" + content + "%");
        }

        /// <summary>
        /// Finished goods (成品档案) whose number, name or barcode contains content.
        /// </summary>
        public DataTable SalesSearch(string content)
        {
            return DataProvider.GetTable("SELECT * FROM tb_Goods WHERE IsGoodsOrMaterial='成品档案' AND (GoodsID LIKE @p0 OR GoodsName LIKE @p0 OR Barcode LIKE @p0) ORDER BY GoodsID", "%" + content + "%");
        }

        /// <summary>
        /// The goods of that kind (成品档案 / 材料档案) and number, with stknum: its stock in the
        /// warehouse from the saved documents (Qty * IsAddStock where WarehouseID is the warehouse,
        /// less the same where FromWarehouseID is); an empty warehouse gives the stock of all.
        /// </summary>
        public DataTable SearchBy(string category, string goodsID, string warehouseID)
        {
            return DataProvider.GetTable("SELECT g.*, "
                + "(SELECT IFNULL(SUM(d.Qty * s.IsAddStock),0) FROM tb_BusinessDetail d JOIN tb_Business s ON s.OrderID=d.OrderID WHERE d.GoodsID=g.GoodsID AND (@p2='' OR s.WarehouseID=@p2))"
                + " - (SELECT IFNULL(SUM(d.Qty * s.IsAddStock),0) FROM tb_BusinessDetail d JOIN tb_Business s ON s.OrderID=d.OrderID WHERE d.GoodsID=g.GoodsID AND IFNULL(s.FromWarehouseID,'')<>'' AND (@p2='' OR s.FromWarehouseID=@p2)) AS stknum"
                + " FROM tb_Goods g WHERE g.IsGoodsOrMaterial=@p0 AND g.GoodsID=@p1", category, goodsID, ConvertEx.ToString(warehouseID));
        }
    }
}
